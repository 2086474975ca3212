// The host's part: magic. The four spell buttons under the wand button, the magic boards' prefabs
// on UIController, the art those boards load from Original/, and the screens that only open a
// magic board.
using Coffee.UIExtensions;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildMagic(GameObject magicButtonObj, UIController ui)
    {
        Spell<FireMagicButton>(magicButtonObj, "FireMagicButton", true, (c, icon, image, tap, batsu) =>
        {
            c.m_IconObj = icon;
            c.m_FireMagicButtonIconImageObj = image.gameObject;
            c.m_FireMagicButtonIconImage = image;
            c.m_FireMagicIconSprite = new Sprite { name = "fire_icon" };
            c.m_FireMagicIconGreySprite = new Sprite { name = "fire_icon_grey" };
            c.m_TapImageObj = tap;
            c.m_BatsuImageObj = batsu;
        });
        Spell<TokiMagicButton>(magicButtonObj, "TokiMagicButton", false, (c, icon, image, tap, batsu) =>
        {
            c.m_TokiMagicButtonIconImageObj = image.gameObject;
            c.m_TokiMagicButtonIconImage = image;
            c.m_TokiMagicIconSprite = new Sprite { name = "toki_icon" };
            c.m_TokiMagicIconGreySprite = new Sprite { name = "toki_icon_grey" };
            c.m_BatsuImageObj = batsu;
        });
        Spell<ShuriMagicButton>(magicButtonObj, "ShuriMagicButton", true, (c, icon, image, tap, batsu) =>
        {
            c.m_IconObj = icon;
            c.m_ShuriMagicButtonIconImageObj = image.gameObject;
            c.m_ShuriMagicButtonIconImage = image;
            c.m_ShuriMagicIconSprite = new Sprite { name = "shuri_icon" };
            c.m_ShuriMagicIconGreySprite = new Sprite { name = "shuri_icon_grey" };
            c.m_TapImageObj = tap;
            c.m_BatsuImageObj = batsu;
        });
        Spell<IdoMagicButton>(magicButtonObj, "IdoMagicButton", false, (c, icon, image, tap, batsu) =>
        {
            c.m_IconObj = icon;
            c.m_IdoMagicButtonIconImageObj = image.gameObject;
            c.m_IdoMagicButtonIconImage = image;
            c.m_IdoMagicIconSprite = new Sprite { name = "ido_icon" };
            c.m_IdoMagicIconGreySprite = new Sprite { name = "ido_icon_grey" };
            c.m_BatsuImageObj = batsu;
        });

        // The wand close-up shows the wand model, made at the scene root.
        GameObject wandBoard = Board("ZoomMagicWandBoard");
        With<ZoomMagicWandBoard>(wandBoard, c => c.m_ItemMagicWandPrefab = Host.NewPrefab("item_magicWand"));
        ui.m_ZoomMagicWandBoardPrefab = wandBoard;

        GameObject fireBoard = Board("ZoomBookOfFireBoard");
        fireBoard.AddComponent<ZoomBookOfFireBoard>();
        ui.m_ZoomBookOfFireBoardPrefab = fireBoard;

        GameObject teleportBoard = Board("ZoomBookOfTeleportBoard");
        teleportBoard.AddComponent<ZoomBookOfTeleportBoard>();
        ui.m_ZoomBookOfTeleportBoardPrefab = teleportBoard;

        GameObject timeBook = Board("ShikakeBookOfTimeBoard");
        LockImage(timeBook);
        timeBook.AddComponent<ShikakeBookOfTimeBoard>();
        ui.m_ShikakeBookOfTimeBoardPrefab = timeBook;

        GameObject repairBook = Board("ShikakeBookofRepairBoard");
        LockImage(repairBook);
        Ui("GrpButtonObj", repairBook);
        repairBook.AddComponent<ShikakeBookofRepairBoard>();
        ui.m_ShikakeBookOfRepairBoardPrefab = repairBook;

        ui.m_TimeStopBoardPrefab = BuildTimeStopBoard();
        ui.m_MoveFloorBoardPrefab = BuildMoveFloorBoard();
    }

    /// <summary>
    /// A spell button under the wand: its icon (scaled when selected) holding the shiny image, the
    /// tutorial pointer where the button has one, and the cross shown before it is learnt.
    /// </summary>
    static void Spell<T>(GameObject magicButtonObj, string name, bool tutorial,
        System.Action<T, GameObject, Image, GameObject, GameObject> set) where T : Component
    {
        GameObject button = magicButtonObj.transform.Find(name).gameObject;
        GameObject icon = Ui("Icon", button);
        GameObject imageObj = Ui("IconImage", icon);
        Image image = imageObj.AddComponent<Image>();
        imageObj.AddComponent<UIShiny>();
        GameObject tap = tutorial ? Ui("TapImage", button) : null;
        GameObject batsu = Ui("BatsuImage", button);
        With<T>(button, c => set(c, icon, image, tap, batsu));
    }

    /// <summary>
    /// A board prefab with its close button.
    /// </summary>
    static GameObject Board(string name)
    {
        GameObject board = Host.NewPrefab(name);
        Ui("CloseImage", Ui("CloseButton", board));
        return board;
    }

    static GameObject BuildTimeStopBoard()
    {
        GameObject board = Board("TimeStopBoard");
        // Tagged as a zoom board: UIController forwards the chest's board to it by that tag.
        board.tag = "ZoomItemBoard";
        GameObject watch = Ui("StopWatchObj", board);
        Ui("StopWatchOffImage", watch);
        Ui("StopWatchOnImage", watch);
        Ui("StopWatchHariImage", watch);

        GameObject chest = Ui("ShikakeHasiruTansuBoard", board);
        Ui("GrpButtonObj", chest);
        LockImage(chest);
        for (int i = 1; i <= 4; i++)
        {
            Ui("RuneButton" + i, chest).AddComponent<Image>();
        }
        chest.AddComponent<ShikakeHasiruTansuBoard>();

        Audio(board);
        With<TimeStopBoard>(board, BlankClips);
        return board;
    }

    static GameObject BuildMoveFloorBoard()
    {
        GameObject board = Host.NewPrefab("MoveFloorBoard");
        board.tag = "MoveFloorBoard";
        GameObject panel = Ui("BoardObj", board);
        string[] floors = { "RF", "5F", "4F", "3F", "2F", "1F" };
        for (int i = 0; i < floors.Length; i++)
        {
            Ui(floors[i] + "Button", panel).transform.localPosition = new Vector3(0f, 250f - 100f * i, 0f);
        }
        Ui("PlayerImage", panel).transform.localPosition = new Vector3(-200f, 0f, 0f);
        Ui("CloseImage", Ui("CloseButton", panel));
        board.AddComponent<MoveFloorBoard>();
        return board;
    }

    /// <summary>
    /// A model loaded from Original/ by a board, with the given components.
    /// </summary>
    static GameObject Original(string name, params System.Type[] components)
    {
        GameObject prefab = Host.NewPrefab(name);
        foreach (System.Type type in components)
        {
            prefab.AddComponent(type);
        }
        Host.RegisterAsset("Original/" + name, prefab);
        return prefab;
    }

    /// <summary>
    /// A flying icon: a UI image placed under PanelWall.
    /// </summary>
    static void Icon<T>(string name) where T : Component
    {
        GameObject prefab = Host.NewPrefab(name);
        prefab.AddComponent<Image>();
        prefab.AddComponent<T>();
        Host.RegisterAsset("Original/" + name, prefab);
    }

    static partial void RegisterMagic()
    {
        Icon<AnimeMagicWandImage>("AnimeMagicWandImage");
        Icon<AnimeFireImage>("AnimeFireImage");
        Icon<AnimeIdoImage>("AnimeIdoImage");
        Icon<AnimeTimeImage>("AnimeTimeImage");
        Icon<AnimeShuriImage>("AnimeShuriImage");

        Original("item_bookOfFire", typeof(Animator), typeof(ItemBookOfFire));
        Original("item_bookOfTeleport", typeof(Animator), typeof(ItemBookOfTeleport));

        Original("ShikakeBookOfTime");
        for (int i = 1; i <= 4; i++)
        {
            Original("ShikakeBookOfTimeHaguruma" + i);
        }
        for (int i = 1; i <= 3; i++)
        {
            Original("Haguruma_outline" + i);
        }
        Original("AnimeBookOfTime", typeof(Animator), typeof(AnimeBookOfTime));

        // The repair book's L and R buttons are coloured through their renderers.
        GameObject repairBook = Original("ShikakeBookOfRepair");
        Path(repairBook, "ShikakeBookOfRepairButtonL").AddComponent<MeshRenderer>();
        Path(repairBook, "ShikakeBookOfRepairButtonR").AddComponent<MeshRenderer>();
        Original("AnimeBookOfRepair", typeof(Animator), typeof(AnimeBookOfRepair));

        // Screens whose button only opens a magic board: the teleport book (349) and the time
        // book (320).
        Screen(349, 0, 0, 340).gameObject.AddComponent<Screen349>();
        Screen(320, 0, 0, 300).gameObject.AddComponent<Screen320>();
    }
}
