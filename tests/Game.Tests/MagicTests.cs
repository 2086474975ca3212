/*
 * Exercises the wand's spell menu in the running game: opening and folding it, the events and
 * locks that gate it, and choosing one of its four spells. It also covers the boards spells open
 * (teleport floors, time stop) and learning each spell from a book or puzzle board. Tests continue
 * a save with chosen events on through ContinueOn, which waits for the first screen and for the
 * move lock to drop. They then call button handlers directly and advance time with Host.RunFrame
 * and Host.RunSeconds, asserting on ApplicationController statics, PlayerPrefs keys, sprite and
 * texture names and the last sound clip.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using Xunit;

public class MagicTests : GameTest
{
    /// <summary>
    /// The game's statics outlive a test as they would a process; each test starts unlocked.
    /// </summary>
    static UIController Ui => UI.GetComponent<UIController>();
    static GameObject MagicObj => GameObject.FindWithTag("MagicButton");
    static MagicButtonObj Magic => MagicObj.GetComponent<MagicButtonObj>();
    /// <summary>
    /// Each spell button is found by child name under the magic button, so all four spell
    /// properties share this lookup.
    /// </summary>
    static T Spell<T>(string name) where T : Component => MagicObj.transform.Find(name).GetComponent<T>();
    static FireMagicButton Fire => Spell<FireMagicButton>("FireMagicButton");
    static ShuriMagicButton Shuri => Spell<ShuriMagicButton>("ShuriMagicButton");
    static IdoMagicButton Ido => Spell<IdoMagicButton>("IdoMagicButton");
    static TokiMagicButton Toki => Spell<TokiMagicButton>("TokiMagicButton");
    static GameObject Items => GameObject.FindWithTag("ItemController");
    static GameObject PanelWall => GameObject.FindWithTag("PanelWall");
    /// <summary>
    /// Tests read this icon's texture name to tell a usable wand ("magic_icon") from a grey one,
    /// and its localScale.x to see the tutorial pulse.
    /// </summary>
    static Transform WandIcon => Items.transform.Find("ItemCamera/GrpItemSlot/item_wandImage");
    /// <summary>
    /// Only the clip last set on the mixer's AudioSource is visible, so each sound assertion must
    /// follow the call that plays it.
    /// </summary>
    static string Sound => GameObject.FindWithTag("AudioMixerController").GetComponent<AudioSource>().clip.name;
    /// <summary>
    /// Boards are found by prefab name plus "(Clone)" under itemCanvasParent; the result is null
    /// once the board is destroyed.
    /// </summary>
    static Transform ItemBoard(string name) => Ui.itemCanvasParent.Find(name + "(Clone)");
    /// <summary>
    /// FindObjectOfType returns null when no active object of the type exists, which the
    /// Assert.Null checks on boards and animations rely on.
    /// </summary>
    static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

    /// <summary>
    /// The errors are joined into the failure message so a failing test shows what was logged.
    /// </summary>
    static void NoErrors() => Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));

    static bool Spawned(string effect)
    {
        // Pooled effects stay in the pool as children after they end, so only an active clone
        // counts as spawned.
        Transform t = PoolManager.Pools["Effect"].transform.Find(effect + "(Clone)");
        return t != null && t.gameObject.activeSelf;
    }

    /// <summary>
    /// Continues a save on the given floor with the given events ON, and waits for the first screen.
    /// </summary>
    static void ContinueOn(int floor, params int[] events)
    {
        // Writes a save with no items, waits for the first screen, runs a frame, then waits out
        // the move lock so tests start after the arrival.
        SaveGame(floor, events);
        ContinueGame();
        RunUntil(() => ApplicationController.nowScreenNo != 0);
        Host.RunFrame();
        RunUntil(() => !ApplicationController.onMoveLock);
    }

    static void Continue(params int[] events) => ContinueOn(Const.Floor.FLOOR_OKUJO, events);

    static void GoTo(int screen) => Walk(screen);

    static void OpenMenu()
    {
        // Waits 0.4 seconds for the buttons to fan out; it fails unless the wand is usable and no
        // lock is held.
        Magic.OnMagicButton();
        Host.RunSeconds(0.4f);
        Assert.True(Fire.gameObject.activeSelf);
    }

    [Fact]
    public void WandMenuFansOutAndFoldsClearingTheSelection()
    {
        // Event 14 is the one the fire book turns on later in this file.
        Continue(3, 14);
        Assert.Equal("magic_icon", WandIcon.GetComponent<MeshRenderer>().material.mainTexture.name);

        Magic.OnMagicButton();
        Host.RunFrame();
        Magic.OnMagicButton();          // ignored while the buttons move
        Host.RunSeconds(0.4f);
        // After fanning out, fire, time, repair and teleport stand at y -156, -56, 44 and 144: 100
        // apart.
        Assert.Equal(new[] { -156f, -56f, 44f, 144f }, new[] { Fire, (Component)Toki, Shuri, Ido }
            .Select(b => b.transform.localPosition.y));
        Assert.True(Ido.gameObject.activeSelf);

        // Tapping the wand again folds the buttons and drops the selected spell.
        Fire.OnFireMagicButton();
        Magic.OnMagicButton();
        // Folding clears the selected fire spell along with hiding the buttons.
        Host.RunSeconds(0.4f);
        Assert.False(Fire.gameObject.activeSelf);
        Assert.False(ApplicationController.selectMagic[Const.Magic.FIRE]);

        // A screen change folds it too.
        OpenMenu();
        Fire.OnFireMagicButton();
        // A screen change folds the menu with no extra wait.
        GoTo(110);
        Assert.False(Fire.gameObject.activeSelf);
        Assert.False(ApplicationController.selectMagic[Const.Magic.FIRE]);

        // A board closes it at once.
        OpenMenu();
        Fire.OnFireMagicButton();
        // UnDispMagicButton folds at once, without running any frames.
        UI.SendMessage("UnDispMagicButton");
        Assert.False(Fire.gameObject.activeSelf);
        Assert.False(ApplicationController.selectMagic[Const.Magic.FIRE]);

        // Opening the menu closes an open zoom board and returns its item to the collected state.
        ApplicationController.itemInfo[Const.Item.MAKI] = Const.ItemInfo.ZOOM_ITEM;
        // A zoom board is built by hand with MAKI set to ZOOM_ITEM and the game buttons hidden.
        // Opening the menu must destroy that board, save MAKI as GET_ITEM, show the buttons and
        // still fan out.
        GameObject zoom = Scenes.Obj("ZoomItemBoard", null, "ZoomItemBoard");
        Ui.m_GameButtonGroupObj.SetActive(false);
        Magic.OnMagicButton();
        Host.RunSeconds(0.4f);
        Assert.True(zoom == null);
        Assert.Equal(Const.ItemInfo.GET_ITEM, PlayerPrefs.GetInt("ItemInfo" + Const.Item.MAKI));
        Assert.True(Ui.m_GameButtonGroupObj.activeSelf);
        Assert.True(Fire.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void WandMenuIgnoresTapsBeforeTheWandAndUnderTheLocks()
    {
        Continue();
        // With no events on, the icon is grey and a tap opens nothing.
        Assert.Equal("magic_icon_grey", WandIcon.GetComponent<MeshRenderer>().material.mainTexture.name);
        Magic.OnMagicButton();
        Host.RunSeconds(0.4f);
        Assert.False(Fire.gameObject.activeSelf);

        ApplicationController.SaveEventInfoProc(3);
        // Event 3 is now on, but a tap during the camera move is dropped. The menu stays closed
        // even after the lock releases, so a tap is not queued.
        PanelWall.SendMessage("OnLeftButton");          // the camera move holds the move lock
        Host.RunFrame();
        Assert.True(ApplicationController.onMoveLock);
        Magic.OnMagicButton();
        RunUntil(() => !ApplicationController.onMoveLock);
        Assert.False(Fire.gameObject.activeSelf);

        // The timeline lock blocks the tap as well; once it ends, OpenMenu succeeds, showing event
        // 3 alone enables the menu.
        UI.SendMessage("StartTimeLine");
        Magic.OnMagicButton();
        Host.RunSeconds(0.4f);
        Assert.False(Fire.gameObject.activeSelf);
        UI.SendMessage("EndTimeLine");
        OpenMenu();
    }

    [Fact]
    public void TutorialsPulseTheWandUntilTheSpellIsUsedOrTheScreenLeft()
    {
        ContinueOn(Const.Floor.FLOOR_5F, 3, Const.EventInfo.DOOR_UNLOCK, 14, 18, 61, 64);
        GoTo(201);
        Host.RunSeconds(0.3f);
        // On screen 201 the icon pulses; 0.3 seconds in, its scale exceeds 1.05.
        Assert.True(WandIcon.localScale.x > 1.05f);

        // Opening the menu stops the pulse and points at the fire button; selecting it moves
        // the pointer on to the torch.
        Magic.OnMagicButton();
        // Opening the menu drops the pulse to scale 1 at once, before any frame runs.
        Assert.Equal(1f, WandIcon.localScale.x);
        Host.RunSeconds(0.4f);
        GameObject tap = Fire.m_TapImageObj;
        Assert.True(tap.activeSelf);
        Fire.OnFireMagicButton();
        // Selecting fire moves the pointer to x -360.
        Assert.Equal(-360f, tap.transform.localPosition.x);

        // Lighting the torch ends the tutorial: the pointer goes, and folding does not pulse again.
        Find<Screen201>().OnTaimatsuButton();
        Host.RunFrame();
        Assert.False(tap.activeSelf);
        Magic.OnMagicButton();
        // The 0.6-second wait after folding gives the pulse time to return, and the assertion
        // shows it does not.
        Host.RunSeconds(0.6f);
        Assert.Equal(1f, WandIcon.localScale.x);

        // The repair tutorial pulses on 546 (2F, by teleport) and stops when the player leaves.
        OpenMenu();
        Ido.OnIdoMagicButton();
        Host.RunFrame();
        // Teleport to 2F through the floor board, then Arrive waits for screen 500.
        ItemBoard("MoveFloorBoard").GetComponent<MoveFloorBoard>().On2FButton();
        Arrive(500);
        GoTo(546);
        Host.RunSeconds(0.3f);
        Assert.True(WandIcon.localScale.x > 1.05f);
        OpenMenu();
        Assert.True(Shuri.m_TapImageObj.activeSelf);
        GoTo(541);
        Host.RunSeconds(0.3f);
        // Leaving 546 for 541 stops the pulse and hides the repair pointer.
        Assert.Equal(1f, WandIcon.localScale.x);
        Assert.False(Shuri.m_TapImageObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void SpellsSelectOnlyOnceLearntOneAtATime()
    {
        Continue(3, 14, 64);
        OpenMenu();
        // Teleport and time are shown grey, with the cross image on teleport, while fire shows its
        // colored icon without the cross.
        Assert.Equal("ido_icon_grey", Ido.m_IdoMagicButtonIconImage.sprite.name);
        Assert.True(Ido.m_BatsuImageObj.activeSelf);
        Assert.Equal("toki_icon_grey", Toki.m_TokiMagicButtonIconImage.sprite.name);
        Assert.Equal("fire_icon", Fire.m_FireMagicButtonIconImage.sprite.name);
        Assert.False(Fire.m_BatsuImageObj.activeSelf);

        // Teleport and time are not learnt yet: nothing happens.
        Ido.OnIdoMagicButton();
        Toki.OnTokiMagicButton();
        Host.RunFrame();
        // selectMagic holds four flags; the asserts below show index 2 is repair and index 3 is
        // teleport.
        Assert.Equal(new[] { false, false, false, false }, ApplicationController.selectMagic);
        // Refused spells add no board under itemCanvasParent.
        Assert.Empty(Ui.itemCanvasParent.Cast<Transform>());

        Fire.OnFireMagicButton();
        Assert.True(ApplicationController.selectMagic[Const.Magic.FIRE]);
        Assert.True(Fire.m_FireMagicButtonIconImageObj.GetComponent<UIShiny>().play);
        // A selected spell's icon shines and grows to scale 1.2; losing the selection sets both
        // back.
        Assert.Equal(1.2f, Fire.m_IconObj.transform.localScale.x);

        // Repair takes over from fire.
        Shuri.OnShuriMagicButton();
        Assert.Equal(new[] { false, false, true, false }, ApplicationController.selectMagic);
        Assert.False(Fire.m_FireMagicButtonIconImageObj.GetComponent<UIShiny>().play);
        Assert.Equal(1f, Fire.m_IconObj.transform.localScale.x);
        Assert.True(Shuri.m_ShuriMagicButtonIconImageObj.GetComponent<UIShiny>().play);

        // A second tap deselects it.
        Shuri.OnShuriMagicButton();
        Assert.False(ApplicationController.selectMagic[Const.Magic.SHURI]);
        Assert.False(Shuri.m_ShuriMagicButtonIconImageObj.GetComponent<UIShiny>().play);
        NoErrors();
    }

    [Fact]
    public void TeleportOffersTheFloorsReachedAndMovesThere()
    {
        ContinueOn(Const.Floor.FLOOR_5F, 3, 14, 18, Const.EventInfo.TOBIRA_UNLOCK);
        OpenMenu();
        Fire.OnFireMagicButton();
        Ido.OnIdoMagicButton();
        Host.RunFrame();
        // Teleport replaces the fire selection rather than joining it.
        Assert.Equal(new[] { false, false, false, true }, ApplicationController.selectMagic);
        Assert.True(Ido.m_IdoMagicButtonIconImageObj.GetComponent<UIShiny>().play);
        Transform board = ItemBoard("MoveFloorBoard").Find("BoardObj");
        // Only RF to 3F are offered with these events on; 2F and 1F stay hidden.
        Assert.Equal(new[] { true, true, true, true, false, false },
            new[] { "RF", "5F", "4F", "3F", "2F", "1F" }.Select(f => board.Find(f + "Button").gameObject.activeSelf));
        // The player marker stands at y 150 for the current floor, 5F.
        Assert.Equal(150f, board.Find("PlayerImage").localPosition.y);
        // The floor board holds the item button lock while open.
        Assert.True(ApplicationController.onItemButtonLock);

        // The current floor is ignored.
        board.parent.GetComponent<MoveFloorBoard>().On5FButton();
        // Choosing the current floor leaves the board up.
        Host.RunFrame();
        Assert.True(board.gameObject.activeSelf);

        board.parent.GetComponent<MoveFloorBoard>().OnRFButton();
        Host.RunFrame();
        // Choosing RF hides the board, spawns the light-wall effect and plays the teleport clip.
        Assert.False(board.gameObject.activeSelf);
        Assert.True(Spawned("EFF_CircularLightWall"));
        Assert.Equal("m_TeleportFloorClip", Sound);
        Host.RunSeconds(1.5f);
        // 1.5 seconds in, the in-memory floor still reads 5F; the saved floor reads rooftop only
        // after screen 120 is reached and the move lock drops.
        Assert.Equal(Const.Floor.FLOOR_5F, ApplicationController.floor);
        RunUntil(() => ApplicationController.nowScreenNo == 120 && !ApplicationController.onMoveLock);
        Assert.Equal(Const.Floor.FLOOR_OKUJO, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor));
        Assert.Null(ItemBoard("MoveFloorBoard"));
        Assert.False(ApplicationController.onItemButtonLock);
        NoErrors();
    }

    [Fact]
    public void TeleportBoardGoesOnCloseOrDeselect()
    {
        // Event 18 is the one the teleport book turns on, so teleport is usable on the rooftop.
        Continue(3, 18);
        OpenMenu();
        Ido.OnIdoMagicButton();
        Host.RunFrame();
        MoveFloorBoard board = ItemBoard("MoveFloorBoard").GetComponent<MoveFloorBoard>();
        board.OnRFButton();             // already on RF
        Host.RunFrame();
        // The rooftop button is ignored here because the save is already on the rooftop.
        Assert.True(board.transform.Find("BoardObj").gameObject.activeSelf);
        board.OnCloseButton();
        Host.RunSeconds(0.3f);
        Assert.Null(ItemBoard("MoveFloorBoard"));
        // Closing the board also deselects teleport and releases the item button lock.
        Assert.False(ApplicationController.selectMagic[Const.Magic.IDO]);
        Assert.False(ApplicationController.onItemButtonLock);

        Ido.OnIdoMagicButton();
        Host.RunFrame();
        Assert.NotNull(ItemBoard("MoveFloorBoard"));
        // A second tap on teleport deselects it and removes the board, again releasing the lock.
        Ido.OnIdoMagicButton();
        Host.RunFrame();
        Assert.Null(ItemBoard("MoveFloorBoard"));
        Assert.False(ApplicationController.onItemButtonLock);
        NoErrors();
    }

    /// <summary>
    /// The chest lock's backdrop the time stop looks up (not in the example's ItemController yet).
    /// </summary>

    /// <summary>
    /// The running chest of 3F (tagged HashiruTansu), standing where the time stop adjusts it.
    /// </summary>
    static GameObject Chest()
    {
        // Builds an object tagged HashiruTansu carrying F3HashiruTansu at x -2.235; the time stop
        // tests check it has moved from there.
        GameObject chest = Scenes.Obj("F3_hashiru_tansu", null, "HashiruTansu");
        chest.AddComponent<F3HashiruTansu>();
        chest.transform.localPosition = new Vector3(-2.235f, 0f, 2f);
        return chest;
    }

    static void StopTime()
    {
        // Needs time learnt and no lock; 1.3 seconds after selecting, the game clock is stopped.
        OpenMenu();
        Toki.OnTokiMagicButton();
        Host.RunSeconds(1.3f);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TimeStopFreezesTheGameForTwelveRealSeconds()
    {
        // The chest is built before the walk to 255 so it is in the scene when time stops there.
        ContinueOn(Const.Floor.FLOOR_5F, 3, 22, 38);
        GameObject chest = Chest();
        GoTo(255);
        GameObject knock = Find<Screen255>().m_KnockImage1Obj;
        OpenMenu();
        Toki.OnTokiMagicButton();
        Assert.True(ApplicationController.selectMagic[Const.Magic.TOKI]);
        // Selecting time hides its own button and the menu group, opens TimeStopBoard and hides
        // the knock image at once.
        Assert.False(Toki.gameObject.activeSelf);
        Assert.False(Ui.m_MenuButtonGroupObj.activeSelf);
        Assert.NotNull(ItemBoard("TimeStopBoard"));
        Assert.False(knock.activeSelf);
        Host.RunSeconds(1.3f);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotEqual(-2.235f, chest.transform.localPosition.x);
        Transform watch = ItemBoard("TimeStopBoard").Find("StopWatchObj");
        Assert.Equal(new Vector3(-210f, 400f, 0f), watch.localPosition);
        Assert.True(watch.Find("StopWatchOnImage").gameObject.activeSelf);

        // Time is stopped yet the board still runs on real seconds: at 11.3 seconds in (1.3 + 10)
        // it stays, and by 13.8 seconds (+2.5) it is gone, so it ends between them.
        Host.RunSeconds(10f);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(ItemBoard("TimeStopBoard"));
        Host.RunSeconds(2.5f);
        Assert.Null(ItemBoard("TimeStopBoard"));
        // Ending restores timeScale 1, deselects time and brings back the menu group, the knock
        // image and the back button.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ApplicationController.selectMagic[Const.Magic.TOKI]);
        Assert.True(Ui.m_MenuButtonGroupObj.activeSelf);
        Assert.True(knock.activeSelf);
        Assert.True(Find<PanelWall>().m_BackButtonObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TimeStopEndsOnClose()
    {
        Continue(3, 22, Const.EventInfo.SAVE_TAIMATSU_FIRE, 38, 97);
        Chest();
        StopTime();
        ItemBoard("TimeStopBoard").GetComponent<TimeStopBoard>().OnCloseButton();
        // Closing sets timeScale back to 1 at once; the board itself goes within 0.3 seconds.
        Assert.Equal(1f, Time.timeScale);
        Host.RunSeconds(0.3f);
        Assert.Null(ItemBoard("TimeStopBoard"));
        Assert.False(ApplicationController.selectMagic[Const.Magic.TOKI]);
        NoErrors();
    }

    [Fact]
    public void LearningTheWandFliesItsIconToTheMenu()
    {
        Continue(Const.EVENT_INFO.zyumonOpen);
        // The aura plays before the wand is taken, and taking it must end the aura.
        Assert.True(Spawned("EFF_PowerAura"));
        GoTo(121);
        Tap<GetItemButton>(p => p.m_ItemNo == Const.Item.MAGIC_WAND);
        Host.RunFrame();
        Assert.Equal(Const.ItemInfo.GET_ITEM, PlayerPrefs.GetInt("ItemInfo" + Const.Item.MAGIC_WAND));
        // Taking the wand saves it as GET_ITEM and turns on wandHikaru straight away.
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo" + Const.EVENT_INFO.wandHikaru));
        Assert.False(Spawned("EFF_PowerAura"));
        // This board lives under canvasParent, not itemCanvasParent, so ItemBoard cannot find it.
        var board = Ui.canvasParent.Find("ZoomMagicWandBoard(Clone)").GetComponent<ZoomMagicWandBoard>();
        Assert.False(Ui.m_GameButtonGroupObj.activeSelf);
        Assert.True(Items.GetComponent<ItemController>().m_ZoomItemBGObj.activeSelf);

        board.OnCloseButton();
        Host.RunSeconds(0.3f);
        Assert.True(board == null);
        Assert.True(Ui.m_GameButtonGroupObj.activeSelf);
        Assert.False(Items.GetComponent<ItemController>().m_ZoomItemBGObj.activeSelf);
        Assert.NotNull(Find<AnimeMagicWandImage>());
        // The flying icon is out and the wand icon stays grey until it lands; 1.7 seconds later
        // the icon turns usable, with the learnt clip and effect.
        Assert.Equal("magic_icon_grey", WandIcon.GetComponent<MeshRenderer>().material.mainTexture.name);
        Host.RunSeconds(1.7f);
        Assert.Null(Find<AnimeMagicWandImage>());
        Assert.Equal("magic_icon", WandIcon.GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Equal("m_MagicOboetaClip", Sound);
        Assert.True(Spawned("EFF_GetMagic"));
        NoErrors();
    }

    /// <summary>
    /// Opens a spell book from its screen and checks it is learnt the first time only.
    /// </summary>
    static void LearnFromBook<TBoard, TBook, TIcon>(int screen, System.Action open, int eventNo)
        where TBoard : Component where TBook : Component where TIcon : Component
    {
        // The event is saved and the move lock taken in the frame the book opens, before any
        // animation runs.
        GoTo(screen);
        open();
        Host.RunFrame();
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo" + eventNo));
        Assert.True(ApplicationController.onMoveLock);
        TBook book = Find<TBook>();
        Assert.False(Ui.m_GameButtonGroupObj.activeSelf);
        Host.RunSeconds(0.4f);
        // Host.Triggers lists what was set on the book's Animator: exactly one OpenBook trigger.
        Assert.Equal(new[] { "OpenBook" }, Host.Triggers(book.GetComponent<Animator>()));
        book.SendMessage("OpenBook");       // the animation's event
        Assert.Equal("m_BookTurnPageClip", Sound);
        Host.RunSeconds(1f);
        // One second after the page turns, the lock is released and the spell's flying icon
        // exists; two seconds later it is gone and the learnt effect plays.
        Assert.False(ApplicationController.onMoveLock);
        Assert.NotNull(Find<TIcon>());
        Host.RunSeconds(2f);
        Assert.Null(Find<TIcon>());
        Assert.True(Spawned("EFF_GetMagic"));

        Find<TBoard>().SendMessage("OnCloseButton");
        Host.RunSeconds(0.3f);
        // Closing the board removes both board and book.
        Assert.Null(Find<TBoard>());
        Assert.Null(Find<TBook>());
        Assert.True(Ui.m_GameButtonGroupObj.activeSelf);

        // Read again: the book opens, but nothing flies.
        open();
        Host.RunSeconds(1.5f);
        Assert.NotNull(Find<TBook>());
        Assert.Null(Find<TIcon>());
    }

    [Fact]
    public void LearningFireAndTeleportFromTheirBooks()
    {
        ContinueOn(Const.Floor.FLOOR_5F, 3, Const.EventInfo.NEZUMI_ADVICE, Const.EventInfo.IBARA_VANISH);
        // Fire is learnt from the door on 5F screen 255 (event 14); the board LearnFromBook
        // reopened at its end is closed next.
        LearnFromBook<ZoomBookOfFireBoard, ItemBookOfFire, AnimeFireImage>(255, () => Find<Screen255>().OnDoorButton(), 14);
        Find<ZoomBookOfFireBoard>().OnCloseButton();
        Host.RunSeconds(0.3f);
        // Down the stairs past the burnt thorns to 4F, where the teleport book is.
        GoTo(210);
        // The thorns are gone with IBARA_VANISH on, so the door on 210 leads down to screen 300.
        Find<Screen210>().OnDoorButton();
        Arrive(300);
        // Teleport is learnt from the book on 4F screen 349 (event 18).
        LearnFromBook<ZoomBookOfTeleportBoard, ItemBookOfTeleport, AnimeIdoImage>(349, () => Find<Screen349>().OnBookButton(), 18);
        Find<ZoomBookOfTeleportBoard>().OnCloseButton();
        Host.RunSeconds(0.3f);
        OpenMenu();
        Fire.OnFireMagicButton();
        Assert.True(ApplicationController.selectMagic[Const.Magic.FIRE]);
        NoErrors();
    }

    static void Seed(int slot, int item)
    {
        // Writes a held item straight into PlayerPrefs; slot 0 goes under "Item1".
        PlayerPrefs.SetInt("Item" + (slot + 1), item);
        PlayerPrefs.SetInt("ItemInfo" + item, Const.ItemInfo.GET_ITEM);
    }

    /// <summary>
    /// Goes to the book on 4F, opens it and selects the gear part over it.
    /// </summary>
    static ShikakeBookOfTimeBoard OpenTimeBook()
    {
        // Select(1) selects the item in the first slot, the seeded gear part, while the board is
        // open.
        GoTo(320);
        Find<Screen320>().OnBookButton();
        Host.RunFrame();
        Select(1);
        return ItemBoard("ShikakeBookOfTimeBoard").GetComponent<ShikakeBookOfTimeBoard>();
    }

    [Fact]
    public void LearningTimeByFittingTheGearPart()
    {
        Seed(0, Const.Item.HAGURUMA_PARTS);
        ContinueOn(Const.Floor.FLOOR_4F, 3, 17);
        var book = OpenTimeBook();
        // Each entry is the gear in that slot and 9 marks the empty one. Pairs of taps lift and
        // drop: 2 then 1 gives {0,9,1,2}, 3 then 2 gives {0,1,9,2}, 4 then 3 gives {0,1,2,9}.
        Assert.Equal(new[] { 9, 0, 1, 2 }, ApplicationController.shikakeHagurumaSlot);
        Assert.Equal("lock", book.transform.Find("LockImageObj").GetComponent<Image>().sprite.name);
        book.OnButton2(); book.OnButton1();
        book.OnButton3(); book.OnButton2();
        book.OnButton4(); book.OnButton3();
        Assert.Equal(new[] { 0, 1, 2, 9 }, ApplicationController.shikakeHagurumaSlot);

        // With slot 4 empty, tapping it places the selected part. This turns on JIKEN_HARI_STATUS,
        // deletes the part, saves Item1 as 99, unlocks the book and hides its close button.
        book.OnButton4();
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo" + Const.EventInfo.JIKEN_HARI_STATUS));
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.HAGURUMA_PARTS]);
        Assert.Equal(99, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1));
        Assert.Equal("unlock", book.transform.Find("LockImageObj").GetComponent<Image>().sprite.name);
        Assert.False(book.transform.Find("CloseButton").gameObject.activeSelf);
        Host.RunSeconds(1.1f);
        Assert.Equal(new[] { "OpenBook" }, Host.Triggers(Find<AnimeBookOfTime>().GetComponent<Animator>()));
        Assert.Equal("m_TokeiHonHagurumaClip", Sound);
        Host.RunSeconds(3f);
        // The close button comes back about four seconds later, with the move lock released and
        // the time icon flying.
        Assert.True(book.transform.Find("CloseButton").gameObject.activeSelf);
        Assert.False(ApplicationController.onMoveLock);
        Assert.NotNull(Find<AnimeTimeImage>());
        Host.RunSeconds(2f);
        Assert.True(Spawned("EFF_GetMagic"));

        book.OnCloseButton();
        Host.RunSeconds(0.3f);
        Assert.Null(Find<AnimeBookOfTime>());
        OpenMenu();
        Toki.OnTokiMagicButton();
        Assert.True(ApplicationController.selectMagic[Const.Magic.TOKI]);
        NoErrors();
    }

    [Fact]
    public void TimeBookGearsMoveOnlyToSlotsAtOrAfterTheirOwn()
    {
        Seed(0, Const.Item.HAGURUMA_PARTS);
        ContinueOn(Const.Floor.FLOOR_4F, 3);
        GoTo(320);
        Find<Screen320>().OnBookButton();
        Host.RunFrame();
        Assert.Null(ItemBoard("ShikakeBookOfTimeBoard"));       // not before the 4F torch (17)
        ApplicationController.SaveEventInfoProc(17);
        var book = OpenTimeBook();
        int[] start = { 9, 0, 1, 2 };

        book.OnButton1();                   // an empty slot with nothing lifted
        book.OnButton4(); book.OnButton2(); // gear 3 cannot go down to slot 2
        book.OnButton4();                   // put back
        book.OnButton2(); book.OnButton4(); // gear 1 cannot swap with gear 3 (3 is above slot 2)
        book.OnButton2();
        // Every lift and drop above was refused or put back, so the slots still read {9,0,1,2}.
        Assert.Equal(start, ApplicationController.shikakeHagurumaSlot);

        book.OnButton2(); book.OnButton3(); // gear 1 swaps with gear 2
        Assert.Equal(new[] { 9, 1, 0, 2 }, ApplicationController.shikakeHagurumaSlot);

        // The selected part does nothing while slot 4 holds a gear.
        book.OnButton4(); book.OnButton4();
        // With slot 4 holding a gear, tapping it with the part selected leaves the event OFF and
        // the part still selected.
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[Const.EventInfo.JIKEN_HARI_STATUS]);
        Assert.Equal(Const.ItemInfo.SELECT_ITEM, ApplicationController.itemInfo[Const.Item.HAGURUMA_PARTS]);
        NoErrors();
    }

    static ShikakeBookofRepairBoard OpenRepairBook()
    {
        // The repair book is on 2F screen 541.
        GoTo(541);
        Find<Screen541>().OnBookButton();
        Host.RunFrame();
        return ItemBoard("ShikakeBookofRepairBoard").GetComponent<ShikakeBookofRepairBoard>();
    }

    static void Press(ShikakeBookofRepairBoard book, string code)
    {
        // Each 'L' or 'R' taps that button, with 0.15 seconds between taps.
        foreach (char c in code)
        {
            if (c == 'L') book.OnButtonL(); else book.OnButtonR();
            Host.RunSeconds(0.15f);
        }
    }

    [Fact]
    public void LearningRepairByTheLeftRightCode()
    {
        ContinueOn(Const.Floor.FLOOR_2F, 3, Const.EventInfo.CLASSIC_HARI_STATUS);
        var book = OpenRepairBook();
        Press(book, "LLRLRLL");             // only the last five count
        // OK with the right code saves SHINO_HARI_STATUS and both barrel statuses as
        // KOWARETA_MAKI_ARI. It unlocks the book, hides the buttons and holds the move lock until
        // the book animation ends about two seconds later.
        book.OnOKButton();
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo" + Const.EventInfo.SHINO_HARI_STATUS));
        Assert.Equal(Const.TaruStatus.KOWARETA_MAKI_ARI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruHidariStatus));
        Assert.Equal(Const.TaruStatus.KOWARETA_MAKI_ARI, PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruMigiStatus));
        Assert.Equal("unlock", book.transform.Find("LockImageObj").GetComponent<Image>().sprite.name);
        Assert.False(book.transform.Find("GrpButtonObj").gameObject.activeSelf);
        Assert.True(ApplicationController.onMoveLock);
        Host.RunSeconds(1.1f);
        Assert.Equal(new[] { "OpenBook" }, Host.Triggers(Find<AnimeBookOfRepair>().GetComponent<Animator>()));
        Host.RunSeconds(1f);
        Assert.False(ApplicationController.onMoveLock);
        Assert.NotNull(Find<AnimeShuriImage>());
        Host.RunSeconds(2f);
        Assert.True(Spawned("EFF_GetMagic"));

        book.OnCloseButton();
        Host.RunSeconds(0.3f);
        OpenMenu();
        Shuri.OnShuriMagicButton();
        Assert.True(ApplicationController.selectMagic[Const.Magic.SHURI]);
        NoErrors();
    }

    [Fact]
    public void RepairBookRefusesAWrongCodeAndAnyCodeBeforeItsClue()
    {
        ContinueOn(Const.Floor.FLOOR_2F, 3);
        var book = OpenRepairBook();
        // RLRLL is the same five the other test's LLRLRLL ends in, so here only the unset clue
        // refuses it.
        Press(book, "RLRLL");
        book.OnOKButton();                  // the clue (63) is not found yet: refused and cleared
        Assert.Equal("m_LockKeyClip", Sound);
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS]);

        ApplicationController.SaveEventInfoProc(Const.EventInfo.CLASSIC_HARI_STATUS);
        book.OnOKButton();
        // After the refusal the entry starts again: RLRLR is wrong, so the event stays OFF and the
        // lock stays shut.
        Press(book, "RLRLR");
        book.OnOKButton();
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS]);
        Assert.Equal("lock", book.transform.Find("LockImageObj").GetComponent<Image>().sprite.name);

        Press(book, "RLRLL");
        // The right five presses, with the clue now on, are accepted.
        book.OnOKButton();
        Assert.Equal(Const.EventInfo.ON, ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS]);
        NoErrors();
    }
}
