// The host's part of the start: what Unity's scenes and prefabs would hold. It builds the first
// scene, registers the game scene, the screen prefabs and blank placeholder art, and nothing else.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Left, right and back screen numbers of each screen prefab the runs visit (prefab data).
    /// </summary>
    public static readonly Dictionary<int, int[]> ScreenMoves = new Dictionary<int, int[]>
    {
        { 120, new[] { 0, 0, 0 } },
        { 150, new[] { 0, 0, 0 } },
    };

    /// <summary>
    /// Screens whose prefab carries its own ScreenNNN class instead of a plain ScreenController.
    /// </summary>
    public static readonly Dictionary<int, Type> ScreenClasses = new Dictionary<int, Type>
    {
        { 150, typeof(Screen150) },
    };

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

    public static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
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

        BuildItemController().SetActive(true);
        BuildUIController().SetActive(true);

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

        With<ItemController>(root, c =>
        {
            c.m_ItemCameraObj = itemCamera;
            c.m_GrpItemSlotObj = slotGroup;
            c.m_ZoomItemBGObj = Path(root, "ItemCamera/ZoomItemBG");
            c.m_ZoomItemSlot = Path(root, "ItemCamera/ZoomItemSlot");
            c.m_ItemSlot = slots;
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
        GameObject itemButtons = Ui("ItemObj", gameButtons);
        BuildMagicButton(gameButtons);

        GameObject lockImage = Ui("LockImageObj", game);
        With<LockImageObj>(lockImage, c =>
        {
            c.m_LockImage = lockImage.AddComponent<Image>();
            c.m_LockSprite = new Sprite { name = "lock" };
            c.m_UnLockSprite = new Sprite { name = "unlock" };
            c.m_AudioSource = Audio(lockImage);
        });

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

    /// <summary>
    /// Registers the game scene, the screen prefabs and the placeholder art.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(ApplicationController.GAME_SCENE, BuildGame);
        Host.RegisterAsset("Original/TitleGameObj", Host.NewPrefab("TitleGameObj"));
        Host.RegisterAsset("Original/ClearAnimeObj", Host.NewPrefab("ClearAnimeObj"));
        foreach (var screen in ScreenMoves)
        {
            Host.RegisterAsset("Screen/Screen" + screen.Key, BuildScreen(screen.Key, screen.Value));
        }
    }

    static GameObject BuildScreen(int screenNo, int[] moves)
    {
        GameObject prefab = Host.NewPrefab("Screen" + screenNo);
        Type type = ScreenClasses.TryGetValue(screenNo, out Type t) ? t : typeof(ScreenController);
        var screen = (ScreenController)prefab.AddComponent(type);
        screen.m_LeftScreenNo = moves[0];
        screen.m_RightScreenNo = moves[1];
        screen.m_BackScreenNo = moves[2];
        screen.m_IgnoreMoveCameraScreen = new int[] { 150 };
        screen.m_OnMoveCamera = screenNo != 150;
        return prefab;
    }

    static readonly string[] FloorRFChildren =
    {
        "RF_break_taruHidari", "RF_break_taruMigi", "RF_chest_futa", "RF_door", "RF_taruHidari", "RF_taruMigi",
        "RF_taru_hint", "RF_wand_daiza_lock_L", "RF_wand_daiza_lock_R", "RF_wand_daiza_shikake1",
        "RF_wand_daiza_shikake2", "RF_wand_daiza_shikake3", "RF_wand_daiza_shikake4", "anim_okujoKey",
        "get_item_lastkey", "get_item_okujoKey",
    };

    /// <summary>
    /// The game scene: the room with its six floors and the effect pool.
    /// </summary>
    static void BuildGame()
    {
        GameObject room = Obj("RoomController", null, "RoomController");
        room.SetActive(false);

        GameObject floorRF = Obj("FloorRF", room);
        foreach (string child in FloorRFChildren)
        {
            Path(floorRF, child);
        }
        With<FloorRFController>(floorRF, c =>
        {
            c.m_UnlockShikake2 = Director(floorRF, "UnlockShikake2");
            c.m_UnlockShikake2iPhoneX = Director(floorRF, "UnlockShikake2iPhoneX");
            c.m_UnlockOkujoTobira = Director(floorRF, "UnlockOkujoTobira");
            c.m_OpenOkujoDoor = Director(floorRF, "OpenOkujoDoor");
        });
        foreach (string floor in new[] { "Floor5F", "Floor4F", "Floor3F", "Floor2F", "Floor1F" })
        {
            Obj(floor, room);
        }

        With<RoomController>(room, c =>
        {
            c.setItemInfo = new[] { new RoomController.SetItemInfo() };
        });
        room.SetActive(true);
    }

    static UnityEngine.Playables.PlayableDirector Director(GameObject parent, string name)
    {
        return Obj(name, parent).AddComponent<UnityEngine.Playables.PlayableDirector>();
    }
}
