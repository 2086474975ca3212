/*
 * Tests the hint and answer boards: which hint opens for the saved events, how paging stages each
 * page, how answers open through the video board or directly, and what closing restores. Tests set
 * Host options first, save a game (mostly on the rooftop through Continue), boot with ContinueGame
 * and wait for the start screen. They then drive the boards by SendMessage on the UI or on a
 * board's hint or answer clone, running a short time after each message so its punch and page
 * staging finish. Asserts read the shared statics ApplicationController.onHint, hintNo, floor and
 * eventInfo, the room's active floor, the camera, overlays and PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests : GameTest
{
    static UIController Ui => UI.GetComponent<UIController>();
    static ItemController Items => GameObject.FindWithTag("ItemController").GetComponent<ItemController>();
    static GameObject Room => GameObject.FindWithTag("RoomController");
    /// <summary>
    /// Reads activeSelf, so a child counts as shown even if a parent is hidden.
    /// </summary>
    static bool Active(GameObject parent, string path) => parent.transform.Find(path).gameObject.activeSelf;
    /// <summary>
    /// The floor name printed on a hint or answer board.
    /// </summary>
    static string Guide(GameObject board) => board.transform.Find("FloorGuide/Text").GetComponent<Text>().text;
    /// <summary>
    /// Names of the zoom slot's children in hierarchy order; empty when no item is zoomed.
    /// </summary>
    static string[] ZoomItems => Items.m_ZoomItemSlot.transform.Cast<Transform>().Select(t => t.name).ToArray();
    static GameObject Overlay(string name) => Items.transform.Find("ItemBGCanvas/" + name).gameObject;

    /// <summary>
    /// Continues a rooftop save with these events ON.
    /// </summary>
    static void Continue(params int[] on)
    {
        // A rooftop save starts on screen 120. The extra second runs before the test acts.
        SaveGame(Const.Floor.FLOOR_OKUJO, on);
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Host.RunSeconds(1f);
    }

    /// <summary>
    /// A missing board or a different hint number makes Find return null and this throws, so the
    /// lookup itself checks which hint opened.
    /// </summary>
    static GameObject OpenHint(int no)
    {
        UI.SendMessage("DispHintBoard");
        Host.RunSeconds(0.2f);
        return GameObject.FindWithTag("HintBoard").transform.Find("Hint" + no + "(Clone)").gameObject;
    }

    /// <summary>
    /// A button of the hint or answer: its message to the object, then the punch and the page.
    /// </summary>
    static void Tap(GameObject target, string message)
    {
        target.SendMessage(message);
        // 0.3 s lets the punch and the page staging finish before the next tap or assert.
        Host.RunSeconds(0.3f);
    }

    static void PageToTheEnd(GameObject pages)
    {
        // Taps right while the right button shows. The cap of 10 stops the loop if the button
        // never hides; reaching it does not fail the test.
        for (int i = 0; i < 10 && Active(pages, "HintRightButton"); i++)
        {
            Tap(pages, "OnRightButton");
        }
    }

    /// <summary>
    /// The watch button of the open video board, then the punch, the video and the board it opens.
    /// </summary>
    static void WatchVideo(string board)
    {
        // The board clone is found by name under canvasParent, and 0.5 s covers the punch, the
        // video and the board it opens.
        Ui.canvasParent.Find(board + "(Clone)").GetComponent<WatchAdsBoard>().OnWatchButton();
        Host.RunSeconds(0.5f);
    }

    /// <summary>
    /// Hints 0 to 111, less the numbers in Scenes.HintSkipNo.
    /// </summary>
    public static TheoryData<int> HintNumbers => new TheoryData<int>(Enumerable.Range(0, 112).Except(Scenes.HintSkipNo));

    [Theory]
    [MemberData(nameof(HintNumbers))]
    public void EachHintTheBoardCanPickComesThroughTheVideoPagesAndLeadsToItsAnswer(int no)
    {
        // A save on the floor below the hint's first page (RF for 1F) with the events before it ON,
        // so that the hint moves the room there and back; 6 stays OFF and past 39 the chest's 97,
        // 99 and 100 are ON, so that no replacement takes its place.
        Scenes.Register();
        // The answer prefab may be null; such a hint must hide its answer button.
        var prefab = (GameObject)Resources.Load("Hint/Hint" + no);
        var answer = (GameObject)Resources.Load("Answer/Answer" + no);
        // Hint 9 keeps its screens on Hint9, not HintBase.
        int[] screens = no == 9 ? prefab.GetComponent<Hint9>().m_ScreenNo : prefab.GetComponent<HintBase>().m_ScreenNo;
        int[] answerScreens = answer == null ? new int[0] : answer.GetComponent<AnswerBase>().m_ScreenNo;
        // Every screen a hint or answer page uses must load as a prefab.
        Assert.All(screens.Concat(answerScreens), s => Assert.NotNull(Resources.Load("Screen/Screen" + s)));
        // For example, a first page on screen 412 gives 4 % 6 = 4, the 2F save that starts on 500;
        // a 1F screen such as 603 gives 6 % 6 = 0, the rooftop.
        int floor = screens[0] / 100 % 6;
        int[] chest = no > 39 ? new[] { 97, 99, 100 } : new int[0];
        // Range(1, no − 1) gives events 1 to no − 1. For hint 98 that is 1 to 97 without 6, plus
        // 99 and 100; Union drops the repeat of 97. Hint 0 saves only event 0 ON, and hint 1 saves
        // no event at all.
        SaveGame(floor, no == 0 ? new[] { 0 } : Enumerable.Range(1, no - 1).Where(e => e != 6).Union(chest.Where(e => e > no)).ToArray());
        ContinueGame();
        // Rooftop starts on 120, other floors on 100 + 100 × floor, so floor 4 waits for 500.
        RunUntil(() => ApplicationController.nowScreenNo == (floor == 0 ? 120 : 100 + 100 * floor));
        Host.RunSeconds(1f);

        // This hint opens through the video board rather than DispHintBoard.
        UI.SendMessage("DispWatchAdsBoard");
        WatchVideo("WatchAdsBoard");
        GameObject hint = GameObject.FindWithTag("HintBoard").transform.Find("Hint" + no + "(Clone)").gameObject;
        PageToTheEnd(hint);
        // The answer button shows exactly when the hint has an answer prefab.
        Assert.Equal(answer != null, Active(hint, "HintAnswerButton"));
        if (answer != null)
        {
            // The handler is named OnAnserButton; the message must match that name.
            Tap(hint, "OnAnserButton");
            WatchVideo("WatchAdsAnswerBoard");
            // Once the answer board opens, the hint board is gone, so paging continues on the
            // answer clone.
            Assert.Null(GameObject.FindWithTag("HintBoard"));
            hint = GameObject.FindWithTag("AnswerBoard").transform.Find("Answer" + no + "(Clone)").gameObject;
            PageToTheEnd(hint);
        }
        Tap(hint, "OnCloseButton");

        // Closing leaves neither board, turns onHint off, shows the game UI again and leaves only
        // the saved floor active under the room.
        Assert.Null(GameObject.FindWithTag("HintBoard") ?? GameObject.FindWithTag("AnswerBoard"));
        Assert.False(ApplicationController.onHint);
        Assert.True(Ui.m_GameObj.activeSelf);
        string[] floors = { "FloorRF", "Floor5F", "Floor4F", "Floor3F", "Floor2F", "Floor1F" };
        Assert.Equal(floors[floor], Room.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Hint99AndItsAnswerStageTheRunningChestAndItsRunes()
    {
        // A debug build opens the answer straight from the hint, without the video board.
        Host.DebugBuild = true;
        // Events 1 to 98 without 6 are ON, with the game saved on 3F, which starts on screen 400.
        SaveGame(Const.Floor.FLOOR_3F, Enumerable.Range(1, 98).Where(e => e != 6).ToArray());
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo == 400);
        Transform chest = Room.transform.Find("Floor3F/F3_hashiru_tansu");
        Animator run = chest.GetComponent<Animator>();
        GameObject hint = OpenHint(99);
        Assert.Equal(new Vector3(0f, 0f, 3.4f), chest.localPosition);
        // The y angle reads 273.66, so subtracting 360 gives −86.34.
        Assert.Equal(-86.34f, chest.localRotation.eulerAngles.y - 360f, 2);

        // Page 2 freezes the chest's animator, page 3 shows the chest overlay and page 4 hides it
        // again.
        Tap(hint, "OnRightButton");
        Assert.Equal(0f, run.speed);
        Tap(hint, "OnRightButton");
        Assert.True(Overlay("ShikakeTansuBGImage").activeSelf);
        Tap(hint, "OnRightButton");
        Assert.False(Overlay("ShikakeTansuBGImage").activeSelf);

        Tap(hint, "OnAnserButton");
        // Opening the answer sets the animator running again.
        Assert.Equal(1f, run.speed);
        GameObject answer = GameObject.FindWithTag("AnswerBoard").transform.Find("Answer99(Clone)").gameObject;
        Tap(answer, "OnRightButton");
        Tap(answer, "OnRightButton");
        Assert.True(Overlay("ShikakeTansuBGImage").activeSelf);
        Assert.Equal("3F", Guide(answer.transform.parent.gameObject));
        Tap(answer, "OnCloseButton");
        // Closing the answer hides the overlay as well.
        Assert.False(Overlay("ShikakeTansuBGImage").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HintBoardOpensTheFirstOffEventsHintOnceAndHidesTheGame()
    {
        // With 2, 3, 7 and 9 ON, the board picks hint 10.
        Continue(2, 3, 7, 9);
        // Two extra requests before the one in OpenHint still leave a single board.
        UI.SendMessage("DispHintBoard");
        UI.SendMessage("DispHintBoard");
        GameObject hint = OpenHint(10);

        GameObject board = GameObject.FindWithTag("HintBoard");
        Assert.Single(GameObject.FindGameObjectsWithTag("HintBoard"));
        Assert.True(ApplicationController.onHint);
        Assert.Equal(10, ApplicationController.hintNo);
        Assert.True(Active(hint, "Page1"));
        Assert.False(Active(hint, "Page2"));
        Assert.Equal("RF", Guide(board));
        Assert.False(Ui.m_GameObj.activeSelf);
        Assert.False(Items.m_GrpItemSlotObj.activeSelf);
        // Every child of the panel wall canvas is hidden while the hint shows, and the saved floor
        // stays the rooftop.
        Assert.All(Ui.m_PanelWallCanvasObj.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
        Assert.Equal(Const.Floor.FLOOR_OKUJO, ApplicationController.floor);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(new int[0], 2)]                  // 1 is skipped
    [InlineData(new[] { 2, 3 }, 7)]              // 4, 5 and 6 are skipped
    [InlineData(new[] { 2, 3, 6 }, 32)]          // 6 ON and 32 OFF: 32 replaces 7
    [InlineData(new[] { 2, 3, 6, 39 }, 97)]      // the later replacement wins
    [InlineData(new[] { 0 }, 0)]                 // the cleared game
    [InlineData(new[] { 0, 39 }, 97)]            // a replacement also overrides the cleared game
    public void HintNumberIsTheFirstOffEventAfterSkipsAndReplacements(int[] on, int expected)
    {
        // The array fills Continue's params list.
        Continue(on);
        // OpenHint throws if the expected clone is not on the board, so this is the test's first
        // check.
        OpenHint(expected);

        Assert.Equal(expected, ApplicationController.hintNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PagingStagesEachPageAndIgnoresATapDuringThePunch()
    {
        Continue(2, 3, 7, 9);
        // The camera is moved and narrowed first, so the reset on opening can be seen.
        Camera.main.transform.localPosition = new Vector3(1f, 2f, 3f);
        Camera.main.fieldOfView = 45f;
        GameObject hint = OpenHint(10);
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.Empty(ZoomItems);

        // The untimed message starts a page turn; the Tap right after lands during its punch and
        // is ignored, so only one page turn happens.
        hint.SendMessage("OnRightButton");
        Tap(hint, "OnRightButton");
        Assert.False(Active(hint, "Page1"));
        Assert.True(Active(hint, "Page2"));
        // Page 2 zooms the rooftop key, and as the last page it hides the right button and shows
        // the left and answer buttons.
        Assert.Equal(new[] { "item" + Const.Item.KEY_OKUJO + "(Clone)" }, ZoomItems);
        Assert.False(Active(hint, "HintRightButton"));
        Assert.True(Active(hint, "HintLeftButton"));
        Assert.True(Active(hint, "HintAnswerButton"));

        // Going back to page 1 clears the zoom slot and hides the answer button again.
        Tap(hint, "OnLeftButton");
        Assert.True(Active(hint, "Page1"));
        Assert.False(Active(hint, "Page2"));
        Assert.Empty(ZoomItems);
        Assert.True(Active(hint, "HintRightButton"));
        Assert.False(Active(hint, "HintAnswerButton"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APageOnAnotherFloorMovesThereWithoutSavingAndClosingRestoresTheRoom()
    {
        // Range(9, 12) gives 9 to 20, so with 2, 3 and 7 as well the board picks hint 21.
        Continue(new[] { 2, 3, 7 }.Concat(Enumerable.Range(9, 12)).ToArray());
        Transform doorL = Room.transform.Find("Floor4F/F4_hondana_hirakiL");
        Quaternion doorBefore = doorL.localRotation;
        Camera.main.transform.localPosition = new Vector3(1f, 2f, 3f);
        Camera.main.fieldOfView = 45f;
        // Both dark overlays are turned on so that closing can be seen to bring them back.
        Overlay("DarkImage").SetActive(true);
        Overlay("DarkSpotImage").SetActive(true);

        // Hint 21's page is on 4F, so the room switches from RF to 4F and the dark spot hides,
        // while the static floor and the saved floor pref stay the rooftop.
        GameObject hint = OpenHint(21);
        GameObject board = hint.transform.parent.gameObject;
        Assert.True(Active(Room, "Floor4F"));
        Assert.False(Active(Room, "FloorRF"));
        Assert.Equal("4F", Guide(board));
        Assert.False(Overlay("DarkSpotImage").activeSelf);
        Assert.Equal(Const.Floor.FLOOR_OKUJO, ApplicationController.floor);
        Assert.Equal(Const.Floor.FLOOR_OKUJO, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));

        // Page 2 opens the bookshelf doors to 100° and 260°.
        Tap(hint, "OnRightButton");
        Assert.Equal(100f, doorL.localRotation.eulerAngles.y, 2);
        Assert.Equal(260f, Room.transform.Find("Floor4F/F4_hondana_hirakiR").localRotation.eulerAngles.y, 2);

        Tap(hint, "OnCloseButton");
        // Unity's == reports a destroyed object as null, which Assert.Null would miss.
        Assert.True(board == null);
        Assert.False(ApplicationController.onHint);
        Assert.True(Active(Room, "FloorRF"));
        Assert.False(Active(Room, "Floor4F"));
        // Closing restores the door, camera, field of view, overlays, UI and floor guide to their
        // values before the hint opened.
        Assert.Equal(doorBefore.eulerAngles, doorL.localRotation.eulerAngles);
        Assert.Equal(new Vector3(1f, 2f, 3f), Camera.main.transform.localPosition);
        Assert.Equal(45f, Camera.main.fieldOfView);
        Assert.True(Overlay("DarkImage").activeSelf);
        Assert.True(Overlay("DarkSpotImage").activeSelf);
        Assert.True(Ui.m_GameObj.activeSelf);
        Assert.True(Items.m_GrpItemSlotObj.activeSelf);
        Assert.All(Ui.m_PanelWallCanvasObj.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
        Assert.Equal("RF", Ui.m_FloorGuideText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APagesEventIsSavedOnThatPageAndOnlyOnce()
    {
        // With events up to 10 ON the board picks hint 11, and page 1 does not save event 11.
        Continue(2, 3, 7, 9, 10);
        GameObject hint = OpenHint(11);
        Assert.True(Overlay("DarkSpotImage").activeSelf);
        Assert.False(PlayerPrefs.HasKey("EventInfo11"));

        // Page 2 swaps the dark spot for the second one and sets event 11 ON both in memory and in
        // PlayerPrefs.
        Tap(hint, "OnRightButton");
        Assert.False(Overlay("DarkSpotImage").activeSelf);
        Assert.True(Overlay("DarkSpotImage2").activeSelf);
        Assert.Equal(Const.EventInfo.ON, ApplicationController.eventInfo[11]);
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo11", -1));

        // A second save would write ON over this mark.
        PlayerPrefs.SetInt("EventInfo11", 7);
        Tap(hint, "OnLeftButton");
        Tap(hint, "OnRightButton");
        Assert.True(Active(hint, "Page2"));
        // The mark 7 survives, so showing page 2 again does not save a second time.
        Assert.Equal(7, PlayerPrefs.GetInt("EventInfo11", -1));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(Const.TaruKagiBasho.HIDARI, 112, -220.8f)]
    [InlineData(0, 111, 0f)]
    public void Hint9PagesToTheBarrelThatHoldsTheKeyAndBlinksItsTapIcon(int kagiBasho, int page2Screen, float tapX)
    {
        // The pref is written before the save loads. HIDARI puts the tap icon at x −220.8 and
        // sends page 2 to screen 112; 0 puts it at x 0 and uses screen 111.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruKagiBasho, kagiBasho);
        Continue(2, 3, 7);
        GameObject hint = OpenHint(9);
        Transform tap = hint.transform.Find("Page1/TapImage");
        Assert.Equal(tapX, tap.localPosition.x, 2);
        Assert.Equal("tap_off", tap.GetComponent<Image>().sprite.name);
        // The tap icon starts as tap_off and shows tap_on 0.8 s later.
        Host.RunSeconds(0.8f);
        Assert.Equal("tap_on", tap.GetComponent<Image>().sprite.name);

        Tap(hint, "OnRightButton");
        Assert.True(Active(hint, "Page2"));
        Assert.Equal(page2Screen, hint.GetComponent<Hint9>().m_ScreenNo[1]);
        Assert.True(Active(hint, "HintAnswerButton"));
        Assert.Equal("RF", Guide(hint.transform.parent.gameObject));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheAnswerButtonOpensTheAnswerInADebugPlayerAndTheVideoBoardInARelease(bool debug)
    {
        // The build flag is set before boot.
        Host.DebugBuild = debug;
        Continue(2, 3, 7, 9);
        if (Ui.m_WatchAdsAnswerBoardPrefab == null)
        {
            Ui.m_WatchAdsAnswerBoardPrefab = Host.NewPrefab("WatchAdsAnswerBoard");
        }
        GameObject hint = OpenHint(10);
        Tap(hint, "OnRightButton");

        // In a debug build the answer board replaces the hint, clears onHint and keeps the game
        // hidden; in a release build the video board opens and the hint board stays.
        Tap(hint, "OnAnserButton");
        GameObject answer = GameObject.FindWithTag("AnswerBoard");
        string videoBoard = Ui.m_WatchAdsAnswerBoardPrefab.name + "(Clone)";
        Assert.Equal(!debug, Ui.canvasParent.Find(videoBoard) != null);
        Assert.Equal(debug, answer != null);
        Assert.Equal(!debug, GameObject.FindWithTag("HintBoard") != null);
        if (debug)
        {
            Assert.NotNull(answer.transform.Find("Answer10(Clone)"));
            Assert.False(ApplicationController.onHint);
            Assert.False(Ui.m_GameObj.activeSelf);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Answer67ShowsSixPawPrintsAndClosingClearsThemAndTheBoard()
    {
        Continue(2, 3);
        // Setting hintNo directly picks the answer without opening a hint. The second request
        // still leaves one board.
        ApplicationController.hintNo = 67;
        UI.SendMessage("DispAnswerBoard");
        UI.SendMessage("DispAnswerBoard");
        Host.RunSeconds(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("AnswerBoard"));
        GameObject board = GameObject.FindWithTag("AnswerBoard");
        GameObject answer = board.transform.Find("Answer67(Clone)").gameObject;
        Assert.True(Active(answer, "Page1"));
        Assert.True(Active(Room, "Floor2F"));
        Assert.Equal("2F", Guide(board));
        Assert.False(Ui.m_GameObj.activeSelf);
        Assert.False(Items.m_GrpItemSlotObj.activeSelf);
        // Answer 67 moves the room to 2F and places six paw prints at distinct non-zero positions.
        var prints = GameObject.FindGameObjectsWithTag("Ashiato");
        Assert.Equal(6, prints.Length);
        Assert.Equal(6, prints.Select(p => p.transform.localPosition).Distinct().Count());
        Assert.DoesNotContain(Vector3.zero, prints.Select(p => p.transform.localPosition));

        Tap(answer, "OnRightButton");
        Assert.True(Active(answer, "Page2"));
        Assert.False(Active(answer, "HintRightButton"));
        Assert.True(Active(answer, "HintLeftButton"));
        Tap(answer, "OnLeftButton");
        // Paging back and forth keeps the six prints, and closing removes them with the board and
        // returns the room to RF.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Ashiato").Length);

        Tap(answer, "OnCloseButton");
        Assert.True(board == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ashiato"));
        Assert.True(Active(Room, "FloorRF"));
        Assert.False(Active(Room, "Floor2F"));
        Assert.True(Ui.m_GameObj.activeSelf);
        Assert.True(Items.m_GrpItemSlotObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, true)]
    [InlineData(SystemLanguage.English, false)]
    public void AnswerJPNShowsJapaneseOnlyContentInJapanese(SystemLanguage language, bool shown)
    {
        // The system language is set before boot; page 1's TextJPN shows only in Japanese.
        Host.SystemLanguage = language;
        Continue(2, 3, 7, 9);
        ApplicationController.hintNo = 10;
        UI.SendMessage("DispAnswerBoard");
        Host.RunSeconds(0.2f);

        GameObject answer = GameObject.FindWithTag("AnswerBoard").transform.Find("Answer10(Clone)").gameObject;
        Assert.True(Active(answer, "Page1"));
        Assert.Equal(shown, Active(answer, "Page1/TextJPN"));
        Assert.Empty(Host.Errors);
    }
}
