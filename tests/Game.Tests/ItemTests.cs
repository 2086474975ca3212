/*
 * Drives the item inventory through the running game. Each test writes a save with SaveGame, boots
 * or continues it, and walks to a screen. It then taps pickups, slots, zoom boards or the magic
 * button and checks the in-memory tables on ApplicationController against the PlayerPrefs keys the
 * game writes (Item1 and on, ItemInfo plus item number, EventInfo plus event number). The static
 * helpers look everything up again on each read, so they show state after any RunFrame or
 * RunSeconds. Most tests end by asserting Host.Errors is empty, so any error logged along the way
 * fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Item = Const.Item;
using State = Const.ItemInfo;

public class ItemTests : GameTest
{
    /// <summary>
    /// Found by tag on every read; FindWithTag returns null when no active object carries the tag.
    /// </summary>
    static GameObject ItemObj => GameObject.FindWithTag("ItemController");
    static ItemController Items => ItemObj.GetComponent<ItemController>();
    static GameObject Board => GameObject.FindWithTag("ZoomItemBoard");
    /// <summary>
    /// The live slot array: index i is slot i counted from 0, and the assertions show empty slots
    /// reading 99, as in { TARU, 99, 99, 99, 99, 99 } after a first pickup.
    /// </summary>
    static int[] Table => ApplicationController.itemTBL;
    static int Info(int item) => ApplicationController.itemInfo[item];
    /// <summary>
    /// The -1 default means the game never wrote that item's state, so a -1 tells an unsaved item
    /// apart from any real state.
    /// </summary>
    static int SavedInfo(int item) => PlayerPrefs.GetInt("ItemInfo" + item, -1);
    /// <summary>
    /// Slots are 0-based here but the keys count from 1: Saved(0) reads "Item1" and Saved(1) reads
    /// "Item2".
    /// </summary>
    static int Saved(int slot) => PlayerPrefs.GetInt("Item" + (slot + 1), -1);
    /// <summary>
    /// Lists a parent's direct children by name, in order; instantiated models carry Unity's
    /// "(Clone)" suffix, so one held barrel reads { "item3(Clone)" }.
    /// </summary>
    static string[] Models(GameObject parent) => parent.transform.Cast<Transform>().Select(t => t.name).ToArray();
    static string[] SlotModels(int slot) => Models(Items.m_ItemSlot[slot]);
    /// <summary>
    /// A lit frame is told by its material's green channel dropping below 0.5; the frame names
    /// count from 1, so FrameOn(0) reads item_frameImage1.
    /// </summary>
    static bool FrameOn(int slot) => ItemObj.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage" + (slot + 1))
        .GetComponent<MeshRenderer>().material.color.g < 0.5f;
    /// <summary>
    /// Reads activeSelf, so it reports the group's own flag, not whether a parent hides it.
    /// </summary>
    static bool GameButtons => UI.GetComponent<UIController>().m_GameButtonGroupObj.activeSelf;

    /// <summary>
    /// Continues a save on the floor with these events ON that holds the given items (GET_ITEM)
    /// in slots 1, 2, ...
    /// </summary>
    static void ContinueOn(int floor, int[] events, params int[] items)
    {
        // Waiting for nowScreenNo to leave 0 must come first, because Walk is handed the screen
        // number that becomes readable only once the first screen is set.
        SaveGame(floor, events, items);
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo != 0);
        Walk(ApplicationController.nowScreenNo);
    }

    /// <summary>
    /// Continues a rooftop save that holds the given items in slots 1, 2, ...
    /// </summary>
    static void Continue(params int[] items) => Continue(null, items);

    /// <summary>
    /// The same, with more placed in the game scene once it is built.
    /// </summary>
    static void Continue(System.Action<RoomController> room, params int[] items)
    {
        // Always a rooftop save with no events on; callers that need an event on write its
        // PlayerPrefs key before calling.
        SaveGame(Const.Floor.FLOOR_OKUJO, new int[0], items);
        Boot();
        if (room != null)
        {
            // The room hook is registered after Boot and before StartLoadGame, so it is in place
            // when the game scene is built and runs on the new RoomController.
            Scenes.RegisterGame(room);
        }
        UI.SendMessage("StartLoadGame");
        // Waits for screen 120, then runs one more second of frames before the test acts.
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Host.RunSeconds(1f);
    }

    /// <summary>
    /// Taps the shown screen's pickup of the item.
    /// </summary>
    static void Pick(int item)
    {
        // Taps the shown GetItemButton whose m_ItemNo matches, then runs one frame so the pickup's
        // results are in place for the asserts.
        Tap<GetItemButton>(p => p.m_ItemNo == item);
        Host.RunFrame();
    }

    /// <summary>
    /// Converts a 0-based slot to the 1-based number Select takes: Tap(0) selects slot 1.
    /// </summary>
    static void Tap(int slot) => Select(slot + 1);

    /// <summary>
    /// Taps the zoomed item on the zoom board that is shown (the tag finds shown objects only).
    /// </summary>
    static void TapZoomed()
    {
        // Board is read once into a local because each read of the property searches by tag again.
        GameObject board = Board;
        Assert.True(board != null, "no zoom board is shown");
        board.GetComponent<ZoomItemBoard>().OnItemButton();
    }

    static void CloseBoard()
    {
        Board.GetComponent<ZoomItemBoard>().OnCloseButton();
        // Unity's == reports a destroyed object as null and FindWithTag finds nothing once the
        // board is gone, so this loops until the board is removed.
        RunUntil(() => Board == null);
    }

    [Fact]
    public void PickingUpTakesTheFirstEmptySlotSavesItAndShowsItOnTheBoardOnce()
    {
        // A rooftop save holding nothing, with only USED_POTION_BLUE on; the pickup object is
        // fetched before walking so it can be checked after it hides.
        ContinueOn(Const.Floor.FLOOR_OKUJO, new[] { Const.EventInfo.USED_POTION_BLUE });
        GameObject pickup = GameObject.FindWithTag("RoomController").GetComponent<RoomController>().m_GetItemObj[Item.TARU];
        Walk(100);
        Pick(Item.TARU);

        Assert.False(pickup.activeSelf);
        Assert.True(ItemObj.GetComponent<AudioSource>().isPlaying);
        // The barrel lands in slot 0 and the other five slots stay empty; the table has six slots.
        Assert.Equal(new[] { Item.TARU, 99, 99, 99, 99, 99 }, Table);
        Assert.Equal(Item.TARU, Saved(0));
        Assert.Equal(new[] { "item3(Clone)" }, SlotModels(0));
        Assert.Equal("ZoomItemBoard(Clone)", Board.name);
        Assert.True(Board.transform.Find("GetItemText").gameObject.activeSelf);
        Assert.Equal(new[] { "item3(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.True(Items.m_ZoomItemBGObj.activeSelf);
        Assert.False(GameButtons);
        // While the pickup's board is open the item is saved as ZOOM_ITEM; closing the board
        // brings it back to GET_ITEM.
        Assert.Equal(State.ZOOM_ITEM, SavedInfo(Item.TARU));

        CloseBoard();
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.TARU));
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.False(Items.m_ZoomItemBGObj.activeSelf);
        Assert.True(GameButtons);
        // Taken: a later tap does nothing.
        Pick(Item.TARU);
        Assert.Null(Board);
        // Slot 1 still reads 99, so the second tap added no copy.
        Assert.Equal(99, Table[1]);

        // The next item goes to the second slot, saved under Item2.
        Walk(128);
        Pick(Item.LAST_KEY);
        // With slot 0 taken, the key fills index 1 and is saved under "Item2".
        Assert.Equal(Item.LAST_KEY, Table[1]);
        Assert.Equal(Item.LAST_KEY, Saved(1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APickupsTakenEventIsSavedOnceAndKeptAfterAReload()
    {
        // Events 76 and 109 are on; taking the saddle turns on event 110, and that key must read
        // ON afterwards.
        int[] events = { 76, 109 };
        ContinueOn(Const.Floor.FLOOR_1F, events);
        Walk(643);
        Pick(Item.DRAGON_KURA);
        CloseBoard();
        Pick(Item.DRAGON_KURA);
        Assert.Null(Board);
        // Two taps leave one saddle in slot 0 and slot 1 empty.
        Assert.Equal(new[] { Item.DRAGON_KURA, 99 }, Table.Take(2));
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo110", -1));

        // A new start: the saddle is no longer in the room and its spot gives nothing.
        Host.Reset();
        // After the reset only the saved PlayerPrefs carry over; the continue lands on screen 600.
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo == 600);
        Assert.False(GameObject.FindWithTag("RoomController").transform.Find("Floor1F/get_item_dragonSaddle").gameObject.activeSelf);
        Walk(643);
        Pick(Item.DRAGON_KURA);
        Assert.Null(Board);
        Assert.Equal(new[] { Item.DRAGON_KURA, 99 }, Table.Take(2));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StacksCountUpInOneSlotAndAFullInventoryKeepsNoSlot()
    {
        // Five of the six slots are full. The two moon parts share the sixth slot (index 5) as one
        // TSUKI_PARTS_STATUS entry, with TsukiPartsCount saved as 2 and one model per part: item11
        // and item12.
        ContinueOn(Const.Floor.FLOOR_4F, new[] { 21, 31, 36 }, Item.MAKI, Item.TARU, Item.CHEESE, Item.KUMONOSU, Item.HONE);
        Walk(316);
        Pick(Item.TSUKI_PARTS1);
        CloseBoard();
        Walk(344);
        Pick(Item.TSUKI_PARTS2);
        CloseBoard();
        Assert.Equal(Item.TSUKI_PARTS_STATUS, Table[5]);
        Assert.Equal(2, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TsukiPartsCount, -1));
        Assert.Equal(new[] { "item11(Clone)", "item12(Clone)" }, SlotModels(5));

        // With all six slots now taken, the gear part gets no slot and the table is unchanged. It
        // is still saved as ZOOM_ITEM and shown on the zoom board.
        Walk(337);
        Pick(Item.HAGURUMA_PARTS);
        Assert.Equal(new[] { Item.MAKI, Item.TARU, Item.CHEESE, Item.KUMONOSU, Item.HONE, Item.TSUKI_PARTS_STATUS }, Table);
        Assert.Equal(State.ZOOM_ITEM, SavedInfo(Item.HAGURUMA_PARTS));
        Assert.Equal(new[] { "item9(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SelectingLightsOnlyThatFrameAndIsIgnoredWhenEmptyOrLocked()
    {
        // Only two items are held, so slot 2 and every slot after it are empty.
        Continue(Item.MAKI, Item.KUMONOSU);

        Tap(0);
        Assert.True(FrameOn(0));
        Assert.Equal(State.SELECT_ITEM, SavedInfo(Item.MAKI));

        Tap(1);
        // Selecting slot 1 unlights slot 0 and puts MAKI back to GET_ITEM in memory; only one
        // frame is lit at a time.
        Assert.Equal(new[] { false, true, false, false, false, false }, Enumerable.Range(0, 6).Select(FrameOn));
        Assert.Equal(State.GET_ITEM, Info(Item.MAKI));
        Assert.Equal(State.SELECT_ITEM, SavedInfo(Item.KUMONOSU));

        // Slot 2 is empty, so this tap is ignored and slot 1 stays lit.
        Tap(2);
        Assert.True(FrameOn(1));
        // Each lock flag is set on its own around a tap on slot 0. The tap must leave frame 0
        // unlit and MAKI held, and resetting the flag before the asserts lets the next lock start
        // clean.
        foreach (System.Action<bool> setLock in new System.Action<bool>[]
        {
            b => ApplicationController.onItemButtonLock = b,
            b => ApplicationController.onMoveLock = b,
            b => ApplicationController.onTimeLineLock = b,
        })
        {
            setLock(true);
            Tap(0);
            setLock(false);
            Assert.False(FrameOn(0));
            Assert.Equal(State.GET_ITEM, Info(Item.MAKI));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASecondTapZoomsTheItemAndAnotherBoardOrTheMagicMenuReturnsItToHeld()
    {
        // EventInfo3 is written before the save is made; the same event is on wherever these tests
        // need the magic button to work.
        PlayerPrefs.SetInt("EventInfo3", Const.EventInfo.ON);
        Continue(Item.MAKI);
        Walk(100);
        // The magic button is found up front so it can be tapped while a board is open.
        var magic = (MagicButtonObj)Object.FindObjectOfType(typeof(MagicButtonObj));

        Tap(0);
        // The first tap selects the slot and the second zooms it; one frame lets the board appear.
        // Its GetItemText stays hidden because this board is a zoom, not a pickup.
        Tap(0);
        Host.RunFrame();
        Assert.False(Board.transform.Find("GetItemText").gameObject.activeSelf);
        Assert.Equal(new[] { "item2(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Equal(State.ZOOM_ITEM, SavedInfo(Item.MAKI));
        Assert.True(FrameOn(0));

        CloseBoard();
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.MAKI));
        Assert.False(FrameOn(0));
        Assert.True(GameButtons);

        // A pickup's board replaces the open one; the zoomed item is held again.
        Tap(0);
        Tap(0);
        Pick(Item.TARU);
        // Picking up while MAKI is zoomed leaves a single board tagged ZoomItemBoard and puts MAKI
        // back to GET_ITEM with its frame unlit.
        Assert.Single(GameObject.FindGameObjectsWithTag("ZoomItemBoard"));
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.MAKI));
        Assert.False(FrameOn(0));

        // The magic button closes the pickup's board as well, saving the barrel as GET_ITEM and
        // clearing the zoom slot.
        magic.OnMagicButton();
        Host.RunFrame();
        Assert.Null(Board);
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.TARU));
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.True(GameButtons);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PutUseAndGetAgainDoTheirWorkWhenSent()
    {
        Continue(Item.TOBIRA_MEDAMA_ISHI, Item.HONE, Item.MAKI);

        Tap(1);
        // UseItem on the selected bone unlights its frame but leaves its in-memory state at
        // SELECT_ITEM.
        ItemObj.SendMessage("UseItem", Item.HONE);
        Assert.False(FrameOn(1));
        Assert.Equal(State.SELECT_ITEM, Info(Item.HONE));

        // PutItem empties slot 1 (Item2 is saved as 99) and saves PUT_ITEM; one frame runs before
        // the slot's models are checked.
        ItemObj.SendMessage("PutItem", Item.HONE);
        Host.RunFrame();
        Assert.Equal(99, Saved(1));
        Assert.Empty(SlotModels(1));
        Assert.Equal(State.PUT_ITEM, SavedInfo(Item.HONE));

        // GetAgainItem brings the bone back under Item2 with GET_ITEM.
        ItemObj.SendMessage("GetAgainItem", Item.HONE);
        Assert.Equal(Item.HONE, Saved(1));
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.HONE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnteringPlayShowsPickupsOnlyWhileNotTakenAndSetItemsByTheirEvent()
    {
        // The hook wires two pickups and two set items into FloorRF. MAKI is held, so its pickup
        // must hide. The cheese starts inactive and must show because it is not taken. set_item50
        // shows because event 50 is on, and set_item83 stays hidden until DispSetItemObj(83).
        PlayerPrefs.SetInt("EventInfo50", Const.EventInfo.ON);
        GameObject taken = null, left = null, set50 = null, set83 = null;
        Continue(room =>
        {
            GameObject floor = room.transform.Find("FloorRF").gameObject;
            taken = room.m_GetItemObj[Item.MAKI] = Scenes.Path(floor, "get_item_maki");
            left = room.m_GetItemObj[Item.CHEESE] = Scenes.Path(floor, "get_item_cheese");
            left.SetActive(false);
            Scenes.SetItem(room, 50, set50 = Scenes.Path(floor, "set_item50"));
            Scenes.SetItem(room, 83, set83 = Scenes.Path(floor, "set_item83"));
        }, Item.MAKI);

        Assert.False(taken.activeSelf);
        Assert.True(left.activeSelf);
        Assert.True(set50.activeSelf);
        Assert.False(set83.activeSelf);

        GameObject.FindWithTag("RoomController").SendMessage("DispSetItemObj", 83);
        Assert.True(set83.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMemoOpensWithItsSoundSavesItsEventShowsTheMemoAndCloses()
    {
        // A 3F save with event 3 on and the bone in slot 0, then a walk to screen 457 where the
        // memo button is.
        ContinueOn(Const.Floor.FLOOR_3F, new[] { 3 }, Item.HONE);
        Walk(457);
        var screen = (Screen457)Object.FindObjectOfType(typeof(Screen457));

        screen.OnMemoButton();
        Host.RunFrame();
        var memo = Board.GetComponent<ZoomMemoBoard>();
        Assert.NotNull(memo);
        Assert.Equal("m_OpenMemoClip", GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>().clip.name);
        // Opening the memo turns on event 35 and fills the zoom slot with item10.
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo35", -1));
        Assert.Equal(new[] { "item10(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.False(GameButtons);

        memo.OnCloseButton();
        // Waits until the memo board is destroyed and the move lock is released, since both must
        // be true before slots react to taps.
        RunUntil(() => memo == null && !ApplicationController.onMoveLock);
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.True(GameButtons);
        // The memo's hint item must not be left saved as zoomed, or the next zoom check would see
        // it.
        Assert.NotEqual(State.ZOOM_ITEM, SavedInfo(Item.MEMO_HINT_NEKO));

        // The memo left nothing zoomed: the wand button puts a zoomed bone back to held.
        Tap(0);
        Tap(0);
        ((MagicButtonObj)Object.FindObjectOfType(typeof(MagicButtonObj))).OnMagicButton();
        Host.RunFrame();
        Assert.Null(Board);
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.HONE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ContinueRebuildsStacksByTheirCount()
    {
        // Stack counts are written before the continue. Each stack slot rebuilds one model per
        // counted piece: 2 moon parts give item11 and item12, 3 daggers give item31 to item33, a
        // single bone gives one model, and slot 3 stays empty.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, 2);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, 3);
        Continue(Item.TSUKI_PARTS_STATUS, Item.HONE, Item.TANKEN_STATUS);

        Assert.Equal(new[] { "item11(Clone)", "item12(Clone)" }, SlotModels(0));
        Assert.Equal(new[] { "item15(Clone)" }, SlotModels(1));
        Assert.Equal(new[] { "item31(Clone)", "item32(Clone)", "item33(Clone)" }, SlotModels(2));
        Assert.Empty(SlotModels(3));
        // The moon part count is loaded back into memory as well.
        Assert.Equal(2, ApplicationController.tsukiPartsCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AScreenSpotOpensItsScreenOnlyOnceItsEventIsOn()
    {
        Continue();
        Walk(100);
        // Without DOOR_UNLOCK the spot to screen 105 does nothing, even after a second of frames.
        Tap<ScreenButton>(b => b.m_ScreenNo == 105);
        Host.RunSeconds(1f);
        Assert.Equal(100, ApplicationController.nowScreenNo);

        ApplicationController.SaveEventInfoProc(Const.EventInfo.DOOR_UNLOCK);
        Tap<ScreenButton>(b => b.m_ScreenNo == 105);
        // Once the event is on, the tap moves to 105 at once with no frame run; the game then goes
        // on to 200.
        Assert.Equal(105, ApplicationController.nowScreenNo);
        RunUntil(() => ApplicationController.nowScreenNo == 200);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AKeyIsUsedOnlyWhenSelectedAndNotDuringAMove()
    {
        Continue(Item.TARU, Item.KEY_OKUJO);
        Walk(100);
        // Slot 0 holds the barrel, so using the key here is ignored. Then the key is selected but
        // the move lock blocks its use.
        Tap(0);
        Tap<UseItemButton>(k => k.m_ItemNo == Item.KEY_OKUJO);
        Tap(1);
        ApplicationController.onMoveLock = true;
        Tap<UseItemButton>(k => k.m_ItemNo == Item.KEY_OKUJO);
        ApplicationController.onMoveLock = false;
        Assert.Equal(new[] { Item.TARU, Item.KEY_OKUJO }, Table.Take(2));
        Assert.Equal(100, ApplicationController.nowScreenNo);

        // Now selected and unlocked, the key moves to screen 103, empties its slot (Item2 reads
        // 99) and is saved DELETE_ITEM.
        Tap<UseItemButton>(k => k.m_ItemNo == Item.KEY_OKUJO);
        Assert.Equal(103, ApplicationController.nowScreenNo);
        Assert.Equal(99, Saved(1));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.KEY_OKUJO));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheZoomedItemCombinesWithTheSelectedOneAndSavesItsHint()
    {
        // Four items are held; slots 0 to 3 hold the stone, bone, red potion and spoon key.
        ContinueOn(Const.Floor.FLOOR_3F, new int[0], Item.TOBIRA_MEDAMA_ISHI, Item.HONE, Item.POTION_RED, Item.KEY_SPOON);
        // The stone is zoomed, then the potion's slot is tapped over its board.
        Tap(0);
        Tap(0);
        Host.RunFrame();
        TapZoomed();                        // nothing selected
        // Slot taps go through while the stone's board stays open, so the bone becomes the
        // selected item.
        Tap(1);
        TapZoomed();                        // the bone does nothing to it
        Assert.Equal(new[] { Item.TOBIRA_MEDAMA_ISHI, Item.HONE, Item.POTION_RED }, Table.Take(3));

        Tap(2);
        TapZoomed();
        Host.RunFrame();
        // Stone plus potion turns slot 0 into TOBIRA_MEDAMA and empties the potion's slot 2. The
        // bone stays in slot 1, because slots do not shift up. Both inputs are saved DELETE_ITEM
        // and event 58 turns on.
        Assert.Equal(new[] { Item.TOBIRA_MEDAMA, Item.HONE, 99 }, Table.Take(3));
        Assert.Equal(new[] { Item.TOBIRA_MEDAMA, 99 }, new[] { Saved(0), Saved(2) });
        Assert.Equal(new[] { "item19(Clone)" }, SlotModels(0));
        Assert.Equal(new[] { "item19(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.TOBIRA_MEDAMA_ISHI));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.POTION_RED));
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo58", -1));
        CloseBoard();
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.TOBIRA_MEDAMA));

        // The spoon key gives up its key part on its own.
        Tap(3);
        Tap(3);
        Host.RunFrame();
        TapZoomed();
        Host.RunFrame();
        // The spoon key becomes KEY_SPOON_KAGIBUBUN in the same slot 3, with event 102 on, and no
        // other item needs to be selected.
        Assert.Equal(Item.KEY_SPOON_KAGIBUBUN, Table[3]);
        Assert.Equal(new[] { "item30(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo102", -1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryScreenASpotOrAMoveNamesIsRegistered()
    {
        // Only booted, since the check reads screen prefabs and needs no game scene.
        Boot();
        // Range(100, 600) covers 100 to 699. For each screen that has a prefab, it pairs the
        // screen with its left, right, back and event-back numbers and with the targets of its
        // ScreenButton and UseItemButton spots.
        var targets = Enumerable.Range(100, 600).Where(n => ScreenPrefab(n) != null).SelectMany(n =>
        {
            var screen = ScreenPrefab(n).GetComponent<ScreenController>();
            return new[] { screen.m_LeftScreenNo, screen.m_RightScreenNo, screen.m_BackScreenNo, screen.m_EventBackScreenNo }
                .Concat(Spots<ScreenButton>(screen.gameObject).Select(b => b.m_ScreenNo))
                .Concat(Spots<UseItemButton>(screen.gameObject).Select(k => k.m_ScreenNo))
                .Select(target => (n, target));
        });
        // The screens the scripts send by number, and the screens their buttons stand for.
        int[] sent = { 111, 112, 113, 121, 128, 137, 150, 210, 211, 215, 216, 231, 233, 255, 256, 257, 258, 259, 260,
            310, 311, 313, 315, 316, 322, 343, 344, 410, 411, 412, 415, 417, 418, 440, 442, 443, 462, 463, 473, 474,
            480, 485, 510, 511, 517, 518, 522, 561, 562, 570, 571, 572, 573, 610, 611, 613, 614, 642, 643, 668, 669 };
        // The hard-coded numbers are paired with source 0, and targets of 0 are skipped as "no
        // target". The assertion lists every (source, target) pair whose target has no prefab, so
        // a failure names the screen that points at it.
        Assert.Empty(targets.Concat(sent.Select(target => (0, target))).Where(t => t.target != 0 && ScreenPrefab(t.target) == null));
    }
}
