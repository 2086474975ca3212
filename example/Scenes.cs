// The host's part of the start: what Unity's scenes and prefabs would hold. It builds the first
// scene, registers the game scene, the screen prefabs and blank placeholder art, and nothing else.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The lock icon: an Image swapped between its locked and unlocked sprites, with its sound.
    /// </summary>
    public static GameObject LockImage(GameObject parent)
    {
        GameObject lockImage = Ui("LockImageObj", parent);
        With<LockImageObj>(lockImage, c =>
        {
            c.m_LockImage = lockImage.AddComponent<Image>();
            c.m_LockSprite = new Sprite { name = "lock" };
            c.m_UnLockSprite = new Sprite { name = "unlock" };
            c.m_AudioSource = Audio(lockImage);
        });
        return lockImage;
    }

    /// <summary>
    /// Makes each missing object along a slash path under root, and returns the last one.
    /// </summary>
    public static GameObject Path(GameObject root, string path)
    {
        GameObject current = root;
        foreach (string part in path.Split('/'))
        {
            Transform child = current.transform.Find(part);
            current = child != null ? child.gameObject : Obj(part, current);
        }
        return current;
    }

    static T With<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    static AudioSource Audio(GameObject go) => go.AddComponent<AudioSource>();

    /// <summary>
    /// Gives every AudioClip field of a component its own blank clip named after the field.
    /// </summary>
    static void BlankClips(Component component)
    {
        foreach (var field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(component, new AudioClip { name = field.Name });
            }
        }
    }

    /// <summary>
    /// The first scene: the objects that persist across scene loads.
    /// </summary>
    public static void BuildBoot()
    {
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(camera);

        GameObject app = Obj("ApplicationController", null, "ApplicationController");
        app.SetActive(false);
        With<ApplicationController>(app, c => c.m_DebugObj = Obj("DebugObj", app));
        app.SetActive(true);

        GameObject audio = Obj("AudioMixerController", null, "AudioMixerController");
        audio.SetActive(false);
        With<AudioMixerController>(audio, c => { c.m_AudioSource = Audio(audio); BlankClips(c); });
        audio.SetActive(true);

        GameObject gameplay = Obj("GameplayController", null, "GameController");
        gameplay.SetActive(false);
        With<GameplayController>(gameplay, c => { c.m_AudioSource = Audio(gameplay); BlankClips(c); });
        gameplay.SetActive(true);

        GameObject items = BuildItemController();
        GameObject ui = BuildUIController();
        UIController uiController = ui.GetComponent<UIController>();
        BuildItems(items, uiController);
        BuildMagic(ui.transform.Find("Canvas/GameObj/MagicButtonObj").gameObject, uiController);
        BuildHints(uiController);
        BuildAds(uiController);
        items.SetActive(true);
        ui.SetActive(true);

        GameObject fade = Obj("FadeObj", null, "FadeObj");
        Obj("EscapeFlashImage", fade).AddComponent<Image>().gameObject.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(fade);
    }

    static GameObject BuildItemController()
    {
        GameObject root = Obj("ItemController", null, "ItemController");
        root.SetActive(false);
        Audio(root);
        GameObject itemCamera = Path(root, "ItemCamera");
        itemCamera.AddComponent<Camera>();
        GameObject slotGroup = Path(root, "ItemCamera/GrpItemSlot");
        var slots = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Path(root, "ItemCamera/GrpItemSlot/GrpItemBG/itemBG" + (i + 1));
            Path(root, "ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage" + (i + 1)).AddComponent<MeshRenderer>();
            slots[i] = Path(root, "ItemCamera/GrpItemSlot/GrpItemSlots/itemSlot" + (i + 1));
        }
        Path(root, "ItemCamera/GrpItemSlot/item_wandImage").AddComponent<MeshRenderer>();
        Path(root, "ItemBGCanvas/DarkImage");
        Path(root, "ItemBGCanvas/DarkSpotImage");
        Path(root, "ItemBGCanvas/DarkSpotImage2");
        // The running chest's board background: the boards that use it show it.
        Path(root, "ItemBGCanvas/ShikakeTansuBGImage").SetActive(false);

        With<ItemController>(root, c =>
        {
            c.m_ItemCameraObj = itemCamera;
            c.m_GrpItemSlotObj = slotGroup;
            c.m_ZoomItemBGObj = Path(root, "ItemCamera/ZoomItemBG");
            c.m_ZoomItemSlot = Path(root, "ItemCamera/ZoomItemSlot");
            c.m_ItemSlot = slots;
            // One model prefab per item number.
            c.m_ItemObj = new GameObject[40];
            for (int i = 0; i < c.m_ItemObj.Length; i++)
            {
                c.m_ItemObj[i] = Host.NewPrefab("item" + i);
            }
        });
        return root;
    }

    static GameObject BuildUIController()
    {
        GameObject root = Obj("UIController", null, "UIController");
        root.SetActive(false);
        GameObject canvas = Ui("Canvas", root);

        // Title UI
        GameObject title = Ui("TitleUIObj", canvas);
        title.SetActive(false);
        GameObject titleLogo = Ui("TitleObj", title);
        Ui("Image", titleLogo);
        GameObject titleButtons = Ui("TitleButtonObj", title);
        With<TitleButtonObj>(titleButtons, c =>
        {
            c.m_StartButtonObj = Ui("StartButton", titleButtons);
            c.m_LoadButtonObj = Ui("LoadButton", titleButtons);
            c.m_MoveButtonObj = Ui("MoveButton", titleButtons);
        });
        With<TitleUIObj>(title, c =>
        {
            c.m_StartButtonTextJPNObj = Ui("StartTextJPN", titleButtons.transform.Find("StartButton").gameObject);
            c.m_StartButtonTextENGObj = Ui("StartTextENG", titleButtons.transform.Find("StartButton").gameObject);
            c.m_LoadButtonTextJPNObj = Ui("LoadTextJPN", titleButtons.transform.Find("LoadButton").gameObject);
            c.m_LoadButtonTextENGObj = Ui("LoadTextENG", titleButtons.transform.Find("LoadButton").gameObject);
        });
        GameObject titleMenu = Ui("TitleMenuButtonObj", title);
        GameObject myAds = Ui("MyAdsBannerButton", title);
        GameObject brarodex = Ui("BrarodexBannerButton", title);

        // Game UI
        GameObject game = Ui("GameObj", canvas);
        game.SetActive(false);
        GameObject gameButtons = Ui("GameButtonGroup", game);
        GameObject menuButtons = Ui("MenuButtonGroup", gameButtons);
        GameObject menu = Ui("MenuObj", menuButtons);
        GameObject menuButton = Ui("MenuButton", menu);
        GameObject musicButton = Ui("MusicButton", menu);
        GameObject hintButton = Ui("HintButton", menu);
        GameObject floorGuide = Ui("FloorGuide", menu);
        Text floorGuideText = floorGuide.AddComponent<Text>();
        GameObject moveButtons = Ui("MoveButtonObj", gameButtons);
        // Outside the game buttons, which the zoom boards hide: the boards still fold the menu,
        // and a held item is still selected over a zoomed one.
        GameObject itemButtons = Ui("ItemObj", game);
        BuildMagicButton(game);

        GameObject lockImage = LockImage(game);

        // Clear UI
        GameObject clear = Ui("ClearObj", canvas);
        clear.SetActive(false);
        Ui("CongratsImage", clear);
        GameObject clearMyAds = Ui("ClearMyAdsBannerButton", clear);
        GameObject clearButton = Ui("ClearButton", clear);
        GameObject clearBrarodex = Ui("BrarodexBannerButton", clear);

        // Wall panel: the current screen prefab is placed under PanelWallCanvas.
        GameObject panelWall = Obj("PanelWall", root, "PanelWall");
        GameObject panelWallCanvas = Ui("PanelWallCanvas", panelWall);
        With<PanelWall>(panelWall, c =>
        {
            c.m_PanelWallCanvasParent = (RectTransform)panelWallCanvas.transform;
            c.m_LeftButtonObj = Ui("LeftButton", moveButtons);
            c.m_RightButtonObj = Ui("RightButton", moveButtons);
            c.m_BackButtonObj = Ui("BackButton", moveButtons);
        });

        With<UIController>(root, c =>
        {
            c.m_TitleUIObj = title;
            c.m_GameObj = game;
            c.m_ClearObj = clear;
            c.m_GameButtonGroupObj = gameButtons;
            c.m_MenuButtonGroupObj = menuButtons;
            c.m_PanelWallCanvasObj = panelWallCanvas;
            c.m_LockImageObj = lockImage;
            c.canvasParent = (RectTransform)Ui("BoardCanvas", root).transform;
            c.itemCanvasParent = (RectTransform)Ui("ItemBoardCanvas", root).transform;
            c.m_TitleObj = titleLogo;
            c.m_TitleButtonObj = titleButtons;
            c.m_TitleMenuButtonObj = titleMenu;
            c.m_MyAdsBannerButtonObj = myAds;
            c.m_TitleBrarodexBannerButtonObj = brarodex;
            c.m_MenuObj = menu;
            c.m_MoveButtonObj = moveButtons;
            c.m_ItemObj = itemButtons;
            c.m_ClearMyAdsBannerButtonObj = clearMyAds;
            c.m_ClearButtonObj = clearButton;
            c.m_BrarodexBannerButtonObj = clearBrarodex;
            c.m_MenuButtonObj = menuButton;
            c.m_MusicButtonObj = musicButton;
            c.m_HintButtonObj = hintButton;
            c.m_FloorGuideObj = floorGuide;
            c.m_FloorGuideText = floorGuideText;
        });
        return root;
    }

    static void BuildMagicButton(GameObject parent)
    {
        GameObject root = Ui("MagicButtonObj", parent);
        root.tag = "MagicButton";
        Ui("MagicButton", root);
        With<MagicButtonObj>(root, c =>
        {
            c.m_FireMagicButtonObj = Ui("FireMagicButton", root);
            c.m_TokiMagicButtonObj = Ui("TokiMagicButton", root);
            c.m_ShuriMagicButtonObj = Ui("ShuriMagicButton", root);
            c.m_IdoMagicButtonObj = Ui("IdoMagicButton", root);
            c.m_MagicIconSprite = new Texture { name = "magic_icon" };
            c.m_MagicIconGreySprite = new Texture { name = "magic_icon_grey" };
        });
    }

    // Each part of the game adds its own scene content in its own file.
    static partial void BuildItems(GameObject itemController, UIController ui);
    static partial void BuildMagic(GameObject magicButtonObj, UIController ui);
    static partial void BuildHints(UIController ui);
    static partial void BuildAds(UIController ui);
    static partial void RegisterItems();
    static partial void RegisterMagic();
    static partial void RegisterHints();
    static partial void RegisterAds();
    static partial void RegisterRF();
    static partial void Register5F();
    static partial void Register4F();
    static partial void Register3F();
    static partial void Register2F();
    static partial void Register1F();
    static partial void BuildFloorRF(GameObject floor, RoomController room);
    static partial void BuildFloor5F(GameObject floor, RoomController room);
    static partial void BuildFloor4F(GameObject floor, RoomController room);
    static partial void BuildFloor3F(GameObject floor, RoomController room);
    static partial void BuildFloor2F(GameObject floor, RoomController room);
    static partial void BuildFloor1F(GameObject floor, RoomController room);
    static partial void BuildHintRoom(GameObject room, RoomController roomController);

    /// <summary>
    /// Registers the game scene, the screen prefabs and the placeholder art.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(ApplicationController.GAME_SCENE, BuildGame);
        Host.RegisterAsset("Original/TitleGameObj", Host.NewPrefab("TitleGameObj"));
        Host.RegisterAsset("Original/ClearAnimeObj", Host.NewPrefab("ClearAnimeObj"));
        RegisterItems();
        RegisterMagic();
        RegisterHints();
        RegisterAds();
        // The new game's first screen snaps its camera, then glides to 120, which arrives without
        // a second move.
        Screen(150, 0, 0, 0, typeof(Screen150)).m_OnMoveCamera = false;
        RegisterRF();
        Register5F();
        Register4F();
        Register3F();
        Register2F();
        Register1F();
    }

    /// <summary>
    /// Registers the prefab Screen/ScreenN with its class (ScreenController when none is given)
    /// and its left, right and back numbers; returns the prefab's controller for its other fields.
    /// A later registration of the same number replaces the earlier one.
    /// </summary>
    public static ScreenController Screen(int screenNo, int left, int right, int back, Type type = null)
    {
        GameObject prefab = Host.NewPrefab("Screen" + screenNo);
        var screen = (ScreenController)prefab.AddComponent(type ?? typeof(ScreenController));
        screen.m_LeftScreenNo = left;
        screen.m_RightScreenNo = right;
        screen.m_BackScreenNo = back;
        screen.m_IgnoreMoveCameraScreen = new int[0];
        screen.m_OnMoveCamera = true;
        Host.RegisterAsset("Screen/Screen" + screenNo, prefab);
        return screen;
    }

    /// <summary>
    /// The game scene: the room with its six floors and the effect pool.
    /// </summary>
    static void BuildGame()
    {
        GameObject room = Obj("RoomController", null, "RoomController");
        RoomController roomController = room.AddComponent<RoomController>();
        roomController.m_GetItemObj = new GameObject[40];
        roomController.setItemInfo = new[] { new RoomController.SetItemInfo() };
        // A partial hook without a body is dropped with its arguments, so the floors are made first.
        GameObject[] floors =
        {
            Obj("FloorRF", room), Obj("Floor5F", room), Obj("Floor4F", room),
            Obj("Floor3F", room), Obj("Floor2F", room), Obj("Floor1F", room),
        };
        BuildFloorRF(floors[0], roomController);
        BuildFloor5F(floors[1], roomController);
        BuildFloor4F(floors[2], roomController);
        BuildFloor3F(floors[3], roomController);
        BuildFloor2F(floors[4], roomController);
        BuildFloor1F(floors[5], roomController);
        BuildHintRoom(room, roomController);
        BuildEffectPool();
    }

    /// <summary>
    /// The "Effect" pool with every effect the scripts spawn: lasting ones carry the tags that
    /// RoomController and the floors sweep, one-shot ones despawn themselves when they die out.
    /// </summary>
    static void BuildEffectPool()
    {
        var pool = Obj("Effect").AddComponent<PathologicalGames.SpawnPool>();
        pool.poolName = "Effect";
        float lasting = float.PositiveInfinity;
        pool.prefabList.Add(Effect("EFF_Fire", "EFFFire", lasting, "Fire"));
        pool.prefabList.Add(Effect("Heya_Candle_Flame", "EFFFire", lasting));
        pool.prefabList.Add(Effect("EFF_PowerAura", "EFFFloor", lasting));
        pool.prefabList.Add(Effect("EFF_KamaFire", "EFFKamaFire", lasting, "Fire"));
        pool.prefabList.Add(Effect("EFF_KamaEffect", "EFFKamaEffect", lasting, "Poison-Flash2", "Poison-Smoke"));
        pool.prefabList.Add(Effect("EFF_Laser_Yellow", "EFFLaser", lasting));
        pool.prefabList.Add(Effect("EFF_Laser_Red", "EFFLaser", lasting));
        pool.prefabList.Add(Effect("EFF_Laser_Blue", "EFFLaser", lasting));
        pool.prefabList.Add(Effect("EFF_Repair", null, 1.5f));
        pool.prefabList.Add(Effect("EFF_Hit_Fire_B_Air", null, 1.5f));
        pool.prefabList.Add(Effect("EFF_HitFlower", null, 2f));
        pool.prefabList.Add(Effect("EFF_crystal", null, 1f));
        pool.prefabList.Add(Effect("EFF_MagicAura_B_Runic", null, 2f));
        pool.prefabList.Add(Effect("EFF_GetMagic", null, 1.5f));
        pool.prefabList.Add(Effect("EFF_CircularLightWall", null, 1.5f));
        pool.prefabList.Add(Effect("EFF_SmokePuffGroundB", null, 1.5f));
        pool.prefabList.Add(Effect(Const.ResourceName.EFF_KAMA_SPLASH, null, 1.5f));
    }

    /// <summary>
    /// An effect prefab; its named parts are particle systems of their own that the hints pause.
    /// </summary>
    static Transform Effect(string name, string tag, float seconds, params string[] parts)
    {
        GameObject prefab = Host.NewPrefab(name);
        if (tag != null)
        {
            prefab.tag = tag;
        }
        foreach (string part in parts)
        {
            Host.SetDuration(Obj(part, prefab).AddComponent<ParticleSystem>(), seconds);
        }
        Host.SetDuration(prefab.AddComponent<ParticleSystem>(), seconds);
        if (float.IsFinite(seconds))
        {
            prefab.AddComponent<FX_AutoDespawn>();
        }
        return prefab.transform;
    }

    /// <summary>
    /// A spot on a screen prefab: its child of that name (made if the prefab has none) with the
    /// component whose public handler the player's tap calls.
    /// </summary>
    static T Spot<T>(ScreenController screen, string name, Action<T> set) where T : Component
    {
        Transform child = screen.transform.Find(name);
        return With(child != null ? child.gameObject : Ui(name, screen.gameObject), set);
    }

    /// <summary>
    /// A spot that opens the screen; with an event, only once that event is ON.
    /// </summary>
    public static ScreenButton Button(ScreenController screen, int screenNo, int eventNo = 0)
    {
        return Spot<ScreenButton>(screen, "ScreenButton" + screenNo, c =>
        {
            c.m_ScreenNo = screenNo;
            c.m_OnEvent = eventNo != 0;
            c.m_EventNo = eventNo;
        });
    }

    /// <summary>
    /// A spot where the item is taken; with an event, that event is saved as "taken".
    /// </summary>
    public static GetItemButton Pickup(ScreenController screen, int itemNo, int eventNo = 0, string name = null)
    {
        return Spot<GetItemButton>(screen, name ?? "GetItemButton" + itemNo, c =>
        {
            c.m_ItemNo = itemNo;
            c.m_OnEvent = eventNo != 0;
            c.m_EventNo = eventNo;
        });
    }

    /// <summary>
    /// A lock where the selected key is used up and the screen plays what follows.
    /// </summary>
    public static UseItemButton KeyUse(ScreenController screen, int itemNo, int screenNo)
    {
        return Spot<UseItemButton>(screen, "UseItemButton" + itemNo, c =>
        {
            c.m_ItemNo = itemNo;
            c.m_ScreenNo = screenNo;
        });
    }

    /// <summary>
    /// A puzzle's buttons, numbered from 0: children of the screen's ShikakeObj, tagged UnitShikake
    /// so that a zoom board hides them. A tap calls the puzzle's handler with the button's number.
    /// </summary>
    public static GameObject ShikakeButtons(ScreenController screen, string button, int count)
    {
        GameObject shikake = Path(screen.gameObject, "ShikakeObj");
        shikake.tag = "UnitShikake";
        for (int i = 0; i < count; i++)
        {
            Path(shikake, button + i);
        }
        return shikake;
    }

    /// <summary>
    /// Makes a screen dark (the DarkImage overlay) until its floor's torch event is ON.
    /// </summary>
    public static ScreenController Dark(ScreenController screen, int torchEventNo)
    {
        screen.m_OnUseDarkImage = true;
        screen.m_DarkImageEventNo = torchEventNo;
        return screen;
    }

    /// <summary>
    /// Adds a set item: an object shown once its event is ON.
    /// </summary>
    public static void SetItem(RoomController room, int eventNo, GameObject obj)
    {
        var info = new RoomController.SetItemInfo { eventNo = eventNo, setItemObj = obj };
        room.setItemInfo = room.setItemInfo.Append(info).ToArray();
    }

    public static UnityEngine.Playables.PlayableDirector Director(GameObject parent, string name)
    {
        return Obj(name, parent).AddComponent<UnityEngine.Playables.PlayableDirector>();
    }
}
