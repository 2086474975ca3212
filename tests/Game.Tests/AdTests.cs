/*
 * Drives the game's ad flow and checks what the player hears and sees: whether music plays,
 * whether the ADG banner shows, which boards open, and when each ad loads or reloads. Every test
 * boots the game, often starts a new game, then calls AdController methods and advances frames or
 * seconds through Host before asserting. Ad objects kept in private fields are read by reflection.
 * BoardProbe, added to the hint and answer boards the tests build, records what was true at the
 * moment a board woke.
 */
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Records, when a board opens, whether the music played and the banner showed at that moment.
/// </summary>
public class BoardProbe : MonoBehaviour
{
    public bool musicOnOpen;
    public bool bannerOnOpen;

    /// <summary>
    /// Awake runs when the board is instantiated, so these flags keep the music and banner state at
    /// the moment the reward opens the board, not at the later moment the test reads them.
    /// </summary>
    void Awake()
    {
        musicOnOpen = AdTests.Music;
        bannerOnOpen = ADGUnitySDK.IsShown;
    }
}

public class AdTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the static ad settings a previous
    /// test may have changed: loads succeed and the ADG banner starts hidden.
    /// </summary>
    public AdTests()
    {
        MobileAds.NoFill = false;
        ADGUnitySDK.hideADG();
    }

    /// <summary>
    /// Looked up again on each use, so comparing two results with == tells whether the same
    /// controller object is still alive.
    /// </summary>
    static AdController Ads => (AdController)Object.FindObjectOfType(typeof(AdController));

    public static bool Music => GameObject.FindWithTag("GameController").GetComponent<GameplayController>().m_AudioSource.isPlaying;

    static bool VideoLoaded => RewardBasedVideoAd.Instance.IsLoaded();

    /// <summary>
    /// GetField returns null when no non-public instance field has that name, and the GetValue call
    /// then throws NullReferenceException.
    /// </summary>
    static T Private<T>(Component owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    static BannerView Banner => Private<BannerView>(Ads.GetComponent<AdmobBanner>(), "bannerView");
    static InterstitialAd Interstitial => Private<InterstitialAd>(Ads.GetComponent<AdmobInterstitial>(), "interstitial");

    static void StartGame()
    {
        UI.SendMessage("StartNewGame");
        // Runs frames until nowScreenNo reads 120, so the new game has finished starting before
        // the test continues.
        RunUntil(() => ApplicationController.nowScreenNo == 120);
    }

    /// <summary>
    /// Hint and answer boards with a probe that records what the player had when the reward opened them.
    /// </summary>
    static void GiveHintAndAnswerBoards()
    {
        var ui = UI.GetComponent<UIController>();
        foreach (string tag in new[] { "HintBoard", "AnswerBoard" })
        {
            // Prefab roots made by Host.NewPrefab are not scene objects, so FindWithTag with this
            // tag later finds only a board that was actually instantiated from them.
            GameObject board = Host.NewPrefab(tag);
            board.tag = tag;
            board.AddComponent<BoardProbe>();
            if (tag == "HintBoard")
            {
                ui.m_HintBoardPrefab = board;
            }
            else
            {
                ui.m_AnswerBoardPrefab = board;
            }
        }
    }

    [Fact]
    public void StartRequestsEveryAdAndTheControllerPersists()
    {
        Boot();
        AdController ads = Ads;
        Assert.False(VideoLoaded);
        // The ADG banner is already showing right after Boot, but the video, interstitial and
        // banner loads only complete after one more frame.
        Assert.True(ADGUnitySDK.IsShown);
        Assert.Equal("48547", ADGUnitySDK.AndroidLocationID);
        Assert.Equal("48547", ADGUnitySDK.IOSLocationID);
        Assert.Equal(0f, ADGUnitySDK.X);
        Assert.True(ADGUnitySDK.IsIOSEasyPosition);
        Assert.Equal("TOP", ADGUnitySDK.Vertical);

        Host.RunFrame();
        Assert.True(VideoLoaded);
        Assert.True(Interstitial.IsLoaded());
        Assert.NotNull(Banner);

        StartGame();
        // The Object == operator compares references unless an object is destroyed, so this checks
        // that the controller survived StartNewGame.
        Assert.True(ads == Ads);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HintVideoStopsMusicAndBannerOpensTheHintBoardAndRestoresThem()
    {
        Boot();
        StartGame();
        GiveHintAndAnswerBoards();
        GameObject fire = UI.GetComponent<UIController>().m_GameObj.transform.Find("MagicButtonObj/FireMagicButton").gameObject;
        // The button is switched on so the test can see the hint reward switch it off.
        fire.SetActive(true);
        BannerView banner = Banner;
        Assert.True(Music);

        Ads.ShowMovieAds();
        // The banner hides as soon as the video starts; the reward and the hint board only arrive
        // on the next frame.
        Assert.False(ADGUnitySDK.IsShown);
        Host.RunFrame();

        GameObject board = GameObject.FindWithTag("HintBoard");
        Assert.NotNull(board);
        Assert.Null(GameObject.FindWithTag("AnswerBoard"));
        Assert.Same(UI.GetComponent<UIController>().canvasParent, board.transform.parent);
        Assert.False(fire.activeSelf);
        // The probe shows that music was off and the banner hidden when the board opened. The
        // asserts that follow show both restored afterwards, with a new BannerView and a video
        // that reloads one frame later.
        Assert.False(board.GetComponent<BoardProbe>().musicOnOpen);
        Assert.False(board.GetComponent<BoardProbe>().bannerOnOpen);
        Assert.True(Music);
        Assert.True(ADGUnitySDK.IsShown);
        Assert.NotSame(banner, Banner);
        Assert.False(VideoLoaded);
        Host.RunFrame();
        Assert.True(VideoLoaded);

        // A second reward while the hint board is open opens no second one.
        Ads.ShowMovieAds();
        Host.RunFrame();
        Assert.Single(GameObject.FindGameObjectsWithTag("HintBoard"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnswerVideoOpensTheAnswerBoard()
    {
        Boot();
        StartGame();
        GiveHintAndAnswerBoards();

        Ads.ShowMovieAdsForAnswer();
        Host.RunFrame();

        GameObject board = GameObject.FindWithTag("AnswerBoard");
        Assert.NotNull(board);
        Assert.Null(GameObject.FindWithTag("HintBoard"));
        Assert.False(board.GetComponent<BoardProbe>().musicOnOpen);
        Assert.True(Music);
        Assert.True(ADGUnitySDK.IsShown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WatchBoardsCloseButtonClosesItWithoutAVideo()
    {
        Boot();
        StartGame();
        UI.SendMessage("DispWatchAdsAnswerBoard");
        var board = UI.GetComponent<UIController>().canvasParent.Find("WatchAdsAnswerBoard(Clone)").GetComponent<WatchAdsBoard>();

        // Close is called before Watch. After 0.3 seconds the board is destroyed, the video is
        // still loaded and no answer board exists, so the later Watch call started no video.
        board.OnCloseButton();
        board.OnWatchButton();
        Host.RunSeconds(0.3f);
        Assert.True(board == null);
        Assert.True(VideoLoaded);
        Assert.Null(GameObject.FindWithTag("AnswerBoard"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VideoNotLoadedYetShowsTheErrorBoardInArabicAndClosesOnce()
    {
        // Set before Boot so the error board picks its Arabic image texts instead of its text
        // objects.
        Host.SystemLanguage = SystemLanguage.Arabic;
        Boot();
        GiveHintAndAnswerBoards();

        // Requested at start, the video is not loaded before the next frame.
        Ads.ShowMovieAds();
        Transform errorBoard = UI.GetComponent<UIController>().canvasParent.Find("ErrorMovieAdBoard(Clone)");
        Assert.NotNull(errorBoard);
        Assert.True(ADGUnitySDK.IsShown);
        var error = errorBoard.GetComponent<ErrorMovieAdBoard>();
        Assert.False(error.m_Text1Obj.activeSelf || error.m_Text2Obj.activeSelf);
        Assert.True(error.m_ARTextImage1Obj.activeSelf && error.m_ARTextImage2Obj.activeSelf);

        Host.RunFrame();
        Assert.Null(GameObject.FindWithTag("HintBoard"));

        // Closing twice must not fail: the board still exists 0.1 seconds later, is destroyed by
        // 0.3 seconds, and no error is logged.
        error.OnCloseButton();
        error.OnCloseButton();
        Host.RunSeconds(0.1f);
        Assert.True(errorBoard != null);
        Host.RunSeconds(0.2f);
        Assert.True(errorBoard == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FailedLoadsAreRetriedAfter60Seconds()
    {
        // Every load fails while NoFill is set. It is cleared before waiting, so nothing has
        // loaded at 59 seconds and everything has reloaded at 61, which shows the retry waits
        // about 60 seconds instead of retrying at once.
        MobileAds.NoFill = true;
        Boot();
        Host.RunFrame();
        BannerView banner = Banner;
        InterstitialAd interstitial = Interstitial;

        Ads.ShowMovieAdsForAnswer();
        var error = UI.GetComponent<UIController>().canvasParent.Find("ErrorMovieAdBoard(Clone)").GetComponent<ErrorMovieAdBoard>();
        Assert.True(error.m_Text1Obj.activeSelf && error.m_Text2Obj.activeSelf);
        Assert.False(error.m_ARTextImage1Obj.activeSelf);

        MobileAds.NoFill = false;
        Host.RunSeconds(59f);
        Assert.False(VideoLoaded);
        Assert.False(Interstitial.IsLoaded());
        Assert.Same(banner, Banner);

        Host.RunSeconds(2f);
        Assert.True(VideoLoaded);
        Assert.True(Interstitial.IsLoaded());
        Assert.NotSame(interstitial, Interstitial);
        Assert.NotSame(banner, Banner);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BannersHideAndShowAndTheAdgBannerMovesOnATallScreen()
    {
        // On a 1080x2340 screen the ADG banner leaves its default placement (X 0, top, iOS easy
        // position) for fixed offsets, centred horizontally.
        Host.SetScreen(1080, 2340);
        Boot();
        Assert.Equal(30f, ADGUnitySDK.X);
        Assert.Equal(50f, ADGUnitySDK.Y);
        Assert.False(ADGUnitySDK.IsIOSEasyPosition);
        Assert.Equal("CENTER", ADGUnitySDK.Horizontal);
        BannerView banner = Banner;

        Ads.DeleteAdBanner();
        Assert.False(ADGUnitySDK.IsShown);

        Ads.DispAdBanner();
        Assert.True(ADGUnitySDK.IsShown);
        Assert.NotSame(banner, Banner);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InterstitialShowsOnlyWhenLoadedAndRestoresMusicAndBanner()
    {
        Boot();
        StartGame();

        Ads.ShowMovieInterstitialAds();
        // The interstitial loaded during Boot and StartGame, so it shows at once. Music stops and
        // the banner hides until the next frame closes the ad.
        Assert.False(Music);
        Assert.False(ADGUnitySDK.IsShown);

        Host.RunFrame();
        Assert.True(Music);
        Assert.True(ADGUnitySDK.IsShown);

        // The next one is requested on close and loads a frame later.
        Ads.ShowMovieInterstitialAds();
        // Music keeps playing because the next interstitial, requested on close, is not loaded
        // yet; one frame later it is loaded and shows.
        Assert.True(Music);
        Host.RunFrame();
        Ads.ShowMovieInterstitialAds();
        Assert.False(Music);
        Assert.Empty(Host.Errors);
    }
}
