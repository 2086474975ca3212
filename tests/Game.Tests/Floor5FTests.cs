/*
 * Tests the fifth floor's puzzles by loading a saved game, tapping screen handlers directly and
 * running frames until the shown screen, the time line lock, timeline directors and saved events
 * reach the asserted states. Each test starts with Continue, which hands the fifth floor, the
 * value 200, the events to turn ON and any pref pairs to ContinueOn. Most tests then move with
 * GoTo, act on one screen and wait with RunUntil or Host.RunSeconds. They read shared static
 * state: ApplicationController.nowScreenNo, onTimeLineLock, onMoveLock, selectMagic and itemTBL,
 * and RoomController.m_OnF5OpenNezumiTobira. Each test ends by asserting that Host.Errors is
 * empty.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using Ev = Const.EventInfo;

public class Floor5FTests : FloorTest
{
    /// <summary>
    /// Transform.Find returns null for an unknown path, so a renamed object makes Floor throw
    /// NullReferenceException before any assert runs.
    /// </summary>
    static Transform Floor5F => GameObject.FindWithTag("RoomController").transform.Find("Floor5F");
    static GameObject Floor(string path) => Floor5F.Find(path).gameObject;
    static PlayableDirector Director(string name) => Floor(name).GetComponent<PlayableDirector>();
    /// <summary>
    /// The darkness overlay under ItemController, active until the torch is lit.
    /// </summary>
    static GameObject Dark => GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkImage").gameObject;

    /// <summary>
    /// Fixes the floor and the value 200 so each test passes only events and pref pairs.
    /// </summary>
    static void Continue(int[] events, params (string, int)[] prefs) => ContinueOn(Const.Floor.FLOOR_5F, 200, events, prefs);

    /// <summary>
    /// Every tap lands in the same frame with no frames run between them; zero does nothing.
    /// </summary>
    static void Knock(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Screen<Screen255>().OnDoorButton();
        }
    }

    [Fact]
    public void ThirdKnockOnTheMouseDoorMovesOn()
    {
        Continue(new int[0]);
        GoTo(255);
        var door = Screen<Screen255>();

        // Two knocks show only the first two knock images.
        Knock(2);
        Assert.True(door.m_KnockImage1Obj.activeSelf && door.m_KnockImage2Obj.activeSelf);
        Assert.False(door.m_KnockImage3Obj.activeSelf);
        // A full second with two knocks shows that the screen stays on 255 until the third.
        Host.RunSeconds(1f);
        Assert.Equal(255, ApplicationController.nowScreenNo);

        Knock(1);
        Assert.True(door.m_KnockImage3Obj.activeSelf);
        Assert.False(door.m_ScreenButton259Obj.activeSelf);
        // RunUntil steps 1/30 s per frame, so 0.6 s gives about 18 frames to reach 256.
        RunUntil(() => ApplicationController.nowScreenNo == 256, 0.6f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MouseLooksAtTheEmptyPlateThenTheDoorShuts()
    {
        Continue(new int[0]);
        GoTo(255);
        Knock(3);
        Arrive(256);
        // No cheese is on the plate, so the mouse only looks at the empty plate while the time
        // line lock is held.
        Assert.True(ApplicationController.onTimeLineLock);
        Host.RunSeconds(1.3f);
        // The precision 1 compares after rounding to one decimal place, so 120.04 passes and 120.1
        // fails.
        Assert.Equal(120f, Floor("F5_nezumiDoor").transform.localEulerAngles.y, 1);
        Assert.Equal(new[] { "SaraWoMiru" }, Host.Triggers(Floor("F5_nezumi").GetComponent<Animator>()));

        // After 4 more seconds the screen is still 256; only the 0.6 s wait after it returns to
        // 255.
        Host.RunSeconds(4f);
        Assert.Equal(256, ApplicationController.nowScreenNo);
        RunUntil(() => ApplicationController.nowScreenNo == 255, 0.6f);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.Equal(Quaternion.identity, Floor("F5_nezumiDoor").transform.localRotation);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CheeseGoesOnThePlateOnlyWhenSelected()
    {
        // The cheese sits in item slot 1 but is not selected yet.
        Continue(new int[0], Item1(Const.Item.CHEESE), Got(Const.Item.CHEESE));
        GoTo(255);
        Assert.False(Floor("set_item_cheese").activeSelf);

        // An unselected tap on the plate leaves the cheese in itemTBL[0], the array index for slot
        // 1.
        Screen<Screen255>().OnSaraButton();
        Assert.Equal(Const.Item.CHEESE, ApplicationController.itemTBL[0]);

        // Select taps slot 1's button through ItemController, failing if the slots are hidden.
        Select(1);
        Screen<Screen255>().OnSaraButton();
        // Once placed, the slot holds 99 and the plate model shows.
        Assert.Equal(99, ApplicationController.itemTBL[0]);
        Assert.True(Floor("set_item_cheese").activeSelf);
        Assert.True(On(Ev.PUT_CHEESE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MouseTakesTheCheeseAndOffersTheBook()
    {
        // With PUT_CHEESE ON the cheese is already on the plate when the floor loads, so the same
        // three knocks lead to 257 and not 256.
        Continue(new[] { Ev.PUT_CHEESE });
        Transform cheese = Floor("set_item_cheese").transform;
        Assert.True(cheese.gameObject.activeSelf);
        GoTo(255);
        Knock(3);
        RunUntil(() => ApplicationController.nowScreenNo == 257 && Director("NezumiCheeseAri").state == PlayState.Playing);

        Assert.True(ApplicationController.onTimeLineLock);
        // While NezumiCheeseAri plays, the cheese is parented to the mouse's body bone; it returns
        // under Floor5F when the director stops.
        Assert.Same(Floor("F5_nezumi/Armature/Root/Body").transform, cheese.parent);
        RunUntil(() => Director("NezumiCheeseAri").state != PlayState.Playing);
        Assert.Same(Floor5F, cheese.parent);
        Host.RunSeconds(0.9f);
        Assert.Equal(257, ApplicationController.nowScreenNo);

        // NezumiHonDozo starts within 2 s on screen 258. NEZUMI_ADVICE is set by then, while
        // NEZUMI_HON_DOZO is set only when the scene returns to 255.
        RunUntil(() => Director("NezumiHonDozo").state == PlayState.Playing, 2f);
        Assert.Equal(258, ApplicationController.nowScreenNo);
        Assert.False(cheese.gameObject.activeSelf);
        Assert.True(On(Ev.NEZUMI_ADVICE));
        Assert.False(On(Ev.NEZUMI_HON_DOZO));

        RunUntil(() => ApplicationController.nowScreenNo == 255, 4.5f);
        Assert.True(On(Ev.NEZUMI_HON_DOZO));
        Assert.True(RoomController.m_OnF5OpenNezumiTobira);
        Assert.False(ApplicationController.onTimeLineLock);
        // The 259 button is checked one frame later than the flags.
        Host.RunFrame();
        Assert.True(Screen<Screen255>().m_ScreenButton259Obj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOfferedBookOpensTheDoorAndTheFireBook()
    {
        // With the book offered, one door tap from 255 leads to 260 without knocking.
        Continue(new[] { Ev.PUT_CHEESE, Ev.NEZUMI_HON_DOZO, Ev.NEZUMI_ADVICE, Ev.TAIMATSU_FIRE_ON });
        GoTo(255);
        Screen<Screen255>().OnDoorButton();
        Arrive(260);
        Assert.True(RoomController.m_OnF5OpenNezumiTobira);

        Screen<Screen260>().OnBookButton();
        // The zoom board is looked for one frame after the tap.
        Host.RunFrame();
        Assert.NotNull(Screen<ZoomBookOfFireBoard>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FireMagicLightsTheTorchOnceAndTheMouseSleeps()
    {
        // Without TAIMATSU_FIRE_ON the room on 201 is dark and the mouse door is still open.
        Continue(new[] { Ev.PUT_CHEESE, Ev.NEZUMI_HON_DOZO, Ev.NEZUMI_ADVICE });
        GoTo(201);
        Assert.True(Dark.activeSelf);
        Assert.True(RoomController.m_OnF5OpenNezumiTobira);

        // Without fire magic the torch tap sets no event.
        Screen<Screen201>().OnTaimatsuButton();
        Assert.False(On(Ev.TAIMATSU_FIRE_ON));

        // Fire magic is selected by writing the static table directly.
        ApplicationController.selectMagic[Const.Magic.FIRE] = true;
        Screen<Screen201>().OnTaimatsuButton();
        // The second tap checks that relighting adds no effect: exactly one EFF_Fire remains.
        Screen<Screen201>().OnTaimatsuButton();
        Assert.True(On(Ev.TAIMATSU_FIRE_ON));
        Assert.False(Dark.activeSelf);
        Assert.Equal(1, ActiveEffects("EFF_Fire"));
        // Lighting the torch clears the open-door flag, puts the mouse to sleep and shows the
        // cheese crumbs; after 1.3 s the mouse door is back at rest.
        Assert.False(RoomController.m_OnF5OpenNezumiTobira);
        Assert.Equal("Nezumi_sleep", Floor("F5_nezumi/Nezumi").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
        Assert.Equal(PlayState.Playing, Director("NezumiNeru").state);
        Assert.True(Floor("F5_cheese_kakera").activeSelf);
        Host.RunSeconds(1.3f);
        Assert.Equal(Quaternion.identity, Floor("F5_nezumiDoor").transform.localRotation);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FireBurnsTheThornsThenTheDoorOpensTo215()
    {
        Continue(new int[0]);
        PanelWall.GetComponent<PanelWall>().OnRightButton();
        Host.RunFrame();
        // The fire magic is selected before the right-button move ends.
        ApplicationController.selectMagic[Const.Magic.FIRE] = true;
        // While the camera moves the door is not taken.
        Screen<Screen210>().OnDoorButton();
        Assert.False(On(Ev.IBARA_VANISH));
        // After the move ends the thorns' button 216 is still hidden, and the next tap without
        // fire sets nothing.
        RunUntil(() => !ApplicationController.onMoveLock);
        Assert.False(Screen<Screen210>().m_ScreenButton216Obj.activeSelf);
        ApplicationController.selectMagic[Const.Magic.FIRE] = false;
        Screen<Screen210>().OnDoorButton();
        Assert.False(On(Ev.IBARA_VANISH));

        ApplicationController.selectMagic[Const.Magic.FIRE] = true;
        Screen<Screen210>().OnDoorButton();
        // With fire, IBARA_VANISH is set and the screen changes to 211 on the same tap.
        Assert.True(On(Ev.IBARA_VANISH));
        Assert.Equal(211, ApplicationController.nowScreenNo);
        // While the burn plays, the menu buttons are hidden and one hit effect runs.
        RunUntil(() => ApplicationController.onTimeLineLock);
        Assert.False(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Assert.Equal(1, ActiveEffects("EFF_Hit_Fire_B_Air"));
        var thorns = Floor("F5_ibara").GetComponent<Renderer>().material;
        Host.RunSeconds(1f);
        // One second in, the thorns' _Progress is about half way.
        Assert.InRange(thorns.GetFloat("_Progress"), 0.4f, 0.6f);

        // Within 5 s the scene returns to 210 with the door at 290°, the lock released and the
        // menu shown; button 216 appears a frame later.
        RunUntil(() => ApplicationController.nowScreenNo == 210, 5f);
        Assert.Equal(290f, Floor("F5_tobira").transform.localEulerAngles.y, 1);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.True(UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeSelf);
        Host.RunFrame();
        Assert.True(Screen<Screen210>().m_ScreenButton216Obj.activeSelf);
        // The door is tapped only after the move lock clears, since the first tap shows that a tap
        // during a move is not taken.
        RunUntil(() => !ApplicationController.onMoveLock);

        Screen<Screen210>().OnDoorButton();
        Assert.Equal(215, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RepairMagicMendsTheChestThenItsDrawerOpens()
    {
        Continue(new int[0]);
        GoTo(230);
        Screen<Screen230>().OnTansuButton();
        // Without repair magic the tap neither starts the repair nor swaps the chest.
        Assert.False(On(Ev.KOWARETA_TANSU_SHURI_START));
        Assert.True(Floor("F5_kowareta_tansu").activeSelf);

        // With SHURI selected one tap swaps the broken chest for the mended one and its drawer and
        // plays one EFF_Repair.
        ApplicationController.selectMagic[Const.Magic.SHURI] = true;
        Screen<Screen230>().OnTansuButton();
        Assert.True(On(Ev.KOWARETA_TANSU_SHURI_START));
        Assert.False(Floor("F5_kowareta_tansu").activeSelf);
        Assert.True(Floor("F5_kowareta_tansu_naotta").activeSelf && Floor("F5_kowareta_tansu_hikidashi").activeSelf);
        Assert.Equal(1, ActiveEffects("EFF_Repair"));

        // Once mended, the chest tap moves to 231.
        Screen<Screen230>().OnTansuButton();
        Assert.Equal(231, ApplicationController.nowScreenNo);
        RunUntil(() => !ApplicationController.onMoveLock);
        // The drawer spot on 231 pulls it (232), which passes on to the open drawer (233).
        GoTo(232);
        RunUntil(() => ApplicationController.nowScreenNo == 233);
        // KOWARETA_TANSU_SHURI_END is set by the time 233 is shown; the drawer then slides out
        // past z −3.0679 within 2 s.
        Assert.True(On(Ev.KOWARETA_TANSU_SHURI_END));
        Transform drawer = Floor("F5_kowareta_tansu_hikidashi").transform;
        RunUntil(() => drawer.localPosition.z < -3.0679f, 2f);

        // Going back slides the drawer in to z −2.8 (compared to three decimals) within 1.7 s.
        PanelWall.GetComponent<PanelWall>().OnBackButton();
        Host.RunSeconds(1.7f);
        Assert.Equal(-2.8f, drawer.localPosition.z, 3);
        // From then on the chest tap on 230 leads straight to 233.
        Screen<Screen230>().OnTansuButton();
        Assert.Equal(233, ApplicationController.nowScreenNo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SolvedFifthFloorIsRebuiltFromTheSavedEventsOnEntry()
    {
        // Only the saved events are given; nothing is tapped, so every assert below checks the
        // state built on entry.
        Continue(new[]
        {
            Ev.KOWARETA_TANSU_SHURI_START, Ev.PUT_CHEESE, Ev.NEZUMI_HON_DOZO, Ev.TAIMATSU_FIRE_ON, Ev.IBARA_VANISH,
        });

        Assert.False(Floor("F5_kowareta_tansu").activeSelf);
        Assert.True(Floor("F5_kowareta_tansu_naotta").activeSelf);
        Assert.False(Floor("set_item_cheese").activeSelf);
        Assert.Equal("Nezumi_sleep", Floor("F5_nezumi/Nezumi").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
        Assert.Equal(PlayState.Playing, Director("NezumiNeru").state);
        Assert.True(Floor("F5_cheese_kakera").activeSelf);
        Assert.Equal(Quaternion.identity, Floor("F5_nezumiDoor").transform.localRotation);
        Assert.Equal(290f, Floor("F5_tobira").transform.localEulerAngles.y, 1);
        Assert.False(Floor("F5_ibara").activeSelf);
        // The thorns are hidden with _Progress at exactly 1, the fully burnt value.
        Assert.Equal(1f, Floor("F5_ibara").GetComponent<Renderer>().material.GetFloat("_Progress"));
        Assert.Equal(1, ActiveEffects("EFF_Fire"));
        // The lit torch brings back one EFF_Fire and one candle flame, and the darkness is off.
        Assert.Equal(1, ActiveEffects("Heya_Candle_Flame"));
        Assert.False(Dark.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FifthFloorWithTheCheeseFoundIsRebuiltWithTheMouseDoorOpen()
    {
        // PUT_CHEESE and NEZUMI_HON_DOZO without the torch's event rebuild the floor as it stands
        // right after the mouse offers the book.
        Continue(new[] { Ev.PUT_CHEESE, Ev.NEZUMI_HON_DOZO });

        Assert.True(Floor("F5_kowareta_tansu").activeSelf);
        Assert.False(Floor("F5_kowareta_tansu_naotta").activeSelf);
        Assert.False(Floor("set_item_cheese").activeSelf);
        Assert.Equal("Nezumi", Floor("F5_nezumi/Nezumi").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
        // The mouse is awake and its door stays open at 120°, with the open-door flag already set
        // on entry.
        Assert.Equal(120f, Floor("F5_nezumiDoor").transform.localEulerAngles.y, 1);
        Assert.True(RoomController.m_OnF5OpenNezumiTobira);
        // The fire book stands at this exact position, behind the open mouse door.
        Assert.Equal(new Vector3(-3.805f, 0.13f, -3.22f), Floor("get_item_bookOfFire").transform.localPosition);
        Assert.True(Floor("F5_ibara").activeSelf);
        Assert.Equal(0, ActiveEffects("EFF_Fire"));
        Assert.True(Dark.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
