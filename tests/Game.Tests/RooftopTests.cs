/*
 * Checks the rooftop floor's puzzles by continuing seeded saves on the roof, then walking, tapping
 * and waiting through its screens. FloorTest seeds PlayerPrefs and saved events, continues the
 * game until the floor's first screen has settled, and offers lookups for screen components, saved
 * events and active pooled effects. Each test then drives the handlers of Screen110, Screen120 and
 * Screen127, or the item buttons, and checks three things: the floor objects under "FloorRF", the
 * ApplicationController state and what was written to PlayerPrefs. The last two tests continue
 * with many events already set and check that entering the roof rebuilds each object in its solved
 * or unsolved state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Ev = Const.EventInfo;

/// <summary>
/// Continuing a seeded save on a floor and walking its screens, as the RF and 5F tests do.
/// </summary>
public abstract class FloorTest : GameTest
{
    protected static GameObject PanelWall => GameObject.FindWithTag("PanelWall");
    /// <summary>
    /// Finds any loaded instance of the screen type, so it assumes that screen's object is active
    /// in the scene.
    /// </summary>
    protected static T Screen<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    /// <summary>
    /// Reads the saved copy in PlayerPrefs, not ApplicationController.eventInfo, so it checks that
    /// the event was saved.
    /// </summary>
    protected static bool On(int eventNo) => PlayerPrefs.GetInt("EventInfo" + eventNo, 0) == Ev.ON;
    /// <summary>
    /// Counts only active clones in the "Effect" pool whose name matches, so despawned effects left
    /// in the pool are not counted.
    /// </summary>
    protected static int ActiveEffects(string name) => PathologicalGames.PoolManager.Pools["Effect"].transform
        .Cast<Transform>().Count(t => t.name == name + "(Clone)" && t.gameObject.activeSelf);
    protected static (string, int) Item1(int item) => (Const.PlayerPrefsKey.Item1, item);
    /// <summary>
    /// Pairs an item's "ItemInfo" key with GET_ITEM, marking it as owned; used together with Item1
    /// to seed an item into the first slot.
    /// </summary>
    protected static (string, int) Got(int item) => ("ItemInfo" + item, Const.ItemInfo.GET_ITEM);

    /// <summary>Continues a save on the floor with these events ON and these prefs, until its first screen has arrived.</summary>
    protected static void ContinueOn(int floor, int screenNo, int[] events, params (string key, int value)[] prefs)
    {
        // The extra prefs are written before SaveGame, so they are in place when the save is
        // continued.
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        SaveGame(floor, events);
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo == screenNo);
        Host.RunFrame();
        // After the entry screen appears, one frame and then the lock clearing mean the camera has
        // arrived and the buttons are live.
        RunUntil(() => !ApplicationController.onMoveLock);
    }

    /// <summary>Taps the spots that lead to the screen, and waits for the camera to arrive.</summary>
    protected static void GoTo(int screenNo) => Walk(screenNo);
}

public class RooftopTests : FloorTest
{
    static GameObject Floor(string path) => GameObject.FindWithTag("RoomController").transform.Find("FloorRF/" + path).gameObject;

    static void Continue(int[] events, params (string, int)[] prefs) => ContinueOn(Const.Floor.FLOOR_OKUJO, 120, events, prefs);

    [Fact]
    public void IntroGlidesTwoSecondsFrom150And120ArrivesWithoutASecondMove()
    {
        Boot();
        UI.SendMessage("StartNewGame");
        // The new game first shows screen 150. The timer starts once it appears and measures the
        // glide to 120.
        RunUntil(() => ApplicationController.nowScreenNo == 150);
        double start = Time.realtimeSinceStartup;
        RunUntil(() => ApplicationController.nowScreenNo == 120);

        Assert.InRange(Time.realtimeSinceStartup - start, 2.0, 2.2);
        Host.RunFrame();
        // The lock is clear one frame after arriving, so no second camera move followed the glide.
        Assert.False(ApplicationController.onMoveLock);
        var panel = PanelWall.GetComponent<PanelWall>();
        Assert.True(panel.m_LeftButtonObj.activeSelf && panel.m_RightButtonObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TailBreaksTheRightBarrelThenTheLeftOneSwingAtATime()
    {
        Continue(new int[0]);
        GoTo(110);
        var sippo = Floor("RF_dragon_sippo").GetComponent<Animator>();

        Screen<Screen110>().OnShippoButton();
        // The second tap comes during the first swing and is ignored; only one "bitanMigi" trigger
        // follows.
        Screen<Screen110>().OnShippoButton();
        // The barrel only breaks when the swing lands, so it is still whole right after the taps.
        Assert.True(Floor("RF_taruMigi").activeSelf);
        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { "bitanMigi" }, Host.Triggers(sippo));
        Assert.False(Floor("RF_taruMigi").activeSelf);
        Assert.True(Floor("RF_break_taruMigi").activeSelf);
        Assert.Equal(Const.TaruStatus.KOWARETA_MAKI_ARI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruMigiStatus));
        Assert.True(On(Ev.KOWARETA_TARU_MIGI_ON));
        // Breaking the barrel alone does not reveal the roof key.
        Assert.False(Floor("get_item_okujoKey").activeSelf);

        Screen<Screen110>().OnShippoButton();
        Host.RunSeconds(0.5f);
        Assert.True(Floor("RF_break_taruHidari").activeSelf);
        Assert.True(On(Ev.KOWARETA_TARU_HIDARI_ON));

        // Both broken: the tail still swings, nothing else changes.
        Screen<Screen110>().OnShippoButton();
        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { "bitanMigi", "bitanHidari", "bitanMigi" }, Host.Triggers(sippo));
        Assert.Equal(Const.TaruStatus.KOWARETA_MAKI_ARI, ApplicationController.taruMigiStatus);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BrokenBarrelGivesTheScrollOnce()
    {
        // The right barrel starts broken with the scroll still inside.
        Continue(new int[0], (Const.PlayerPrefsKey.TaruMigiStatus, Const.TaruStatus.KOWARETA_MAKI_ARI));
        GoTo(110);

        Screen<Screen110>().OnMigiButton();
        Assert.Equal(Const.Item.MAKI, ApplicationController.itemTBL[0]);
        Assert.True(On(Ev.GET_MAKI));
        Assert.Equal(Const.TaruStatus.KOWARETA_MAKI_NASHI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruMigiStatus));
        Assert.False(Floor("RF_break_taruMigi").activeSelf);

        // The barrel now holds no scroll, so this tap adds nothing: slot 1 keeps 99, the value an
        // emptied slot holds in these tests. It also opens no other screen.
        Screen<Screen110>().OnMigiButton();
        Host.RunFrame();
        Assert.Equal(new[] { Const.Item.MAKI, 99 }, ApplicationController.itemTBL.Take(2));
        Assert.Equal(110, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PuttingTheBarrelBackLetsTheTailRevealTheKeyOnce()
    {
        // Seed: the right barrel was broken and emptied, and the barrel item sits in slot 1 and is
        // owned.
        Continue(new[] { Ev.KOWARETA_TARU_MIGI_ON, Ev.GET_MAKI },
            (Const.PlayerPrefsKey.TaruMigiStatus, Const.TaruStatus.KOWARETA_MAKI_NASHI),
            Item1(Const.Item.TARU), Got(Const.Item.TARU));
        GoTo(110);

        // Not selected: the empty spot takes nothing.
        Screen<Screen110>().OnMigiButton();
        Assert.Equal(Const.Item.TARU, ApplicationController.itemTBL[0]);
        // Selecting slot 1 makes the next tap on the empty spot place the barrel: the slot
        // empties, the item is marked deleted, event 7 is saved and the barrel object reappears.
        Select(1);
        Screen<Screen110>().OnMigiButton();
        Assert.Equal(99, ApplicationController.itemTBL[0]);
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, PlayerPrefs.GetInt("ItemInfo" + Const.Item.TARU));
        Assert.True(On(7));
        Assert.True(Floor("RF_taruMigi").activeSelf);

        // A swing that breaks the replaced right barrel reveals the key on the right and saves
        // MIGI as its place.
        Screen<Screen110>().OnShippoButton();
        Host.RunSeconds(0.5f);
        Assert.True(On(Ev.TARU_NO_KAGI_OPEN));
        Assert.Equal(Const.TaruKagiBasho.MIGI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruKagiBasho));
        Assert.True(Floor("get_item_okujoKey").activeSelf);
        Assert.Equal(new Vector3(3.607f, 0.157f, -2.023f), Floor("get_item_okujoKey").transform.localPosition);

        // The left barrel breaking later keeps the key where it is; the right one leads to it.
        Screen<Screen110>().OnShippoButton();
        Host.RunSeconds(0.5f);
        Assert.True(On(Ev.KOWARETA_TARU_HIDARI_ON));
        Assert.Equal(Const.TaruKagiBasho.MIGI, ApplicationController.taruKagiBasho);
        Screen<Screen110>().OnHidariButton();
        Assert.Equal(110, ApplicationController.nowScreenNo);
        // Only the right side leads to the key's close-up, 111, because the key stays at MIGI.
        Screen<Screen110>().OnMigiButton();
        Assert.Equal(111, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RepairMagicMendsEachBarrelAndSavesOnlyItsOwnEvent()
    {
        var broken = Const.TaruStatus.KOWARETA_MAKI_NASHI;
        // Both barrels start broken and empty, with KOWARETA_TARU_USED already saved.
        Continue(new[] { Ev.KOWARETA_TARU_USED },
            (Const.PlayerPrefsKey.TaruMigiStatus, broken), (Const.PlayerPrefsKey.TaruHidariStatus, broken));
        GoTo(110);

        // Without a selected magic, tapping the broken left barrel changes nothing.
        Screen<Screen110>().OnHidariButton();
        Assert.Equal(broken, ApplicationController.taruHidariStatus);

        // Selecting the repair magic makes the next taps mend instead of doing nothing. It stays
        // selected, so the right barrel mends on the later tap too.
        ApplicationController.selectMagic[Const.Magic.SHURI] = true;
        Screen<Screen110>().OnHidariButton();
        Assert.True(Floor("RF_taruHidari").activeSelf);
        Assert.True(Floor("RF_taru_hint").activeSelf);
        Assert.Equal(Const.TaruStatus.KOWARETENAI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruHidariStatus));
        Assert.True(On(Ev.TARU_HIDARI_SHURI_ON));
        Assert.False(On(Ev.TARU_MIGI_SHURI_ON));
        // Exactly one repair effect is active, so mending the left barrel spawned one effect.
        Assert.Equal(1, ActiveEffects("EFF_Repair"));

        Screen<Screen110>().OnMigiButton();
        Assert.True(Floor("RF_taruMigi").activeSelf);
        Assert.True(On(Ev.TARU_MIGI_SHURI_ON));

        // An intact left barrel opens its close-up.
        Screen<Screen110>().OnHidariButton();
        Assert.Equal(113, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1920, "UnlockShikake2")]
    [InlineData(2340, "UnlockShikake2iPhoneX")]
    public void SpellLockPlaysThePedestalTimelineThenTheWandGlows(int height, string director)
    {
        // The screen height picks which timeline plays, per the InlineData pairs: 1920 uses
        // "UnlockShikake2" and 2340 uses "UnlockShikake2iPhoneX".
        Host.SetScreen(1080, height);
        Continue(new int[0]);
        // Parts 1-3 at 135°, 270° (-90°), 45°; part 4 one 45° turn short of 180°.
        int[] turns = { 3, 6, 1, 3 };
        for (int part = 0; part < 4; part++)
        {
            for (int i = 0; i < turns[part]; i++)
            {
                Screen<Screen120>().OnShikakeButton(part);
            }
        }
        // One turn short, the spell lock stays shut and no screen change happens.
        Host.RunFrame();
        Assert.Equal(120, ApplicationController.nowScreenNo);
        Assert.False(On(Const.EVENT_INFO.zyumonOpen));
        // This final turn completes the lock: the event is saved, a timeline lock is taken and the
        // game moves to 123.
        Screen<Screen120>().OnShikakeButton(3);
        Arrive(123);

        Assert.True(On(Const.EVENT_INFO.zyumonOpen));
        Assert.True(ApplicationController.onTimeLineLock);
        var timeline = Floor(director).GetComponent<UnityEngine.Playables.PlayableDirector>();
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, timeline.state);
        // The game is still on 123 after 2.9 seconds. Within the next half second it moves on to
        // 121, then releases the lock and lights the wand aura.
        Host.RunSeconds(2.9f);
        Assert.Equal(123, ApplicationController.nowScreenNo);

        RunUntil(() => ApplicationController.nowScreenNo == 121, 0.5f);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.Equal(1, ActiveEffects("EFF_PowerAura"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoofKeyUnlocksThenOpensTheDoorAndTheUiStaysLockedUntil100()
    {
        Continue(new int[0], Item1(Const.Item.KEY_OKUJO), Got(Const.Item.KEY_OKUJO));
        GoTo(100);
        Select(1);
        // Using the roof key empties its slot at once. The door sequence then runs under the
        // timeline lock through 104 and back to 100, where the lock is released and DOOR_UNLOCK is
        // saved.
        Tap<UseItemButton>(k => k.m_ItemNo == Const.Item.KEY_OKUJO);
        Assert.Equal(99, ApplicationController.itemTBL[0]);
        Host.RunFrame();
        Assert.True(ApplicationController.onTimeLineLock);
        RunUntil(() => ApplicationController.nowScreenNo != 103);
        Assert.Equal(104, ApplicationController.nowScreenNo);
        Assert.True(ApplicationController.onTimeLineLock);
        RunUntil(() => ApplicationController.nowScreenNo != 104);
        Assert.Equal(100, ApplicationController.nowScreenNo);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.True(On(Ev.DOOR_UNLOCK));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChestLidSwingsOpenBefore137()
    {
        Continue(new int[0]);
        GoTo(136);
        // The lid animation runs first: after one second the game is still on 136, and within half
        // a second more it reaches 137 with the lid at 110°.
        Host.RunSeconds(1f);
        Assert.Equal(136, ApplicationController.nowScreenNo);

        RunUntil(() => ApplicationController.nowScreenNo == 137, 0.5f);
        Assert.Equal(110f, Floor("RF_chest_futa").transform.localEulerAngles.z, 1);
        // OPEN_BOX_BLUE is only checked after another second.
        Host.RunSeconds(1f);
        Assert.True(On(Ev.OPEN_BOX_BLUE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BluePotionRevealsTheLastKeyOnce()
    {
        Continue(new[] { Ev.OPEN_BOX_BLUE }, Item1(Const.Item.POTION_BLUE), Got(Const.Item.POTION_BLUE));
        GoTo(127);
        var key = Floor("get_item_lastkey").transform;

        // No slot is selected, so this tap uses nothing.
        Screen<Screen127>().OnUseItemButton();
        Assert.False(On(Ev.USED_POTION_BLUE));

        Select(1);
        Screen<Screen127>().OnUseItemButton();
        Assert.Equal(99, ApplicationController.itemTBL[0]);
        Assert.True(On(Ev.USED_POTION_BLUE));
        // While the reveal plays, the menu and back buttons are hidden. They return once the game
        // reaches 128, within 2.2 seconds, with the last key moved up.
        Assert.False(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Assert.False(PanelWall.GetComponent<PanelWall>().m_BackButtonObj.activeSelf);

        RunUntil(() => ApplicationController.nowScreenNo == 128, 2.2f);
        Assert.Equal(new Vector3(-0.0027f, 0.4716f, -4.0634f), key.localPosition);
        Assert.True(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BluePotionIsRefusedWhileTheBoxIsShut()
    {
        Continue(new int[0], Item1(Const.Item.POTION_BLUE), Got(Const.Item.POTION_BLUE));
        GoTo(127);
        Select(1);

        // The box has not been opened (OPEN_BOX_BLUE is OFF), so even a selected potion is kept.
        // No event is saved and the screen stays 127 after 2.5 seconds.
        Screen<Screen127>().OnUseItemButton();
        Host.RunSeconds(2.5f);
        Assert.Equal(Const.Item.POTION_BLUE, ApplicationController.itemTBL[0]);
        Assert.False(On(Ev.USED_POTION_BLUE));
        Assert.Equal(127, ApplicationController.nowScreenNo);
    }

    [Fact]
    public void RoofIsRebuiltFromTheSavedEventsOnEntry()
    {
        // These events and prefs describe a solved roof: right barrel broken with its scroll, left
        // barrel mended, key revealed on the left, door unlocked, box opened and potion used.
        Continue(new[]
            {
                Const.EVENT_INFO.zyumonOpen, Ev.TARU_NO_KAGI_OPEN, Ev.TARU_HIDARI_SHURI_ON, Ev.DOOR_UNLOCK,
                Ev.OPEN_BOX_BLUE, Ev.USED_POTION_BLUE,
            },
            (Const.PlayerPrefsKey.TaruMigiStatus, Const.TaruStatus.KOWARETA_MAKI_ARI),
            (Const.PlayerPrefsKey.TaruKagiBasho, Const.TaruKagiBasho.HIDARI));

        Assert.Equal(0.0747f, Floor("RF_wand_daiza_lock_L").transform.localPosition.x);
        Assert.Equal(-0.0758f, Floor("RF_wand_daiza_lock_R").transform.localPosition.x);
        Assert.False(Floor("RF_taruMigi").activeSelf);
        Assert.True(Floor("RF_break_taruMigi").activeSelf);
        Assert.True(Floor("RF_taruHidari").activeSelf);
        Assert.False(Floor("RF_break_taruHidari").activeSelf);
        Assert.True(Floor("RF_taru_hint").activeSelf);
        Assert.True(Floor("get_item_okujoKey").activeSelf);
        // The key sits at the HIDARI position, not the MIGI one checked in the barrel test.
        Assert.Equal(new Vector3(4.07f, 0.157f, 0.669f), Floor("get_item_okujoKey").transform.localPosition);
        Assert.False(Floor("anim_okujoKey").activeSelf);
        Assert.Equal(273f, Floor("RF_door").transform.localEulerAngles.y, 1);
        Assert.Equal(110f, Floor("RF_chest_futa").transform.localEulerAngles.z, 1);
        Assert.Equal(new Vector3(-0.0027f, 0.4716f, -4.0634f), Floor("get_item_lastkey").transform.localPosition);
        Assert.Equal(1, ActiveEffects("EFF_PowerAura"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UnsolvedRoofIsRebuiltClosed()
    {
        // With the key already taken, the left barrel broken and empty, and no spell-lock event,
        // the roof is rebuilt with the key hidden, the pedestal lock shut, the door closed and no
        // aura.
        Continue(new[] { Ev.TARU_NO_KAGI_OPEN, Ev.TARU_NO_KAGI_GET, Ev.TARU_HIDARI_SHURI_ON },
            (Const.PlayerPrefsKey.TaruHidariStatus, Const.TaruStatus.KOWARETA_MAKI_NASHI));

        Assert.Equal(0.05f, Floor("RF_wand_daiza_lock_L").transform.localPosition.x);
        // TARU_HIDARI_SHURI_ON is set here, yet neither left barrel object nor the hint is shown.
        Assert.False(Floor("RF_taruHidari").activeSelf);
        Assert.False(Floor("RF_break_taruHidari").activeSelf);
        Assert.False(Floor("RF_taru_hint").activeSelf);
        Assert.False(Floor("get_item_okujoKey").activeSelf);
        Assert.Equal(Quaternion.identity, Floor("RF_door").transform.localRotation);
        Assert.Equal(0.2f, Floor("get_item_lastkey").transform.localPosition.y);
        Assert.Equal(0, ActiveEffects("EFF_PowerAura"));
    }
}
