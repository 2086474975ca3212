/*
 * Exercises the third floor's puzzles end to end through the MiddleFloorTest helpers. Each test
 * continues from a save with chosen events and items, moves between screens with Go or Arrive, and
 * calls the screens' button handlers directly. It then checks event flags with On, item slots,
 * which objects are shown, and positions. F and Find resolve paths under the room controller's
 * Floor3F object, Same compares rotations, Spawned counts live pooled effects, and StopTime
 * followed by Enter drives the time stop board and then the chest's rune board. Some tests set
 * static ApplicationController fields such as shikake43Pass, onHint and hintNo directly, and every
 * test ends by asserting that Host.Errors is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Const.EventInfo;
using static Const.Item;

public class Floor3FTests : MiddleFloorTest
{
    static readonly int F3 = Const.Floor.FLOOR_3F;

    /// <summary>
    /// Paths are relative to the room controller, so F("set_item_maki") looks up
    /// Floor3F/set_item_maki under it, and a path that is not there makes Obj throw.
    /// </summary>
    static GameObject F(string path) => Obj("Floor3F/" + path);

    static F3HashiruTansu Chest => Find<F3HashiruTansu>("Floor3F/F3_hashiru_tansu");

    /// <summary>
    /// Two unit quaternions give the same rotation when their dot product is near 1 or -1, because
    /// q and -q rotate alike, so the absolute value accepts both signs. Identical rotations give 1,
    /// while rotations about 1.6 degrees apart already fall to about 0.9999.
    /// </summary>
    static bool Same(Quaternion a, Quaternion b) => System.Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f;

    /// <summary>
    /// Counts the active direct children of the first SpawnPool found whose names start with
    /// effect, so inactive children are left out. It throws if the scene has no pool.
    /// </summary>
    static int Spawned(string effect)
    {
        var pool = (PathologicalGames.SpawnPool)Object.FindObjectOfType(typeof(PathologicalGames.SpawnPool));
        return pool.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith(effect));
    }

    /// <summary>
    /// The time stop board opened by the time magic button, until time stands still.
    /// </summary>
    static void StopTime()
    {
        Magic[Const.Magic.TOKI] = true;
        UI.SendMessage("DispTimeStopBoard");
        // Returns only once time is frozen, so the chest tap that follows in the rune lock test is
        // made in stopped time.
        RunUntil(() => Time.timeScale == 0f);
    }

    /// <summary>
    /// Presses the rune buttons on the open ShikakeHasiruTansuBoard by method name and then OK. For
    /// example, Enter(4, 1, 2, 3) sends OnButton4, OnButton1, OnButton2 and OnButton3 before
    /// OnOKButton. With no board open, OnScreen gives null and the call throws.
    /// </summary>
    static void Enter(params int[] runes)
    {
        var board = OnScreen<ShikakeHasiruTansuBoard>();
        foreach (int rune in runes)
        {
            board.SendMessage("OnButton" + rune);
        }
        board.OnOKButton();
    }

    [Fact]
    public void FirewoodGoesOnTheTorchFirstThenFireLightsItOnce()
    {
        // MAKI goes into slot 1, which Slots exposes as index 0, and Select(1) later picks it.
        Continue(F3, null, MAKI);
        Go(401);
        var torch = OnScreen<Screen401>();
        // Fire alone does nothing while no firewood has been set, so neither flag turns on.
        Fire(true);
        torch.OnTaimatsuButton();
        Assert.False(On(SAVE_TAIMATSU_SET) || On(SAVE_TAIMATSU_FIRE));

        // With fire off, the selected firewood is placed: the set flag turns on and slot 0 reads
        // 99. A further tap without fire still does not light it.
        Fire(false);
        Select(1);
        torch.OnTaimatsuButton();
        Assert.True(On(SAVE_TAIMATSU_SET) && Slots[0] == 99);
        Shown(true, F("set_item_maki"));
        torch.OnTaimatsuButton();
        Assert.False(On(SAVE_TAIMATSU_FIRE));

        // Two taps with fire on. Assert.Single on the EFFFire tag below shows the second tap did
        // not add a second fire.
        Fire(true);
        torch.OnTaimatsuButton();
        torch.OnTaimatsuButton();
        Assert.True(On(SAVE_TAIMATSU_FIRE));
        Shown(false, Items.transform.Find("ItemBGCanvas/DarkImage").gameObject);
        Assert.True(Near(new Vector3(0f, 11.571f, 4.62f), Assert.Single(Tagged("EFFFire")).transform.position));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NothingStirsBeforeTheTorchIsLit()
    {
        // Events 40 and 41 are on, but the torch was never lit.
        Continue(F3, new[] { 40, 41 });
        Go(440);
        Chest.OnTapButton();
        Assert.False(On(38));
        // The time magic flag is raised only around the broom tap and then cleared, without
        // touching timeScale.
        Magic[Const.Magic.TOKI] = true;
        Find<F3Houki>("Floor3F/F3_houki").OnHoukiButton();
        Assert.False(On(55));
        Magic[Const.Magic.TOKI] = false;
        Go(460);
        // The table's screen button does not move on: a second later the current screen is still
        // 460.
        OnScreen<Screen460>().OnScreenButton480();
        Host.RunSeconds(1f);
        Assert.Equal(460, Now);

        // Both moon parts set and the dials right, but the clue (event 42) not seen yet.
        Go(461);
        // Writes directly the code {4, 2} that the moon part test reaches by turning the dials.
        ApplicationController.shikake43Pass = new[] { 4, 2 };
        OnScreen<Screen461>().OnOKButton();
        Host.RunSeconds(1.5f);
        Assert.False(On(43));
        Assert.Equal(461, Now);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChestStartsRunningOn440AndPausesOnTheStillScreens()
    {
        // With only event 34 on, a chest tap away from screen 440 sets nothing.
        Continue(F3, new[] { 34 });
        Chest.OnTapButton();
        Assert.False(On(38));

        Go(440);
        Chest.OnTapButton();
        Assert.True(On(38));
        // The Animator's Run bool and the chest's own AudioSource show it moving, and half a
        // second later its local position has changed.
        Assert.True(Chest.GetComponent<Animator>().GetBool("Run"));
        Assert.True(Find<AudioSource>("Floor3F/F3_hashiru_tansu/F3_hashiru_tansu").isPlaying);
        Vector3 before = Chest.transform.localPosition;
        Host.RunSeconds(0.5f);
        Assert.False(Near(before, Chest.transform.localPosition));

        // 441 holds it on corner 0, 410 on corner 2; each lets it run again when left.
        foreach ((int screen, Vector3 corner) in new[] { (441, new Vector3(1.58f, 0f, 3.25f)), (410, new Vector3(-2.24f, 0f, -1.9f)) })
        {
            Go(screen);
            Host.RunSeconds(0.5f);
            // Half a second on the still screen puts the chest at the corner within Near's
            // tolerance of 0.01 summed over the axes. Back on 440 it leaves that corner again.
            Assert.True(Near(corner, Chest.transform.localPosition));
            Go(440);
            Host.RunSeconds(0.5f);
            Assert.False(Near(corner, Chest.transform.localPosition));
        }

        // In hint mode the screens leave it alone.
        ApplicationController.onHint = true;
        Go(441);
        before = Chest.transform.localPosition;
        Host.RunSeconds(0.5f);
        // With onHint set, the chest keeps moving on 441 instead of being held.
        Assert.False(Near(before, Chest.transform.localPosition));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimeStopOpensTheRuneLockWhoseCodeSendsTheChestHomeAndOpensItsDrawer()
    {
        // Event 38 on means the chest is loose, and arriving through Continue alone starts its Run
        // animation.
        Continue(F3, new[] { 34, 38 });
        // Entering the floor with the chest loose sets it running.
        Assert.True(Chest.GetComponent<Animator>().GetBool("Run"));
        Go(440);

        // Before the runes are seen up close (441), even the right code is refused.
        StopTime();
        Chest.OnTapButton();
        Enter(4, 1, 2, 3);
        Assert.False(On(99));
        // The board is closed, and the test waits until OnScreen finds none, so the next StopTime
        // starts without it.
        OnScreen<TimeStopBoard>().OnCloseButton();
        RunUntil(() => OnScreen<TimeStopBoard>() == null);

        // Visiting 441 and returning to 440 is what lets the same code be accepted afterwards.
        Go(441);
        Go(440);
        StopTime();
        Chest.OnTapButton();
        Assert.True(Items.transform.Find("ItemBGCanvas/ShikakeTansuBGImage").gameObject.activeSelf);
        // A different order of the same four runes is refused, while 4, 1, 2, 3 turns event 99 on.
        Enter(1, 2, 3, 4);
        Assert.False(On(99));
        Enter(4, 1, 2, 3);
        Assert.True(On(99));

        Arrive(442);
        // Arriving on 442 after the code restores timeScale to 1 and clears the time magic flag.
        Assert.True(Time.timeScale == 1f && !Magic[Const.Magic.TOKI]);
        Arrive(440);
        // On 440 the chest stands at its home position, with Run off and its sound stopped.
        Assert.True(Near(new Vector3(0f, 0f, -4.18f), Chest.transform.localPosition));
        Assert.False(Chest.GetComponent<Animator>().GetBool("Run") || Find<AudioSource>("Floor3F/F3_hashiru_tansu/F3_hashiru_tansu").isPlaying);

        // Now a tap opens the drawer (443), and 440 closes it again.
        Transform drawer = F("F3_hashiru_tansu/F3_hashiru_tansu_hikidashi").transform;
        Chest.OnTapButton();
        Arrive(443);
        Host.RunSeconds(0.9f);
        // xUnit's precision overload rounds both values to three decimals, so the drawer's z after
        // 0.9 s must round to 0.978.
        Assert.Equal(0.978f, drawer.localPosition.z, 3);
        Go(440);
        Host.RunSeconds(0.9f);
        // Here 0.4679 rounds to 0.468, so the closed drawer's z must round to 0.468 as well.
        Assert.Equal(0.4679f, drawer.localPosition.z, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BroomSweepsMovesOnAndATapDuringTimeStopShowsItsHint()
    {
        Continue(F3, new[] { 34 });
        var houki = Find<F3Houki>("Floor3F/F3_houki");
        // With event 34 on, the broom's Animator starts with haku set.
        Assert.True(houki.GetComponent<Animator>().GetBool("haku"));
        // Waits for exactly one active EFF_SmokePuffGroundB in the pool, then for the broom's x to
        // come within 0.05 of 2.85.
        RunUntil(() => Spawned("EFF_SmokePuffGroundB") == 1, 1.5f);
        RunUntil(() => System.Math.Abs(houki.transform.localPosition.x - 2.85f) < 0.05f, 7f);

        houki.OnHoukiButton();
        // Without time magic a tap sets nothing.
        Assert.False(On(55));

        // Time stop, as the time stop board leaves it.
        Magic[Const.Magic.TOKI] = true;
        Time.timeScale = 0f;
        houki.OnHoukiButton();
        Assert.True(On(55));
        GameObject hintCamera = F("F3_houki/houkiArmature/houki/HoukiHintCamera");
        // While time is stopped, the hint camera is active and is the one Camera.main returns.
        Assert.True(hintCamera.activeSelf && Camera.main.gameObject == hintCamera);
        Time.timeScale = 1f;
        // One frame after timeScale goes back to 1, the hint camera is off and Camera.main finds a
        // camera again.
        Host.RunFrame();
        Assert.True(!hintCamera.activeSelf && Camera.main != null);

        // The answer's pages leave the broom stopped; its hint view still ends with the time stop.
        ApplicationController.hintNo = 56;
        UI.SendMessage("DispAnswerBoard");
        Host.RunSeconds(0.2f);
        // The answer page is found under the AnswerBoard tag by its instantiated name, which
        // carries Unity's (Clone) suffix, and is closed by message.
        GameObject.FindWithTag("AnswerBoard").transform.Find("Answer56(Clone)").SendMessage("OnCloseButton");
        Host.RunSeconds(0.3f);
        Magic[Const.Magic.TOKI] = true;
        Time.timeScale = 0f;
        houki.OnHoukiButton();
        Assert.True(hintCamera.activeSelf);
        Time.timeScale = 1f;
        Host.RunFrame();
        Assert.True(!hintCamera.activeSelf && Camera.main != null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HintChestDrawerOpensOn457AndClosesOn455()
    {
        Continue(F3, new[] { 34 });
        Transform drawer = F("F3_tansu_hint_hikidashi").transform;
        // The drawer's z is read after 0.9 s on 457 and again on 455, each compared to three
        // decimals.
        Go(457);
        Host.RunSeconds(0.9f);
        Assert.Equal(-3.781f, drawer.localPosition.z, 3);
        Go(455);
        Host.RunSeconds(0.9f);
        Assert.Equal(-4.095f, drawer.localPosition.z, 3);
        // By the end of these visits event 42 is on.
        Assert.True(On(42));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MoonPartsSetTheDialsWhoseCodeOpensTheWallToTheBoneAndDagger()
    {
        // Two moon parts are recorded in PlayerPrefs, TSUKI_PARTS_STATUS sits in slot 1, and event
        // 42 is already on.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, 2);
        Continue(F3, new[] { 34, 42 }, TSUKI_PARTS_STATUS);
        Go(461);
        var dials = OnScreen<Screen461>();
        GameObject ok = dials.transform.Find("ShikakeObj/OKButton").gameObject;
        // The OK button starts hidden, and a left press with nothing selected sets no part.
        Assert.False(ok.activeSelf);
        dials.OnButtonL();
        Assert.False(On(40));

        Select(1);
        dials.OnButtonL();
        dials.OnButtonL();
        // With the item selected, two left presses leave event 40 on, the code at {0, 0} and
        // tsukiPartsCount at 1. One right press then sets event 41.
        Assert.True(On(40));
        Assert.Equal(new[] { 0, 0 }, ApplicationController.shikake43Pass);
        Assert.Equal(1, ApplicationController.tsukiPartsCount);
        dials.OnButtonR();
        Assert.True(On(41));
        Assert.True(F("F3_kabe_shikake_dialL/set_item_tsuki_partsL").activeSelf && F("F3_kabe_shikake_dialR/set_item_tsuki_partsR").activeSelf);
        // With both parts placed, slot 0 reads 99 and the OK button appears.
        Assert.True(Slots[0] == 99 && ok.activeSelf);

        // OK with the code still at {0, 0} is refused.
        dials.OnOKButton();
        Assert.False(On(43));
        // Four left presses and two right ones give {4, 2}, one count per press on each dial, with
        // 0.2 s allowed for each turn.
        foreach (bool left in new[] { true, true, true, true, false, false })
        {
            if (left) dials.OnButtonL(); else dials.OnButtonR();
            Host.RunSeconds(0.2f);
        }
        Assert.Equal(new[] { 4, 2 }, ApplicationController.shikake43Pass);
        Assert.True(Same(Quaternion.Euler(180f, -22.417f, 0f), F("F3_kabe_shikake_dialL").transform.localRotation));
        dials.OnOKButton();
        Assert.True(On(43));
        // 462 holds the timeline lock, and 463 releases it and brings the menu back.
        Arrive(462);
        Assert.True(TimeLineLock);
        Arrive(463);
        Assert.True(!TimeLineLock && MenuShown);

        var pickup = OnScreen<Screen463>();
        pickup.OnGetItemButton();
        pickup.OnGetItemButton();
        pickup.OnGetItemButton();
        // After three pickup taps, events 44 and 96 are on, HONE and TANKEN_STATUS fill slots 0
        // and 1, slot 2 reads 99, and tankenCount is 1.
        Assert.True(On(44) && On(96));
        Assert.Equal(new[] { HONE, TANKEN_STATUS, 99 }, Slots.Take(3));
        Assert.Equal(1, ApplicationController.tankenCount);
        Assert.False(F("get_item_hone").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CauldronIsLitOnceAndBrewsTheRedThenTheBluePotion()
    {
        // Six ingredients fill slots 1 to 6, so Select(4) picks DRAGON_UROKO.
        Continue(F3, new[] { 34 }, KUMONOSU, HONE, PIXIE_HANE, DRAGON_UROKO, JEWEL, MANDRAKE);
        Go(421);
        OnScreen<Screen421>().OnMakiButton();
        Assert.False(On(SAVE_HIKIDASHI_HI_KAMA_SUTAMPU));
        // With fire on, two taps set the flag once and leave exactly one EFFKamaFire and one
        // EFFKamaEffect.
        Fire(true);
        OnScreen<Screen421>().OnMakiButton();
        OnScreen<Screen421>().OnMakiButton();
        Fire(false);
        Assert.True(On(SAVE_HIKIDASHI_HI_KAMA_SUTAMPU));
        Assert.True(Tagged("EFFKamaFire").Length == 1 && Tagged("EFFKamaEffect").Length == 1);

        Go(422);
        var kama = OnScreen<Screen422>();
        // A blue ingredient is refused while the red potion is unmade.
        Select(4);
        kama.OnKamaButton();
        Assert.False(On(SAVE_KAMA_CHOGO_DRAGON_UROKO));
        // Slots 1 to 6 are selected in order with two seconds per step. Slot 0 ends with
        // POTION_RED, slot 1 with POTION_BLUE, and the other four read 99.
        foreach (int slot in new[] { 1, 2, 3, 4, 5, 6 })
        {
            Select(slot);
            kama.OnKamaButton();
            Host.RunSeconds(2f);
        }
        Assert.True(On(SAVE_KAMA_REDPOTION) && On(SAVE_KAMA_BLUEPOTION));
        Assert.Equal(new[] { POTION_RED, POTION_BLUE, 99, 99, 99, 99 }, Slots);
        // MANDRAKE is marked DELETE_ITEM, all six cat stamps show, and the panel wall's back
        // button is active.
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ItemInfo[MANDRAKE]);
        Shown(true, new[] { "kumonosu", "hone", "pixiehane", "uroko", "jewel", "mandrake" }.Select(n => F("F3_neko_stamp_" + n)).ToArray());
        Assert.True(GameObject.FindWithTag("PanelWall").GetComponent<PanelWall>().m_BackButtonObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EyeStoneOpensTheFlapThenTheDoorLeadsToTheStairs()
    {
        Continue(F3, new[] { 34 }, TOBIRA_MEDAMA);
        Go(410);
        // The 418 screen button stays hidden until the door has been opened.
        Assert.False(OnScreen<Screen410>().m_ScreenButton418Obj.activeSelf);
        OnScreen<Screen410>().OnDoorButton();
        Arrive(411);
        OnScreen<Screen411>().OnUseItemButton();
        // The item button does nothing until the eye part is selected.
        Assert.False(On(SAVE_TOBIRA_MEDAMA_PARTS_GET));

        Select(1);
        OnScreen<Screen411>().OnUseItemButton();
        Assert.True(On(SAVE_TOBIRA_MEDAMA_PARTS_GET));
        Assert.Equal(99, Slots[0]);
        // Placing the part hides the menu until the sequence reaches 415, by which time the flap
        // has turned away from identity.
        Assert.True(F("F3_tobira/set_item_tobira_medama").activeSelf && !MenuShown);
        Arrive(412);
        Arrive(415);
        Assert.True(MenuShown);
        Assert.False(Same(Quaternion.identity, F("F3_tobira/F3_tobira_shikake_hiraki").transform.localRotation));

        // The door's dial: three of Answer61's turns and a wrong one, then its four (416).
        foreach (int stop in new[] { 2, 1, 3, 0, 2, 1, 3 })
        {
            OnScreen<Screen415>().OnDialButton(stop);
        }
        // After seven stops and a frame the screen is still 415, so the three right stops before
        // the wrong one do not count toward the code.
        Host.RunFrame();
        Assert.Equal(415, Now);
        // One more stop of 2 completes the code: the screen moves on to 416, the dial sits at 180
        // degrees about z, and SAVE_KOUSHI_KURUMI is on.
        OnScreen<Screen415>().OnDialButton(2);
        Arrive(416);
        Assert.True(Same(Quaternion.Euler(0f, 0f, 180f), F("F3_tobira/F3_tobira_shikake_dial").transform.localRotation));
        Assert.True(On(SAVE_KOUSHI_KURUMI));
        Arrive(410);
        // Back on 410, the door reads -40 degrees through Angle, so a reading of 320 also passes,
        // and the door button now leads to 417.
        Assert.True(Angle(-40f, F("F3_tobira").transform.localEulerAngles.y));
        Assert.True(OnScreen<Screen410>().m_ScreenButton418Obj.activeSelf);
        OnScreen<Screen410>().OnDoorButton();
        Arrive(417);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EyePartsSetOnTheTableMechanismOnce()
    {
        Continue(F3, new[] { 34 }, MEDAMA_PARTS);
        // F3_medama5 stays hidden until the eye parts are set.
        GameObject set = F("F3_medama5");
        Assert.False(set.activeSelf);
        Go(460);
        OnScreen<Screen460>().OnScreenButton480();
        Arrive(480);
        // Without the item selected, the set button sets nothing.
        OnScreen<Screen480>().OnSetItemButton();
        Assert.False(On(83));

        Select(1);
        OnScreen<Screen480>().OnSetItemButton();
        // Setting the parts turns event 83 on, shows F3_medama5 and deletes MEDAMA_PARTS. Coming
        // back through 460 later lands on 485 again.
        Assert.True(On(83) && set.activeSelf);
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ItemInfo[MEDAMA_PARTS]);
        Arrive(485);
        Go(460);
        OnScreen<Screen460>().OnScreenButton480();
        Arrive(485);

        // Swapping slots 0-3, 1-3 and 2-4 leaves the eyes out of order; 3-4 puts them in
        // Answer84's (event 84). Then the table drawer opens (486) and the mechanism is done.
        var eyes = OnScreen<ShikakeNarabekae>();
        foreach (int slot in new[] { 0, 3, 1, 3, 2, 4 })
        {
            eyes.OnMedamaButton(slot);
        }
        // Three swaps leave event 84 off, with F3_medama4 sitting at POS[0].
        Assert.False(On(84));
        Assert.True(Near(Const.MedamaPos.POS[0], F("F3_medama4").transform.localPosition));
        eyes.OnMedamaButton(3);
        eyes.OnMedamaButton(4);
        Assert.True(On(84));
        Go(486);
        Host.RunSeconds(0.9f);
        // The table drawer's x is read after 0.9 s on 486 and on 460. Afterwards the 480 button no
        // longer leaves 460.
        Assert.Equal(-1.948f, F("F3_table_hikidashi").transform.localPosition.x, 3);
        Go(460);
        Host.RunSeconds(0.9f);
        Assert.Equal(-3.1403f, F("F3_table_hikidashi").transform.localPosition.x, 3);
        OnScreen<Screen460>().OnScreenButton480();
        Host.RunSeconds(1f);
        Assert.Equal(460, Now);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PixieKnocksAndFliesOutOfTheOpenedCage()
    {
        Continue(F3, new[] { 34 }, KEY_PIXIE);
        // PlayKnockSound sounds the pixie's AudioSource only on screen 470, and Stop resets it
        // before the rest of the test.
        var knock = Find<AudioSource>("Floor3F/pixie");
        F("pixie").SendMessage("PlayKnockSound");
        Assert.False(knock.isPlaying);
        Go(470);
        F("pixie").SendMessage("PlayKnockSound");
        Assert.True(knock.isPlaying);
        knock.Stop();

        Go(471);
        Select(1);
        Tap<UseItemButton>(k => k.m_ItemNo == KEY_PIXIE); // the pixie key used on the cage
        // 472 sets event 48 and empties slot 0. 473 hides the lock while the timeline is locked,
        // and 474 hides the pixie, opens the cage door to -110 degrees and unlocks the timeline
        // with the menu shown.
        Arrive(472);
        Assert.True(On(48) && Slots[0] == 99);
        Arrive(473);
        Assert.True(!F("F3_pixie_kago_jyomae").activeSelf && TimeLineLock);
        Arrive(474);
        Assert.True(!F("pixie").activeSelf && Angle(-110f, F("F3_pixie_kago_tobira").transform.localEulerAngles.y));
        Assert.True(!TimeLineLock && MenuShown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FloorIsRebuiltFromTheSavedEventsOnEachEntry()
    {
        // A save with many of the floor's events on, including 99, rebuilds each solved state on
        // entry without replaying the screens.
        Continue(F3, new[] { 33, 34, 38, 40, 41, 43, 48, 50, 51, 59, 61, 83, 99 });
        Assert.True(Tagged("EFFFire").Length == 1 && Tagged("EFFKamaFire").Length == 1 && Tagged("EFFKamaEffect").Length == 1);
        Shown(true, F("set_item_maki"), F("F3_kabe_shikake_dialR/set_item_tsuki_partsR"), F("F3_tobira/set_item_tobira_medama"),
            F("F3_medama5"), F("F3_neko_stamp_kumonosu"));
        Shown(false, F("F3_wallBlock1"), F("F3_pixie_kago_jyomae"), F("pixie"), F("F3_neko_stamp_hone"));
        Assert.True(Angle(-40f, F("F3_tobira").transform.localEulerAngles.y));
        // The unlocked chest stands still at home.
        Host.RunSeconds(0.5f);
        Assert.True(Near(new Vector3(0f, 0f, -4.18f), Chest.transform.localPosition));

        // Leaving despawns the fires; coming back lights each once.
        var room = GameObject.FindWithTag("RoomController");
        // MoveFloor is sent by name to the room controller. After moving to 4F no EFFKamaFire
        // remains, and after moving back and arriving on 400 there is one EFFFire and one
        // EFFKamaEffect.
        room.SendMessage("MoveFloor", Const.Floor.FLOOR_4F);
        Assert.Empty(Tagged("EFFKamaFire"));
        room.SendMessage("MoveFloor", F3);
        Arrive(400);
        Assert.True(Tagged("EFFFire").Length == 1 && Tagged("EFFKamaEffect").Length == 1);
        Assert.Empty(Host.Errors);
    }
}
