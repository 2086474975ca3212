/*
 * Drives the game through a headless host to check screen-to-screen navigation: tapping screen
 * buttons, the left, right and back buttons, stairs that change floor, direct floor moves, and the
 * UI locks that timelines, boards, hints and the lock icon apply. Each test boots a new game or a
 * seeded save on the rooftop and waits on the static ApplicationController state. Test screens and
 * buttons come from Scenes, and progress is read from nowScreenNo, onMoveLock and PlayerPrefs. A
 * move sets the new screen number at once, holds onMoveLock while the camera travels, and only
 * then shows the move buttons, so most steps wait for the lock to clear.
 */
using UnityEngine;
using Xunit;

public class NavigationTests : GameTest
{
    static PanelWall Wall => GameObject.FindWithTag("PanelWall").GetComponent<PanelWall>();

    static void NewGameAt120()
    {
        Boot();
        UI.SendMessage("StartNewGame");
        // Both conditions are needed because nowScreenNo changes as soon as a move starts, while
        // onMoveLock stays set until the camera arrives.
        RunUntil(() => ApplicationController.nowScreenNo == 120 && !ApplicationController.onMoveLock);
        Host.RunFrame();
    }

    static void GoTo(int screenNo) => Walk(screenNo);

    /// <summary>
    /// Lets the new screen start and its camera move end.
    /// </summary>
    static void Settle()
    {
        Host.RunFrame();
        RunUntil(() => !ApplicationController.onMoveLock);
    }

    static GameObject CurrentScreen
    {
        get
        {
            // Yields the first child of the canvas parent, which is the only screen once a move
            // has replaced the old one. Returns null when the parent has no children.
            foreach (Transform screen in Wall.m_PanelWallCanvasParent.transform)
            {
                return screen.gameObject;
            }
            return null;
        }
    }

    static GameObject Overlay(string name) =>
        GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/" + name).gameObject;

    [Fact]
    public void GoingToAScreenReplacesTheOldOneMovesTheCameraAndSavesItsEvent()
    {
        NewGameAt120();
        // The left button shows and the right one stays hidden after the move, matching the 122
        // and 0 arguments. Event 7 drives both the save and the dark overlay, so the overlay check
        // shows the save came after it.
        var screen = Scenes.Screen(127, 122, 0, 120);
        screen.m_OnSaveEvent = true;
        screen.m_SaveEventNo = 7;
        screen.m_OnUseDarkImage = true;
        screen.m_DarkImageEventNo = 7;
        screen.m_OnUseDarkSpotImage = true;
        screen.m_DarkSpotImageEventNo = 3;
        // Shown here so the check further down proves a screen move hides the lock icon.
        UI.SendMessage("DispLockImage", true);

        Tap<ScreenButton>(b => b.m_ScreenNo == 127);
        // A single frame is enough for the swap and the save, while the camera is still moving.
        Host.RunFrame();

        Assert.Equal(127, ApplicationController.nowScreenNo);
        Assert.Equal(120, ApplicationController.beforeScreenNo);
        // Exactly one child means the screen for 120 was removed, not kept beside 127.
        Assert.Single(Wall.m_PanelWallCanvasParent.transform);
        Assert.False(UI.GetComponent<UIController>().m_LockImageObj.activeSelf);
        Assert.True(ApplicationController.onMoveLock);
        // The move buttons stay hidden while onMoveLock is held and appear only after it clears.
        Assert.False(Wall.m_LeftButtonObj.activeSelf);
        Assert.Equal(Const.EventInfo.ON, ApplicationController.eventInfo[7]);
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo7", 0));
        // The overlay is shown only while its event is OFF; the entry event was saved after it.
        Assert.True(Overlay("DarkImage").activeSelf);
        Assert.True(Overlay("DarkSpotImage").activeSelf);
        Assert.False(Overlay("DarkSpotImage2").activeSelf);

        RunUntil(() => !ApplicationController.onMoveLock);
        Host.RunFrame();
        Assert.True(Wall.m_LeftButtonObj.activeSelf);
        Assert.False(Wall.m_RightButtonObj.activeSelf);
        Assert.True(Wall.m_BackButtonObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArrivingFromAnIgnoredScreenSnapsTheCamera()
    {
        NewGameAt120();
        // Because 120, the screen being left, is in the ignore list, the camera does not glide.
        // The lock is already clear and the back button already visible after one frame.
        Scenes.Screen(127, 0, 0, 120).m_IgnoreMoveCameraScreen = new[] { 120 };

        Tap<ScreenButton>(b => b.m_ScreenNo == 127);
        Host.RunFrame();

        Assert.False(ApplicationController.onMoveLock);
        Assert.True(Wall.m_BackButtonObj.activeSelf);
    }

    [Fact]
    public void LeftRightAndBackFollowTheScreensNumbers()
    {
        NewGameAt120();
        // Screen 127 also gets a button to 124, so GoTo(124) can walk there. On screen 122, 0 on
        // either side means that button does nothing.
        Scenes.Button(Scenes.Screen(127, 122, 123, 120), 124);
        Scenes.Screen(122, 0, 127, 0);
        Scenes.Screen(123, 0, 0, 127).m_OnBeforeBack = true;
        var eventBack = Scenes.Screen(124, 0, 0, 127);
        eventBack.m_OnEventBack = true;
        eventBack.m_EventNo = 7;
        eventBack.m_EventBackScreenNo = 122;
        GoTo(127);

        Wall.OnLeftButton();
        Settle();
        Assert.Equal(122, ApplicationController.nowScreenNo);
        // Screen 122 has 0 for left and for back, so both taps leave it where it is. No Settle is
        // needed because no move starts.
        Wall.OnLeftButton();
        Wall.OnBackButton();
        Assert.Equal(122, ApplicationController.nowScreenNo);

        Wall.OnRightButton();
        Settle();
        Wall.OnRightButton();
        Settle();
        Assert.Equal(123, ApplicationController.nowScreenNo);
        // A back move changes nowScreenNo synchronously, so the check follows without waiting.
        Wall.OnBackButton();
        Assert.Equal(127, ApplicationController.nowScreenNo);

        GoTo(124);
        // With event 7 still OFF, screen 124 falls back to its plain back target, 127.
        Wall.OnBackButton();
        Assert.Equal(127, ApplicationController.nowScreenNo);
        GoTo(124);
        // Once event 7 is ON, back from 124 uses m_EventBackScreenNo (122) instead.
        ApplicationController.SaveEventInfoProc(7);
        Wall.OnBackButton();
        Assert.Equal(122, ApplicationController.nowScreenNo);
    }

    [Fact]
    public void MovesAreIgnoredWhileTheMoveLockIsHeld()
    {
        NewGameAt120();
        // Screen 127 is given targets on every side plus a button to 128, so every ignored input
        // would have led somewhere else.
        Scenes.Button(Scenes.Screen(127, 122, 122, 120), 128);
        Tap<ScreenButton>(b => b.m_ScreenNo == 127);
        Host.RunFrame();
        Assert.True(ApplicationController.onMoveLock);

        Wall.OnLeftButton();
        Wall.OnRightButton();
        Wall.OnBackButton();
        Tap<ScreenButton>(b => b.m_ScreenNo == 128);

        // Each input was sent while the camera was still moving to 127, so none of them changed
        // the screen.
        Assert.Equal(127, ApplicationController.nowScreenNo);
    }

    [Fact]
    public void StairsPlayTheirSoundAndChangeFloorASecondLater()
    {
        // Every door on the way down is open.
        SaveGame(Const.Floor.FLOOR_OKUJO, new[] { 10, 16, 31, 61, 75 });
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Settle();
        var sound = GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>();
        // Each stairs or ladder screen, the floor it leads to and that floor's entry screen, and
        // the door whose tap leads to stairs down: down and up again on every floor.
        int[,] stairs =
        {
            { 105, 1, 200, 0 }, { 206, 0, 120, 0 }, { 105, 1, 200, 0 }, { 215, 2, 300, 210 }, { 306, 1, 200, 0 },
            { 215, 2, 300, 210 }, { 315, 3, 400, 310 }, { 406, 2, 300, 0 }, { 315, 3, 400, 310 },
            { 417, 4, 500, 410 }, { 506, 3, 400, 0 }, { 417, 4, 500, 410 }, { 517, 5, 600, 510 }, { 606, 4, 500, 0 },
        };
        // Row example { 215, 2, 300, 210 }: walk to 210 and tap its door, land on 215 with the
        // stairs sound and the floor still unchanged, then reach 300 within two seconds on floor
        // 2, with "Floor4F" shown and the old floor's root hidden.
        for (int i = 0; i < stairs.GetLength(0); i++)
        {
            // Read before the move, because the floor must not change until the stairs screen
            // hands off.
            int from = ApplicationController.floor;
            // A 0 in the door column means the stairs screen can be walked to directly. Otherwise,
            // tapping that door is what leads to it.
            if (stairs[i, 3] == 0)
            {
                GoTo(stairs[i, 0]);
            }
            else
            {
                GoTo(stairs[i, 3]);
                CurrentScreen.SendMessage("OnDoorButton");
                Settle();
            }
            Assert.Equal(stairs[i, 0], ApplicationController.nowScreenNo);
            Assert.True(sound.isPlaying);
            Assert.Equal(from, ApplicationController.floor);

            RunUntil(() => ApplicationController.nowScreenNo == stairs[i, 2], 2f);
            Assert.Equal(stairs[i, 1], ApplicationController.floor);
            Assert.Equal(stairs[i, 1], PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
            var room = GameObject.FindWithTag("RoomController").transform;
            // Index by floor number: 0 is RF, and 5 is 1F.
            Assert.True(room.Find(new[] { "FloorRF", "Floor5F", "Floor4F", "Floor3F", "Floor2F", "Floor1F" }[stairs[i, 1]]).gameObject.activeSelf);
            Assert.False(room.Find(new[] { "FloorRF", "Floor5F", "Floor4F", "Floor3F", "Floor2F", "Floor1F" }[from]).gameObject.activeSelf);
            Settle();
        }
        Assert.Empty(Host.Errors);
    }
    [Fact]
    public void MoveFloorOpensEachFloorsEntryScreenAndSavesOnlyAChange()
    {
        NewGameAt120();
        GameObject room = GameObject.FindWithTag("RoomController");
        int[] entry = { 120, 200, 300, 400, 500, 600 };
        string[] guide = { "RF", "5F", "4F", "3F", "2F", "1F" };
        // Walks from floor 5 down to 0. Each move lands on that floor's entry screen, sets the
        // floor guide text and stores the floor in PlayerPrefs.
        for (int floor = 5; floor >= 0; floor--)
        {
            room.SendMessage("MoveFloor", floor);
            Host.RunFrame();
            Assert.Equal(entry[floor], ApplicationController.nowScreenNo);
            Assert.Equal(guide[floor], UI.GetComponent<UIController>().m_FloorGuideText.text);
            Assert.Equal(floor, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
            // Waiting for the lock keeps the next MoveFloor from arriving mid-move.
            RunUntil(() => !ApplicationController.onMoveLock);
        }

        // No floor uses 9. Finding it still stored afterwards shows that a MoveFloor call that
        // changes nothing writes nothing.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, 9);
        room.SendMessage("MoveFloor", Const.Floor.FLOOR_OKUJO);
        Assert.Equal(9, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimelinesAndBoardsLockAndHideTheGameButtons()
    {
        NewGameAt120();
        var ui = UI.GetComponent<UIController>();
        // A child tagged "UnitShikake" on the current screen is what the zoom-board calls hide and
        // show.
        GameObject shikake = Scenes.Obj("shikake", CurrentScreen);
        shikake.tag = "UnitShikake";

        UI.SendMessage("StartTimeLine");
        Assert.True(ApplicationController.onTimeLineLock);
        Assert.False(ui.m_GameButtonGroupObj.activeSelf);
        // Hidden before EndTimeLine so the next check shows that ending a timeline brings the menu
        // group back as well.
        UI.SendMessage("UnDispMenuButton");
        UI.SendMessage("EndTimeLine");
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.True(ui.m_GameButtonGroupObj.activeSelf);
        Assert.True(ui.m_MenuButtonGroupObj.activeSelf);

        UI.SendMessage("UnDispMenuButtonForZoomBoard");
        Assert.False(ui.m_GameButtonGroupObj.activeSelf);
        Assert.False(shikake.activeSelf);
        UI.SendMessage("DispMenuButtonForZoomBoard");
        Assert.True(ui.m_GameButtonGroupObj.activeSelf);
        Assert.True(shikake.activeSelf);

        // The hint UI hides the whole game object and the current screen, not just the buttons.
        UI.SendMessage("DispHintUI");
        Assert.False(ui.m_GameObj.activeSelf);
        Assert.False(CurrentScreen.activeSelf);
        UI.SendMessage("UnDispHintUI");
        Assert.True(ui.m_GameObj.activeSelf);
        Assert.True(CurrentScreen.activeSelf);

        GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");
        Assert.False(Wall.m_LeftButtonObj.activeSelf || Wall.m_RightButtonObj.activeSelf || Wall.m_BackButtonObj.activeSelf);
    }

    [Fact]
    public void TheLockIconLocksAndUnlocksWithASound()
    {
        NewGameAt120();
        var lockImage = UI.GetComponent<UIController>().m_LockImageObj.GetComponent<LockImageObj>();

        // Showing the locked state changes only the sprite; it plays no sound.
        UI.SendMessage("DispLockImage", true);
        Assert.True(lockImage.gameObject.activeSelf);
        Assert.Same(lockImage.m_LockSprite, lockImage.m_LockImage.sprite);
        Assert.False(lockImage.m_AudioSource.isPlaying);

        UI.SendMessage("DispLockImage", false);
        // Unlocking keeps the icon visible, swaps in the unlock sprite and starts its audio, even
        // right after the icon was told to hide.
        UI.SendMessage("UnlockLockImage");
        Assert.True(lockImage.gameObject.activeSelf);
        Assert.Same(lockImage.m_UnLockSprite, lockImage.m_LockImage.sprite);
        Assert.True(lockImage.m_AudioSource.isPlaying);
    }
}
