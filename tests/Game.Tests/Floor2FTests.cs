/*
 * LowerFloorTest gives the 2F, 1F and clear tests a common way to continue a save and read the
 * scene. Continue seeds the dagger count and the save, then waits for the floor's entry screen.
 * Its lookup helpers search the scene again on every call, so they reflect the current state.
 * Floor2FTests then covers each 2F puzzle in the same way as the 1F tests: a press without the
 * needed item or spell does nothing, the right selection saves the event, and a continue rebuilds
 * the room from the saved events.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the 2F, 1F and clear tests.</summary>
public abstract class LowerFloorTest : GameTest
{
    // Continues a save on the floor with the events ON and the items in the first slots.
    protected static void Continue(int floor, int[] events, params int[] items)
    {
        // Three per dagger item passed, written even when there is none, so an earlier count in
        // PlayerPrefs does not carry over. Example: items { TANKEN_STATUS } gives 3; no items
        // gives 0.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, items.Count(i => i == Const.Item.TANKEN_STATUS) * 3);
        SaveGame(floor, events, items);
        ContinueGame();
        // The wait is for screen 500 on FLOOR_2F and for screen 600 for any other floor value.
        int entry = floor == Const.Floor.FLOOR_2F ? 500 : 600;
        RunUntil(() => ApplicationController.nowScreenNo == entry);
        // One more second after arriving, before the test begins pressing buttons.
        Host.RunSeconds(1f);
    }

    // The player's taps that lead to the screen, each with the camera's move.
    protected static void Go(int screenNo) => Walk(screenNo);

    /// <summary>
    /// Finds an active component of type T in the scene on each call. If none is found the cast
    /// yields null, and the following member access throws.
    /// </summary>
    protected static T On<T>() where T : Component => (T)Object.FindObjectOfType(typeof(T));

    /// <summary>
    /// Transform.Find also reaches inactive children, so hidden room objects can be looked up and
    /// checked with activeSelf.
    /// </summary>
    protected static GameObject Room(string path) => GameObject.FindWithTag("RoomController").transform.Find(path).gameObject;

    protected static GameObject Dark => GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkImage").gameObject;

    /// <summary>
    /// Reads PlayerPrefs rather than memory. The default of -1 tells a key that was never written
    /// apart from one saved as OFF.
    /// </summary>
    protected static int Saved(int eventNo) => PlayerPrefs.GetInt("EventInfo" + eventNo, -1);

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this counts live tagged objects.
    /// </summary>
    protected static int Live(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// Counts active children of the "Effect" pool that carry the effect's clone name. The
    /// activeSelf filter leaves out inactive copies that remain in the pool.
    /// </summary>
    protected static int LiveEffects(string name) =>
        PathologicalGames.PoolManager.Pools["Effect"].transform.Cast<Transform>().Count(t => t.name == name + "(Clone)" && t.gameObject.activeSelf);

    /// <summary>
    /// The name of the clip set on the AudioMixerController's source, or null when it has none;
    /// MostPrintsIn clears the clip so that a null here means no sound was set afterwards.
    /// </summary>
    protected static string Sound => GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>().clip?.name;
}

public class Floor2FTests : LowerFloorTest
{
    static readonly int F2 = Const.Floor.FLOOR_2F;

    [Theory]
    [InlineData(4, 501, 62)]
    [InlineData(5, 601, 76)]
    public void TorchLightsOnceWithTheFireSpell(int floor, int screen, int eventNo)
    {
        Continue(floor, new int[0]);
        Go(screen);
        Assert.True(Dark.activeSelf);
        // The torch screen is found under the panel wall canvas by its clone name, and SendMessage
        // calls OnTaimatsuButton on whichever script handles it.
        GameObject torch = UI.GetComponent<UIController>().m_PanelWallCanvasObj.transform.Find("Screen" + screen + "(Clone)").gameObject;
        torch.SendMessage("OnTaimatsuButton");
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[eventNo]);

        ApplicationController.selectMagic[Const.Magic.FIRE] = true;
        torch.SendMessage("OnTaimatsuButton");
        // The repeated press must not add a second fire, which the count of one checks.
        torch.SendMessage("OnTaimatsuButton");
        Host.RunFrame();

        Assert.Equal(Const.EventInfo.ON, Saved(eventNo));
        Assert.False(Dark.activeSelf);
        Assert.Equal(1, Live("EFFFire"));
        Assert.Equal("m_FireMagicClip", Sound);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BarnIsMarkedVisitedOnlyOnceLitAndThePosterIsRepairedOnce()
    {
        Continue(F2, new[] { 64 });
        Go(540);
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[66]);
        Go(501);
        ApplicationController.selectMagic[Const.Magic.FIRE] = true;
        On<Screen501>().OnTaimatsuButton();
        Go(540);
        Assert.Equal(Const.EventInfo.ON, Saved(66));

        Go(546);
        Host.RunSeconds(0.3f);
        // After 0.3 s the wand slot image must be scaled above 1.1 on x.
        var wand = GameObject.FindWithTag("ItemController").transform.Find("ItemCamera/GrpItemSlot/item_wandImage");
        Assert.True(wand.localScale.x > 1.1f);

        On<Screen546>().OnRepairButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[69]);
        ApplicationController.selectMagic[Const.Magic.SHURI] = true;
        On<Screen546>().OnRepairButton();
        On<Screen546>().OnRepairButton();
        Host.RunFrame();

        Assert.Equal(Const.EventInfo.ON, Saved(69));
        Assert.Equal(Const.EventInfo.ON, Saved(70));
        Assert.True(Room("Floor2F/F2_poster").activeSelf);
        Assert.False(Room("Floor2F/F2_poster_yabureta").activeSelf);
        Assert.Equal(1, LiveEffects("EFF_Repair"));
        Host.RunSeconds(2.5f);
        Assert.Equal(0, LiveEffects("EFF_Repair"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RepairedQuillShowsTheScrollHintAfterItsTimeline()
    {
        Continue(F2, new[] { 62 });
        Go(521);
        On<Screen521>().OnRepairButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[91]);

        ApplicationController.selectMagic[Const.Magic.SHURI] = true;
        On<Screen521>().OnRepairButton();
        Assert.Equal(Const.EventInfo.ON, Saved(91));
        Assert.True(Room("Floor2F/F2_hanepen").activeSelf);
        Assert.False(Room("Floor2F/F2_hanepen_kowareta").activeSelf);
        Assert.True(ApplicationController.onTimeLineLock);
        Assert.False(UI.GetComponent<UIController>().m_GameButtonGroupObj.activeSelf);

        Host.RunSeconds(4.5f);
        Assert.False(Room("Floor2F/F2_scroll_hint").activeSelf);
        RunUntil(() => Room("Floor2F/F2_scroll_hint").activeSelf, 1f);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.True(UI.GetComponent<UIController>().m_GameButtonGroupObj.activeSelf);

        On<Screen521>().OnRepairButton();
        Assert.Equal(522, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WindowOpensThenGivesTheDragonScaleOnce()
    {
        Continue(F2, new[] { 62 });
        Transform creature = Room("Floor2F/F2_dragon_uroko").transform;
        Host.RunSeconds(1f);
        // One second after entry, the creature at the window has dropped below y = -0.2.
        Assert.True(creature.localPosition.y < -0.2f);

        Go(561);
        On<Screen561>().OnDemadoButton();
        Host.RunSeconds(1f);
        Assert.Equal(562, ApplicationController.nowScreenNo);

        Go(563);
        Assert.Equal(Const.EventInfo.ON, Saved(71));
        RunUntil(() => ApplicationController.nowScreenNo == 561, 3f);
        // eulerAngles reports 235°, so subtracting 360 gives the -125° being checked.
        Assert.Equal(-125f, Room("Floor2F/F2_demado_madoL").transform.localEulerAngles.y - 360f, 1);
        Host.RunSeconds(1f);

        On<Screen561>().OnDemadoButton();
        On<Screen561>().OnDemadoButton();
        Assert.Equal(Const.EventInfo.ON, Saved(72));
        Assert.Equal(1, ApplicationController.itemTBL.Count(i => i == Const.Item.DRAGON_UROKO));
        Assert.False(Room("Floor2F/get_item_dragonUroko").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MouseTakesTheDonutFromThePlateAndGivesTheEyePart()
    {
        Continue(F2, new[] { 62 }, Const.Item.DONUTS);
        Go(570);
        On<Screen570>().OnSaraButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[80]);

        Select(1);
        On<Screen570>().OnSaraButton();
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.DONUTS]);
        Assert.Equal(Const.EventInfo.ON, Saved(80));
        GameObject donut = Room("Floor2F/set_item_donut");
        Assert.True(donut.activeSelf);

        for (int i = 0; i < 3; i++)
        {
            On<Screen570>().OnDoorButton();
        }
        Assert.True(On<Screen570>().m_KnockImage3Obj.activeSelf);
        RunUntil(() => ApplicationController.nowScreenNo == 572, 1f);
        // The donut's parent changes to the "Body" transform while the timeline plays.
        RunUntil(() => donut.transform.parent.name == "Body", 2f);
        Assert.True(ApplicationController.onTimeLineLock);

        RunUntil(() => ApplicationController.nowScreenNo == 573, 5f);
        Assert.Equal("Floor2F", donut.transform.parent.name);
        Host.RunSeconds(1f);
        Assert.False(donut.activeSelf);
        RunUntil(() => ApplicationController.nowScreenNo == 570, 5f);
        Assert.Equal(Const.EventInfo.ON, Saved(81));
        Assert.False(ApplicationController.onTimeLineLock);
        Host.RunSeconds(1f);

        On<Screen570>().OnDoorButton();
        On<Screen570>().OnDoorButton();
        Assert.Equal(Const.EventInfo.ON, Saved(82));
        Assert.Equal(1, ApplicationController.itemTBL.Count(i => i == Const.Item.MEDAMA_PARTS));
        Assert.False(Room("Floor2F/get_item_medama5").activeSelf);

        // The door is turned to 120° by hand; after going to screen 560 and waiting a second, it
        // reads back as 0°.
        Room("Floor2F/F2_nezumiDoor").transform.localRotation = Quaternion.Euler(0, 120, 0);
        Go(560);
        Host.RunSeconds(1f);
        Assert.Equal(0f, Room("Floor2F/F2_nezumiDoor").transform.localEulerAngles.y, 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void KnockingWithoutTheDonutOnlyShowsTheMouseLookingAtThePlate()
    {
        Continue(F2, new[] { 62 });
        Go(570);
        On<Screen570>().OnDoorButton();
        On<Screen570>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.Equal(570, ApplicationController.nowScreenNo);

        On<Screen570>().OnDoorButton();
        RunUntil(() => ApplicationController.nowScreenNo == 571, 1f);
        RunUntil(() => ApplicationController.nowScreenNo == 570, 8f);

        Assert.Equal(new[] { "SaraWoMiru" }, Host.Triggers(Room("Floor2F/F2_nezumi").GetComponent<Animator>()));
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[81]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BigDoorOpensOnceUnlockedAndLeadsDownTo1F()
    {
        // An event constant is passed directly as an event number, so that event is saved as ON.
        Continue(F2, new[] { 62, Const.EventInfo.TARU_HIDARI_SHURI_ON });
        Go(510);
        Assert.False(On<Screen510>().m_ScreenButton518Obj.activeSelf);
        On<Screen510>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.Equal(511, ApplicationController.nowScreenNo);

        Go(512);
        Assert.False(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Assert.Equal(Const.EventInfo.ON, Saved(75));
        RunUntil(() => ApplicationController.nowScreenNo == 510, 3f);
        // 290° read back, minus 360, gives the -70° being checked.
        Assert.Equal(-70f, Room("Floor2F/F2_tobira").transform.localEulerAngles.y - 360f, 1);
        Assert.True(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Host.RunSeconds(1f);
        Assert.True(On<Screen510>().m_ScreenButton518Obj.activeSelf);

        On<Screen510>().OnDoorButton();
        RunUntil(() => ApplicationController.nowScreenNo == 600, 4f);
        Assert.Equal(Const.Floor.FLOOR_1F, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
        Assert.True(Room("Floor1F").activeSelf);
        Assert.False(Room("Floor2F").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CatPawPrintsLoopHeardOnlyOn545AndAllShowWhileTimeStands()
    {
        Continue(F2, new[] { 62 });
        Go(545);
        Assert.Equal(4, MostPrintsIn(9f));
        Assert.StartsWith("m_Neko", Sound);

        // With the time scale at 0, the six prints stay in place through the 2 s that Host runs.
        Time.timeScale = 0f;
        Room("Floor2F").SendMessage("DispAllNekoAshiato");
        Host.RunSeconds(2f);
        Assert.Equal(6, Live("Ashiato"));
        Time.timeScale = 1f;
        Host.RunFrame();
        Assert.Equal(0, Live("Ashiato"));

        Go(540);
        Assert.Equal(4, MostPrintsIn(9f));
        // MostPrintsIn cleared the clip first, so null means nothing was played on 540.
        Assert.Null(Sound);
        Assert.Empty(Host.Errors);
    }

    // The most paw prints shown at once over the seconds, the sound probe cleared first.
    static int MostPrintsIn(float seconds)
    {
        // Cleared first, so that Sound afterwards shows only what played during these frames.
        GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>().clip = null;
        int most = 0;
        for (float t = 0f; t < seconds; t += Host.FrameLength)
        {
            Host.RunFrame();
            most = System.Math.Max(most, Live("Ashiato"));
        }
        return most;
    }

    [Fact]
    public void EntryRebuildsTheRoomFromTheSavedEvents()
    {
        Continue(F2, new[] { 62, 69, 71, 75, 80, 81, 91 });

        Assert.Equal(1, Live("EFFFire"));
        Assert.True(Room("Floor2F/F2_poster").activeSelf);
        Assert.False(Room("Floor2F/F2_poster_yabureta").activeSelf);
        Assert.Equal(235f, Room("Floor2F/F2_demado_madoL").transform.localEulerAngles.y, 1);
        Assert.Equal(290f, Room("Floor2F/F2_tobira").transform.localEulerAngles.y, 1);
        Assert.False(Room("Floor2F/set_item_donut").activeSelf);
        Assert.Equal(120f, Room("Floor2F/F2_nezumiDoor").transform.localEulerAngles.y, 1);
        // Compared to three decimal places, since the scale of 0.8 is a float.
        Assert.Equal(0.8f, Room("Floor2F/get_item_medama5").transform.localScale.x, 3);
        Assert.True(Room("Floor2F/F2_hanepen").activeSelf);
        Assert.False(Room("Floor2F/F2_hanepen_kowareta").activeSelf);
        Assert.True(Room("Floor2F/F2_scroll_hint").activeSelf);
        Assert.False(Dark.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
