/*
 * Drives the game's pop-up boards by sending display messages to UI and advancing simulated time
 * through Host, then checks what each board shows and which errors were logged. The how-to-play
 * board gets most of the coverage: page wrapping, layout on a 3:4 screen in Arabic, and the timed
 * demos on its first pages. Other tests cover the simpler boards, the new-game confirmation, the
 * touch-area tint, the five-second debug hides and canvas scaling on a tall screen. OpenHowToPlay,
 * ShownPage and Tap are shared by these tests, and Tap always waits 0.2 s after a press.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. The flag is
    /// static on ApplicationController, and TouchAreasAreTintedOnlyWithTheDebugFlag sets it to
    /// true, so each test would otherwise inherit whatever the previous test left.
    /// </summary>
    public BoardTests()
    {
        ApplicationController.m_OnDispButtonArea = false;
    }

    /// <summary>
    /// Fetched again on every access rather than cached, so it always reads the current
    /// UIController on UI.
    /// </summary>
    static UIController Controller => UI.GetComponent<UIController>();

    /// <summary>
    /// Sends the display message and runs one frame. It then finds the instance under canvasParent
    /// by the "(Clone)" name Unity gives instantiated copies and returns its HowToPlayBoard
    /// component.
    /// </summary>
    static HowToPlayBoard OpenHowToPlay()
    {
        UI.SendMessage("DispHowToPlayBoard");
        Host.RunFrame();
        return Controller.canvasParent.Find("HowToPlayBoard(Clone)").GetComponent<HowToPlayBoard>();
    }

    /// <summary>
    /// Returns the 1-based number of the one active page. Assert.Single fails the test when no page
    /// or several pages are active, so a FindIndex result of -1 never reaches the return. Example:
    /// only m_Page5Obj active gives index 4, and the method returns 5.
    /// </summary>
    static int ShownPage(HowToPlayBoard board)
    {
        var pages = new[] { board.m_Page1Obj, board.m_Page2Obj, board.m_Page3Obj, board.m_Page4Obj, board.m_Page5Obj };
        Assert.Single(pages, p => p.activeSelf);
        return System.Array.FindIndex(pages, p => p.activeSelf) + 1;
    }

    /// <summary>
    /// Calls the handler, then advances 0.2 s so the button's punch has ended before the next
    /// press; a press made during the punch is dropped.
    /// </summary>
    static void Tap(System.Action button)
    {
        button();
        Host.RunSeconds(0.2f);
    }

    [Fact]
    public void ReviewManagerIsOneSingleton()
    {
        Assert.Null(ReviewManager.Instance);
        Assert.Contains("ReviewManager is nothing", Host.Errors);
        // Cleared so that the Assert.Empty after Boot judges only what Boot and the instance
        // access log.
        Host.Errors.Clear();

        Boot();
        ReviewManager review = ReviewManager.Instance;
        Assert.NotNull(review);
        Assert.Same(review, ReviewManager.Instance);
        // In this host the in-app review is reported as unavailable.
        Assert.False(review.CanReviewInApp);
        Assert.Empty(Host.Errors);

        // The added component must log exactly one "duplicated" error, and Instance must still
        // point at the first manager.
        new GameObject("SecondReviewManager").AddComponent<ReviewManager>();
        Assert.Equal(new[] { "ReviewManager is duplicated" }, Host.Errors);
        Assert.Same(review, ReviewManager.Instance);
    }

    [Fact]
    public void HowToPlayPagesWrapBothWaysAndClose()
    {
        Boot();
        HowToPlayBoard board = OpenHowToPlay();
        Assert.Equal(1, ShownPage(board));
        // Not a tall screen: the canvas keeps the scene's match.
        Assert.Equal(1f, Controller.canvasParent.GetComponent<CanvasScaler>().matchWidthOrHeight);

        Tap(board.OnLeftButton);
        Assert.Equal(5, ShownPage(board));
        Tap(board.OnRightButton);
        Assert.Equal(1, ShownPage(board));
        // A second tap during the punch is ignored.
        board.OnRightButton();
        // The untimed call just above moves from page 1 to page 2 and starts the punch, so this
        // press is dropped and the page is 2, not 3.
        Tap(board.OnRightButton);
        Assert.Equal(2, ShownPage(board));

        Tap(board.OnCloseButton);
        // Unity's == reports a destroyed object as null even though the C# reference is still set,
        // which is why this is not Assert.Null.
        Assert.True(board == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HowToPlayLayoutFor34AndArabicAndThePageDemos()
    {
        Host.SetScreen(1536, 2048);
        Host.SystemLanguage = SystemLanguage.Arabic;
        Boot();
        HowToPlayBoard board = OpenHowToPlay();
        // Unity's Vector3 == compares with a small tolerance, whereas Assert.Equal would require
        // the floats to be bit-exact.
        Assert.True(board.m_LeftButtonObj.transform.localPosition == new Vector3(-310f, -340f, 0f));
        Assert.True(board.m_RightButtonObj.transform.localPosition == new Vector3(310f, -340f, 0f));
        var page1 = board.m_Page1Obj.GetComponent<HowToPlayPage1>();
        Assert.True(page1.m_PageMarkObj.transform.localPosition == new Vector3(-340f, 390f, 0f));
        // With Arabic selected, the Arabic text object is shown in place of the default localized
        // one.
        Assert.True(page1.m_LocalizeARObj.activeSelf);
        Assert.False(page1.m_LocalizeObj.activeSelf);

        // Page 1 blinks its tap icon every 0.7 s.
        Assert.Same(page1.m_TapOffSprite, page1.m_TapImage.sprite);
        Host.RunSeconds(0.7f);
        Assert.Same(page1.m_TapSprite, page1.m_TapImage.sprite);

        // Page 2: the tap selects the door at 2.5 s, opens it at 4 s, and the demo restarts at 6 s.
        Tap(board.OnRightButton);
        var page2 = board.m_Page2Obj.GetComponent<HowToPlayPage2>();
        Assert.True(page2.m_LocalizeARObj.activeSelf);
        Assert.False(page2.m_SelectImageObj.activeSelf);
        // 0.2 s from Tap plus 2.7 s puts this check at 2.9 s, past the 2.5 s selection.
        Host.RunSeconds(2.7f);
        Assert.True(page2.m_SelectImageObj.activeSelf);
        Assert.True(page2.m_DoorObj.activeSelf);
        Host.RunSeconds(1.5f);
        Assert.False(page2.m_DoorObj.activeSelf);
        Assert.True(page2.m_OpenDoorObj.activeSelf);
        // At 6.4 s the demo has restarted, so the door is shut again and the selection mark is
        // hidden.
        Host.RunSeconds(2f);
        Assert.True(page2.m_DoorObj.activeSelf);
        Assert.False(page2.m_SelectImageObj.activeSelf);

        // Page 3: the tap selects at 2.5 s and the zoom shows at 4 s.
        Tap(board.OnRightButton);
        var page3 = board.m_Page3Obj.GetComponent<HowToPlayPage3>();
        // At 2.9 s the page is selected, but the zoom at 4 s has not happened yet; the next 1.5 s
        // brings the time to 4.4 s.
        Host.RunSeconds(2.7f);
        Assert.True(page3.m_SelectImageObj.activeSelf);
        Assert.False(page3.m_ScaleUpObj.activeSelf);
        Host.RunSeconds(1.5f);
        Assert.True(page3.m_ScaleUpObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Unlike OpenHowToPlay it runs no frame and expects a SimpleBoard on the instance. The
    /// argument has to be both the suffix of the "Disp" message and the prefab's name.
    /// </summary>
    static SimpleBoard Open(string board)
    {
        UI.SendMessage("Disp" + board);
        return Controller.canvasParent.Find(board + "(Clone)").GetComponent<SimpleBoard>();
    }

    [Fact]
    public void TheOtherBoardsOpenAndCloseAndTheMenuFoldsTheMagicButtons()
    {
        Boot();
        UI.SendMessage("StartNewGame");
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        var magic = GameObject.FindWithTag("MagicButton").GetComponent<MagicButtonObj>();

        foreach (string board in new[] { "MenuBoard", "SoundBoard", "LanguageBoard", "NewGameKakuninBoard" })
        {
            // Forced on before each board, so that the hide check is not affected by the previous
            // board.
            magic.m_FireMagicButtonObj.SetActive(true);
            SimpleBoard shown = Open(board);
            // The expected value is true only for MenuBoard and SoundBoard, meaning the button is
            // hidden. For the language and new-game boards it is false, meaning the button stays
            // visible.
            Assert.Equal(board == "MenuBoard" || board == "SoundBoard", !magic.m_FireMagicButtonObj.activeSelf);
            Tap(shown.OnCloseButton);
            Host.RunFrame();
            // An empty canvasParent means closing a board removed it completely and left nothing
            // behind for the next one.
            Assert.Empty(Controller.canvasParent.Cast<Transform>());
        }
        // Opening and closing these boards must not move the game away from screen 120.
        Assert.Equal(120, ApplicationController.nowScreenNo);
        foreach (string board in new[] { "WatchAdsBoard", "WatchAdsAnswerBoard" })
        {
            UI.SendMessage("Disp" + board);
            Assert.NotNull(Controller.canvasParent.Find(board + "(Clone)"));
        }

        // A zoom board replaces the one open before it.
        UI.SendMessage("DispZoomBookBoard");
        UI.SendMessage("DispZoomBookBoard");
        // The count is taken only after a frame has run, so the replaced board is expected to be
        // gone by then; exactly one clone may remain.
        Host.RunFrame();
        Assert.Single(Controller.itemCanvasParent.Cast<Transform>(), t => t.name == "ZoomBookBoard(Clone)");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNewGameConfirmsYesStartsAFreshGame()
    {
        SaveGame(Const.Floor.FLOOR_3F, new[] { 33 }, Const.Item.HONE);
        Boot();
        Tap(Open("NewGameKakuninBoard").OnYesButton);
        Host.RunFrame();
        Assert.Empty(Controller.canvasParent.Cast<Transform>());
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Assert.Equal(Const.Floor.FLOOR_OKUJO, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor));
        Assert.Equal(Const.EventInfo.OFF, PlayerPrefs.GetInt("EventInfo33"));
        Assert.Equal(99, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TouchAreasAreTintedOnlyWithTheDebugFlag()
    {
        Boot();
        ApplicationController.m_OnDispButtonArea = true;
        HowToPlayBoard tinted = OpenHowToPlay();
        // The alpha is scaled and rounded before comparing, because 150/255 ≈ 0.588 is not exact
        // as a float.
        Assert.Equal(150, (int)System.Math.Round(tinted.m_LeftButtonObj.GetComponent<Image>().color.a * 255f));

        // Cleared before the second board opens, so that board is built with the flag off.
        ApplicationController.m_OnDispButtonArea = false;
        Tap(tinted.OnCloseButton);
        HowToPlayBoard plain = OpenHowToPlay();
        Assert.Equal(0f, plain.m_LeftButtonObj.GetComponent<Image>().color.a);
    }

    [Fact]
    public void DebugTitleAndScreenShotHideForFiveSeconds()
    {
        Boot();
        GameObject title = Controller.m_TitleUIObj;
        string[] buttons = { "TitleButtonObj", "TitleMenuButtonObj", "MyAdsBannerButton", "BrarodexBannerButton" };
        GameObject debug = GameObject.FindWithTag("ApplicationController").GetComponent<ApplicationController>().m_DebugObj;

        foreach (string message in new[] { "DispDebugTitle", "DispDebugShare" })
        {
            UI.SendMessage(message);
            Assert.True(title.activeSelf);
            // The title buttons are found by name under m_TitleUIObj each time, and the lookup
            // still works while they are hidden.
            Assert.All(buttons, b => Assert.False(title.transform.Find(b).gameObject.activeSelf));
            Assert.False(debug.activeSelf);
            Host.RunSeconds(5.1f);
            Assert.All(buttons, b => Assert.True(title.transform.Find(b).gameObject.activeSelf));
            Assert.True(debug.activeSelf);
        }

        UI.SendMessage("DispDebugScreenShot");
        Assert.False(debug.activeSelf);
        // Unlike the other two messages, the screenshot message leaves the title button visible.
        Assert.True(title.transform.Find("TitleButtonObj").gameObject.activeSelf);
        Host.RunSeconds(4.9f);
        Assert.False(debug.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.True(debug.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CanvasScaleOnATallScreenAndThemeColourOnBoards()
    {
        Host.SetScreen(1080, 2340);
        Boot();
        Assert.Equal(0f, UI.transform.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
        Assert.Equal(0f, Controller.canvasParent.GetComponent<CanvasScaler>().matchWidthOrHeight);

        HowToPlayBoard board = OpenHowToPlay();
        Color background = board.transform.Find("BackgroundImage").GetComponent<Image>().color;
        // The cast makes the constant compare as a Color with the image colour.
        Assert.Equal((Color)Const.ThemeColor.COLOR, background);
    }
}
