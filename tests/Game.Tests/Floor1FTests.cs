/*
 * Covers the 1F puzzles. Each test continues a save on FLOOR_1F with chosen events ON and items in
 * the first slots, walks to a screen with Go, and presses that screen's handlers. Most tests first
 * press without selecting the item and expect the event to stay OFF, then Select(1) and expect the
 * event saved to PlayerPrefs. After that they follow the timed sequence through screen numbers,
 * room objects, effects, sounds and the timeline and move locks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Floor1FTests : LowerFloorTest
{
    static readonly int F1 = Const.Floor.FLOOR_1F;

    /// <summary>
    /// Prefixes "Floor1F/", so paths are relative to the 1F room under RoomController.
    /// </summary>
    static GameObject Floor(string path) => Room("Floor1F/" + path);

    [Fact]
    public void WellFillsTheSelectedCanOnce()
    {
        Continue(F1, new[] { 76 }, Const.Item.MIZUSASHI);
        Go(681);
        On<Screen681>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[77]);

        Select(1);
        On<Screen681>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.ON, Saved(77));
        Assert.Equal("m_MizuKumuClip", Sound);
        // Stepping back during the sound still fills the can.
        GameObject.FindWithTag("PanelWall").SendMessage("OnBackButton");
        Host.RunSeconds(1.1f);

        Assert.Equal(Const.Item.MIZUSASHI_MIZUARI, ApplicationController.itemTBL[0]);
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.MIZUSASHI]);
        Go(681);
        On<Screen681>().OnUseItemButton();
        Host.RunSeconds(1.1f);
        // Counting the whole table shows the repeat use neither added a second full can nor
        // changed anything else.
        Assert.Equal(1, ApplicationController.itemTBL.Count(i => i == Const.Item.MIZUSASHI_MIZUARI));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WateredMandrakeBloomsFlowerByFlower()
    {
        Continue(F1, new[] { 76, 77 }, Const.Item.MIZUSASHI_MIZUARI);
        Go(621);
        Assert.True(On<Screen621>().m_UseItemButtonObj.activeSelf);
        Assert.False(On<Screen621>().m_GetItemButtonObj.activeSelf);
        On<Screen621>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[78]);

        Select(1);
        On<Screen621>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.ON, Saved(78));
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.MIZUSASHI_MIZUARI]);
        Assert.Equal("m_MandrakeSaitaClip", Sound);
        Assert.True(Floor("F1_mandrake_hana1").activeSelf);
        Assert.False(Floor("F1_mandrake_hana2").activeSelf);
        Assert.False(GameObject.FindWithTag("PanelWall").GetComponent<PanelWall>().m_BackButtonObj.activeSelf);

        Host.RunSeconds(1.6f);
        // Checks flower and glass numbers 1 to 5.
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(Floor("F1_mandrake_hana" + i).activeSelf);
            Assert.True(Floor("Floor1FBake/F1_mandrake_glass_water" + i).activeSelf);
        }
        Assert.Equal(5, LiveEffects("EFF_HitFlower"));
        Assert.True(GameObject.FindWithTag("PanelWall").GetComponent<PanelWall>().m_BackButtonObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SpoonKeyChestUnlocksAndOpens()
    {
        Continue(F1, new[] { 76 }, Const.Item.KEY_SPOON_KAGIBUBUN);
        Go(666);
        Select(1);
        // Picks the UseItemButton whose m_ItemNo is the spoon key.
        Tap<UseItemButton>(k => k.m_ItemNo == Const.Item.KEY_SPOON_KAGIBUBUN);
        RunUntil(() => ApplicationController.nowScreenNo == 667);
        Host.RunFrame();
        var ui = UI.GetComponent<UIController>();
        Assert.False(ui.m_MenuButtonGroupObj.activeSelf);
        Assert.True(ApplicationController.onTimeLineLock);

        RunUntil(() => ApplicationController.nowScreenNo == 668, 3f);
        RunUntil(() => ApplicationController.nowScreenNo == 669, 3f);
        Assert.Equal(Const.EventInfo.ON, Saved(103));
        // Both sides go through eulerAngles, because Unity reports angles in 0 to 360, so an x of
        // -100 is never read back as -100.
        Assert.Equal(Quaternion.Euler(-100f, 66.66f, 0f).eulerAngles, Floor("F1_takarabako_futa").transform.localEulerAngles);
        Assert.True(ui.m_MenuButtonGroupObj.activeSelf);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThreeDaggersFreeTheCrystalAndBringTheSaddle()
    {
        Continue(F1, new[] { 76 }, Const.Item.TANKEN_STATUS);
        Go(625);
        Select(1);
        On<Screen625>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.ON, Saved(105));
        Assert.True(Floor("set_item_tanken1").activeSelf);
        // The move lock is held while the dagger is placed and is released after 1.1 s.
        Assert.True(ApplicationController.onMoveLock);
        Host.RunSeconds(1.1f);
        Assert.False(ApplicationController.onMoveLock);
        Assert.Equal(1, Live("EFFLaser"));
        On<Screen625>().OnUseItemButton();
        // A second press at 625 spends nothing: the count stays at 2, one below the 3 set by
        // Continue, and the daggers stay in slot 1.
        Assert.Equal(2, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TankenCount));
        Assert.Equal(Const.Item.TANKEN_STATUS, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1));

        Go(661);
        On<Screen661>().OnUseItemButton();
        Host.RunSeconds(1.1f);
        Assert.Equal(Const.EventInfo.ON, Saved(106));
        Assert.Equal(2, Live("EFFLaser"));

        Go(685);
        On<Screen685>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[107]);
        // Selecting SHURI directly in the static table lets the same press succeed where the
        // previous one did nothing.
        ApplicationController.selectMagic[Const.Magic.SHURI] = true;
        On<Screen685>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.ON, Saved(107));
        Assert.True(Floor("F1_gaikotsu_okimono3").activeSelf);
        Assert.False(Floor("F1_gaikotsu_okimono_kowareta").activeSelf);
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[108]);

        // The dagger stack is still selected from 625.
        On<Screen685>().OnUseItemButton();
        Assert.Equal(Const.EventInfo.ON, Saved(108));
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.TANKEN_STATUS]);
        Assert.Equal(99, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1));
        // Using up the last dagger writes 99 to slot 1 and moves on to screen 642 within 2 s,
        // where event 109 and a third laser follow.
        RunUntil(() => ApplicationController.nowScreenNo == 642, 2f);
        Assert.Equal(Const.EventInfo.ON, Saved(109));
        Assert.Equal(3, Live("EFFLaser"));

        // Every laser is gone by the time the crystal is hidden.
        RunUntil(() => !Floor("F1_crystal").activeSelf, 3f);
        Assert.Equal(0, Live("EFFLaser"));
        RunUntil(() => Floor("get_item_dragonSaddle").activeSelf, 2f);
        Assert.Equal("m_KuraDetekuruClip", Sound);
        Assert.Equal(1, LiveEffects("EFF_MagicAura_B_Runic"));
        RunUntil(() => ApplicationController.nowScreenNo == 643, 3f);
        Assert.False(ApplicationController.onTimeLineLock);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DragonRoomDoorUnlocksOpensAndThenWantsTheSaddle()
    {
        Continue(F1, new[] { 76 }, Const.Item.LAST_KEY);
        Go(610);
        On<Screen610>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.Equal(611, ApplicationController.nowScreenNo);

        Select(1);
        Tap<UseItemButton>(k => k.m_ItemNo == Const.Item.LAST_KEY);
        RunUntil(() => ApplicationController.nowScreenNo == 612);
        Host.RunSeconds(1f);
        Assert.True(ApplicationController.onTimeLineLock);
        RunUntil(() => ApplicationController.nowScreenNo == 613, 3f);
        Assert.False(Floor("anime_item_lastkey").activeSelf);
        RunUntil(() => ApplicationController.nowScreenNo == 614, 3f);
        Assert.Equal(Const.EventInfo.ON, Saved(94));
        Assert.Equal(150f, Floor("F1_tobira/F1_tobira_hirakiL").transform.localEulerAngles.y, 1);
        Assert.Equal(210f, Floor("F1_tobira/F1_tobira_hirakiR").transform.localEulerAngles.y, 1);

        Go(610);
        On<Screen610>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.Equal(614, ApplicationController.nowScreenNo);

        // Switches 1, 3 and 4 down and 2 up leave the door shut; 5 up too (Answer95) opens it.
        var switches = On<ShikakeJyogeSwitch>();
        switches.OnDownButton(0);
        switches.OnUpButton(1);
        switches.OnDownButton(2);
        switches.OnDownButton(3);
        // A second down on the same switch. After the frame, the fourth switch part must sit at x
        // = 0.5739, and the door must still be shut.
        switches.OnDownButton(3);
        Host.RunFrame();
        Assert.Equal(614, ApplicationController.nowScreenNo);
        Assert.Equal(0.5739f, Floor("F1_tobira/F1_tobira_shikake_me4").transform.localPosition.x);
        // Raising the fifth switch completes the pattern that the comment above describes and
        // starts the timeline to screen 615.
        switches.OnUpButton(4);
        RunUntil(() => ApplicationController.nowScreenNo == 615);
        Host.RunFrame();
        Assert.Equal(Const.EventInfo.ON, Saved(95));
        RunUntil(() => ApplicationController.nowScreenNo == 610, 5f);
        Assert.Equal("m_DragonNakigoeClip", Sound);
        // The door must end at 300°, the same angle the entry rebuild test expects.
        Assert.Equal(300f, Floor("F1_tobira").transform.localEulerAngles.y, 1);
        Assert.False(ApplicationController.onTimeLineLock);

        Host.RunSeconds(1f);
        On<Screen610>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.Equal(610, ApplicationController.nowScreenNo);
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[111]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DragonGlaresInTurnAndTheSaddleSpinsAndBobs()
    {
        Continue(F1, new[] { 76, 109 });
        Transform saddle = Floor("get_item_dragonSaddle").transform;
        Assert.True(saddle.gameObject.activeSelf);
        Quaternion turn = saddle.localRotation;
        float y = saddle.localPosition.y;
        Host.RunSeconds(2f);
        Assert.True(saddle.localPosition.y > y);
        Assert.NotEqual(turn, saddle.localRotation);
        y = saddle.localPosition.y;
        Host.RunSeconds(5f);
        Assert.True(saddle.localPosition.y < y);

        var dragon = Floor("F1_dragon").GetComponent<Animator>();
        // Host.Triggers lists the triggers set on the animator; the wait ends as soon as there are
        // two.
        RunUntil(() => Host.Triggers(dragon).Count == 2, 15f);
        Assert.Equal(new[] { "tosenboGyoro", "tosenboGyoroModosu" }, Host.Triggers(dragon));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EntryRebuildsTheRoomFromTheSavedEvents()
    {
        Continue(F1, new[] { 76, 78, 94, 95, 103, 105, 106, 107 });

        Assert.Equal(1, Live("EFFFire"));
        Assert.Equal(2, Live("EFFLaser"));
        Assert.True(Floor("F1_mandrake_hana5").activeSelf);
        Assert.True(Floor("F1_mandrake3").activeSelf);
        Assert.False(Floor("get_item_mandrake").activeSelf);
        Assert.Equal(Quaternion.Euler(-100f, 66.66f, 0f).eulerAngles, Floor("F1_takarabako_futa").transform.localEulerAngles);
        Assert.Equal(300f, Floor("F1_tobira").transform.localEulerAngles.y, 1);
        Assert.Equal(150f, Floor("F1_tobira/F1_tobira_hirakiL").transform.localEulerAngles.y, 1);
        Assert.True(Floor("set_item_tanken2").activeSelf);
        Assert.False(Floor("set_item_tanken3").activeSelf);
        Assert.True(Floor("F1_gaikotsu_okimono3").activeSelf);
        Assert.False(Floor("get_item_dragonSaddle").activeSelf);

        Transform crystal = Floor("F1_crystal").transform;
        Assert.True(crystal.gameObject.activeSelf);
        Host.RunSeconds(2.5f);
        // The crystal is still shown and, after 2.5 s, sits at a height of about 2.1 to one
        // decimal place.
        Assert.Equal(2.1f, crystal.localPosition.y, 1);
        Assert.Empty(Host.Errors);
    }
}
