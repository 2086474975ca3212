using System.Linq;
using UnityEngine;
using Xunit;
using Item = Const.Item;
using State = Const.ItemInfo;

public class ItemTests : GameTest
{
    static GameObject ItemObj => GameObject.FindWithTag("ItemController");
    static ItemController Items => ItemObj.GetComponent<ItemController>();
    static GameObject Board => GameObject.FindWithTag("ZoomItemBoard");
    static int[] Table => ApplicationController.itemTBL;
    static int Info(int item) => ApplicationController.itemInfo[item];
    static int SavedInfo(int item) => PlayerPrefs.GetInt("ItemInfo" + item, -1);
    static int Saved(int slot) => PlayerPrefs.GetInt("Item" + (slot + 1), -1);
    static string[] Models(GameObject parent) => parent.transform.Cast<Transform>().Select(t => t.name).ToArray();
    static string[] SlotModels(int slot) => Models(Items.m_ItemSlot[slot]);
    static bool FrameOn(int slot) => ItemObj.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage" + (slot + 1))
        .GetComponent<MeshRenderer>().material.color.g < 0.5f;
    static bool GameButtons => UI.GetComponent<UIController>().m_GameButtonGroupObj.activeSelf;

    static void NewGame()
    {
        Boot();
        UI.SendMessage("StartNewGame");
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Host.RunSeconds(1f);
    }

    /// <summary>
    /// Continues a save that holds the given items (GET_ITEM) in slots 1, 2, ...
    /// </summary>
    static void Continue(params int[] items) => Continue(null, items);

    /// <summary>
    /// The same, with more placed in the game scene once it is built.
    /// </summary>
    static void Continue(System.Action<RoomController> room, params int[] items)
    {
        SaveGame(Const.Floor.FLOOR_OKUJO, new int[0], items);
        Boot();
        if (room != null)
        {
            Scenes.RegisterGame(room);
        }
        UI.SendMessage("StartLoadGame");
        RunUntil(() => ApplicationController.nowScreenNo == 120);
        Host.RunSeconds(1f);
    }

    static void Get(int item) => ItemObj.SendMessage("GetItem", item);

    /// <summary>
    /// Picks up each item and closes its board, as the player would.
    /// </summary>
    static void GetEach(params int[] items)
    {
        foreach (int item in items)
        {
            Get(item);
            Host.RunFrame();
            CloseBoard();
        }
    }

    static void Tap(int slot) => new System.Action[]
    {
        Items.OnItemButton1, Items.OnItemButton2, Items.OnItemButton3,
        Items.OnItemButton4, Items.OnItemButton5, Items.OnItemButton6,
    }[slot]();

    static void CloseBoard()
    {
        Board.GetComponent<ZoomItemBoard>().OnCloseButton();
        RunUntil(() => Board == null);
    }

    [Fact]
    public void PickingUpTakesTheFirstEmptySlotSavesItAndShowsItOnTheBoard()
    {
        NewGame();
        GameObject room = GameObject.FindWithTag("RoomController");
        GameObject pickup = Scenes.Path(room.transform.Find("FloorRF").gameObject, "get_item_kumonosu");
        room.GetComponent<RoomController>().m_GetItemObj[Item.KUMONOSU] = pickup;

        Get(Item.KUMONOSU);
        Host.RunFrame();

        Assert.False(pickup.activeSelf);
        Assert.True(ItemObj.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { Item.KUMONOSU, 99, 99, 99, 99, 99 }, Table);
        Assert.Equal(Item.KUMONOSU, Saved(0));
        Assert.Equal(new[] { "item6(Clone)" }, SlotModels(0));
        Assert.Equal("ZoomItemBoard(Clone)", Board.name);
        Assert.True(Board.transform.Find("GetItemText").gameObject.activeSelf);
        Assert.Equal(new[] { "item6(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.True(Items.m_ZoomItemBGObj.activeSelf);
        Assert.False(GameButtons);
        Assert.Equal(State.ZOOM_ITEM, SavedInfo(Item.KUMONOSU));

        CloseBoard();
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.KUMONOSU));
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.False(Items.m_ZoomItemBGObj.activeSelf);
        Assert.True(GameButtons);

        // The next item goes to the second slot, saved under Item2.
        Get(Item.MAKI);
        Host.RunFrame();
        Assert.Equal(Item.MAKI, Table[1]);
        Assert.Equal(Item.MAKI, Saved(1));
        Assert.Equal(99, Saved(2));
        Assert.Single(GameObject.FindGameObjectsWithTag("ZoomItemBoard"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StacksCountUpInOneSlotTheWateringCanReplacesItsSlotAndAFullInventoryKeepsNoSlot()
    {
        NewGame();
        GetEach(Item.TANKEN1, Item.MIZUSASHI, Item.TANKEN2, Item.MIZUSASHI_MIZUARI);

        Assert.Equal(new[] { Item.TANKEN_STATUS, Item.MIZUSASHI_MIZUARI, 99, 99, 99, 99 }, Table);
        Assert.Equal(2, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TankenCount, -1));
        Assert.Equal(new[] { "item31(Clone)", "item32(Clone)" }, SlotModels(0));
        Assert.Equal(new[] { "item24(Clone)" }, SlotModels(1));
        Assert.Equal(Item.MIZUSASHI_MIZUARI, Saved(1));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.MIZUSASHI));

        GetEach(Item.MAKI, Item.TARU, Item.CHEESE, Item.KUMONOSU);
        Get(Item.HONE);
        Host.RunFrame();
        Assert.Equal(new[] { Item.MAKI, Item.TARU, Item.CHEESE, Item.KUMONOSU }, Table.Skip(2));
        Assert.DoesNotContain(Item.HONE, Table);
        Assert.Equal(State.ZOOM_ITEM, SavedInfo(Item.HONE));
        Assert.Equal(new[] { "item15(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SelectingLightsOnlyThatFrameAndIsIgnoredWhenEmptyOrLocked()
    {
        Continue(Item.MAKI, Item.KUMONOSU);

        Tap(0);
        Assert.True(FrameOn(0));
        Assert.Equal(State.SELECT_ITEM, SavedInfo(Item.MAKI));

        Tap(1);
        Assert.Equal(new[] { false, true, false, false, false, false }, Enumerable.Range(0, 6).Select(FrameOn));
        Assert.Equal(State.GET_ITEM, Info(Item.MAKI));
        Assert.Equal(State.SELECT_ITEM, SavedInfo(Item.KUMONOSU));

        Tap(2);
        Assert.True(FrameOn(1));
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
        PlayerPrefs.SetInt("EventInfo3", Const.EventInfo.ON);
        Continue(Item.MAKI);
        var magic = (MagicButtonObj)Object.FindObjectOfType(typeof(MagicButtonObj));

        Tap(0);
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
        Get(Item.HONE);
        Host.RunFrame();
        Assert.Single(GameObject.FindGameObjectsWithTag("ZoomItemBoard"));
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.MAKI));
        Assert.False(FrameOn(0));

        magic.OnMagicButton();
        Host.RunFrame();
        Assert.Null(Board);
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.HONE));
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.True(GameButtons);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UsingUpEmptiesTheSlotAndAStackOnlyAtZero()
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, 2);
        Continue(Item.MAKI, Item.TANKEN_STATUS);

        ItemObj.SendMessage("DeleteItem", Item.TANKEN1);
        Host.RunFrame();
        Assert.Equal(1, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TankenCount, -1));
        Assert.Equal(Item.TANKEN_STATUS, Saved(1));
        Assert.Equal(new[] { "item31(Clone)" }, SlotModels(1));

        ItemObj.SendMessage("DeleteItem", Item.TANKEN2);
        ItemObj.SendMessage("DeleteItem", Item.MAKI);
        Host.RunFrame();
        Assert.Equal(0, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TankenCount, -1));
        Assert.Equal(new[] { 99, 99 }, new[] { Saved(0), Saved(1) });
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.TANKEN_STATUS));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.MAKI));
        Assert.Empty(SlotModels(0));
        Assert.Empty(SlotModels(1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChangePutUseAndGetAgainDoTheirWorkWhenSent()
    {
        Continue(Item.TOBIRA_MEDAMA_ISHI, Item.HONE, Item.MAKI);
        Tap(2);

        ItemObj.SendMessage("ChangeItem", new ChangeItemInfo { beforeItemNo = Item.TOBIRA_MEDAMA_ISHI, afterItemNo = Item.TOBIRA_MEDAMA });
        ItemObj.SendMessage("ChangeZoomItemProc", Item.TOBIRA_MEDAMA);
        Host.RunFrame();
        Assert.Equal(Item.TOBIRA_MEDAMA, Saved(0));
        Assert.Equal(new[] { "item19(Clone)" }, SlotModels(0));
        Assert.Equal(new[] { "item19(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.Equal(State.DELETE_ITEM, SavedInfo(Item.TOBIRA_MEDAMA_ISHI));
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.TOBIRA_MEDAMA));
        Assert.False(FrameOn(2));

        Tap(1);
        ItemObj.SendMessage("UseItem", Item.HONE);
        Assert.False(FrameOn(1));
        Assert.Equal(State.SELECT_ITEM, Info(Item.HONE));

        ItemObj.SendMessage("PutItem", Item.HONE);
        Host.RunFrame();
        Assert.Equal(99, Saved(1));
        Assert.Empty(SlotModels(1));
        Assert.Equal(State.PUT_ITEM, SavedInfo(Item.HONE));

        ItemObj.SendMessage("GetAgainItem", Item.HONE);
        Assert.Equal(Item.HONE, Saved(1));
        Assert.Equal(State.GET_ITEM, SavedInfo(Item.HONE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnteringPlayShowsPickupsOnlyWhileNotTakenAndSetItemsByTheirEvent()
    {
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
        NewGame();
        GameObject.FindWithTag("RoomController").SendMessage("MoveFloor", Const.Floor.FLOOR_3F);
        Host.RunSeconds(1f);
        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 457);
        Host.RunFrame();
        var screen = (Screen457)Object.FindObjectOfType(typeof(Screen457));

        screen.OnMemoButton();
        Host.RunFrame();
        var memo = Board.GetComponent<ZoomMemoBoard>();
        Assert.NotNull(memo);
        Assert.Equal("m_OpenMemoClip", GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>().clip.name);
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo35", -1));
        Assert.Equal(new[] { "item10(Clone)" }, Models(Items.m_ZoomItemSlot));
        Assert.False(GameButtons);

        memo.OnCloseButton();
        RunUntil(() => memo == null && !ApplicationController.onMoveLock);
        Assert.Empty(Models(Items.m_ZoomItemSlot));
        Assert.True(GameButtons);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ContinueRebuildsStacksByTheirCount()
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, 2);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, 3);
        Continue(Item.TSUKI_PARTS_STATUS, Item.HONE, Item.TANKEN_STATUS);

        Assert.Equal(new[] { "item11(Clone)", "item12(Clone)" }, SlotModels(0));
        Assert.Equal(new[] { "item15(Clone)" }, SlotModels(1));
        Assert.Equal(new[] { "item31(Clone)", "item32(Clone)", "item33(Clone)" }, SlotModels(2));
        Assert.Empty(SlotModels(3));
        Assert.Equal(2, ApplicationController.tsukiPartsCount);
        Assert.Empty(Host.Errors);
    }
}
