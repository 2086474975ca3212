/*
 * Supplies the numbers and strings the other scripts agree on, so no script needs to write them
 * inline. These cover indexes into the shared eventInfo, itemInfo and selectMagic arrays and the
 * values those arrays hold. They also cover screen and floor numbers, PlayerPrefs keys, tags and
 * SendMessage method names. The file holds no logic: other scripts read each group, as
 * GetItemButton reads ItemInfo.NO_ITEM and EventInfo.ON. EventInfoKind and EVENT_INFO take most of
 * their values from EventInfo, so one eventInfo slot can be read under two names while EventInfo's
 * writers save it.
 */
using UnityEngine;

// Constants shared by the game's scripts. Event numbers index ApplicationController.eventInfo,
// and hint N (prefab Hint/HintN) explains event N, so the numbers follow the hint prefabs.
namespace Const
{
    /// <summary>
    /// Event numbers, plus the two values an eventInfo element holds (OFF, ON).
    /// </summary>
    public static class EventInfo
    {
        /// <summary>
        /// ScreenButton and Screen340 treat a slot holding OFF as not yet happened, while
        /// GetItemButton and Screen120 stop once a slot holds ON; these two are the only values the
        /// shown code compares a slot with.
        /// </summary>
        public const int OFF = 0;
        public const int ON = 1;

        // RF
        public const int KOWARETA_TARU_MIGI_ON = 1;
        /// <summary>
        /// Event numbers are not contiguous (RF alone uses 1, 4, 5, 8, 9, 10). eventInfo must
        /// therefore be sized past the highest number any script indexes: EventInfoKind reads 99
        /// and ZoomItemBoard saves 102. The count of constants here is not the bound.
        /// </summary>
        public const int GET_MAKI = 4;
        public const int KOWARETA_TARU_HIDARI_ON = 5;
        public const int TARU_NO_KAGI_OPEN = 8;
        public const int TARU_NO_KAGI_GET = 9;
        public const int DOOR_UNLOCK = 10;

        // 5F
        public const int NEZUMI_ADVICE = 11;
        public const int PUT_CHEESE = 12;
        public const int NEZUMI_HON_DOZO = 13;
        // The fire book read (ZoomBookOfFireBoard saves 14).
        public const int UNLOCK_CHANGE_MAGIC = 14;
        // The fire tutorial ends on 15 (FireMagicButton).
        public const int TAIMATSU_FIRE_ON = 15;
        public const int IBARA_VANISH = 16;

        // 4F
        public const int SAVE_HONDANA_KAGISEKI_GET = 20;
        public const int SAVE_HONDANA_KAGISEKI_UNLOCK = 21;
        public const int JIKEN_HARI_STATUS = 22;
        public const int SAVE_BUTSUZONKO_KUMONOSU = 24;
        public const int TOBIRA_UNLOCK = 31;

        // 3F
        public const int SAVE_TAIMATSU_SET = 33;
        public const int SAVE_TAIMATSU_FIRE = 34;
        public const int SAVE_HIKIDASHI_HI_KAMA_SUTAMPU = 50;
        public const int SAVE_KAMA_CHOGO_KUMONOSU = 51;
        public const int SAVE_KAMA_CHOGO_HONE = 52;
        public const int SAVE_KAMA_CHOGO_PIXSIE_HANE = 53;
        public const int SAVE_KAMA_REDPOTION = 54;
        public const int SAVE_TOBIRA_MEDAMA_PARTS_GET = 59;
        public const int SAVE_KOUSHI_KURUMI = 61;

        // 2F
        public const int CLASSIC_HARI_STATUS = 63;
        /// <summary>
        /// SHINO_HARI_STATUS and KOWARETA_TARU_USED below are both 64, so writing either name sets
        /// the same eventInfo slot.
        /// </summary>
        public const int SHINO_HARI_STATUS = 64;
        // Solving the repair book breaks both barrels again for the repair magic.
        public const int KOWARETA_TARU_USED = 64;
        public const int KOWARETA_TANSU_SHURI_START = 65;
        public const int KOWARETA_TANSU_SHURI_END = 68;
        public const int TARU_MIGI_SHURI_ON = 73;
        public const int TARU_HIDARI_SHURI_ON = 74;

        // Blue potion
        public const int SAVE_KAMA_CHOGO_DRAGON_UROKO = 87;
        public const int SAVE_KAMA_CHOGO_JEWEL = 88;
        public const int SAVE_KAMA_CHOGO_MANDRAKE = 89;
        public const int SAVE_KAMA_BLUEPOTION = 90;
        public const int USED_POTION_BLUE = 92;
        public const int OPEN_BOX_BLUE = 93;
    }

    /// <summary>
    /// Event numbers read by FloorF3Controller; each equals the EventInfo number its writer saves.
    /// </summary>
    public enum EventInfoKind
    {
        /// <summary>
        /// Members defined from EventInfo follow it if those constants change; the ones given a
        /// literal number (38, 40, 41, 43, 48, 83, 99) do not. An enum member must be cast to int
        /// before it can index eventInfo.
        /// </summary>
        FIRE_TAIMATSU = EventInfo.SAVE_TAIMATSU_FIRE,
        UNCLOKED_KAGURA = EventInfo.SAVE_TAIMATSU_SET,
        UNLOCK_HASHIRU_TANSU = 38,
        PARTS_L = 40,
        PARTS_R = 41,
        F3_WALL_SLIDE = 43,
        UNCLOKED_PIXIE_KAGO = 48,
        FIRE_KAMA = EventInfo.SAVE_HIKIDASHI_HI_KAMA_SUTAMPU,
        KUMONOSU_SOLVED = EventInfo.SAVE_KAMA_CHOGO_KUMONOSU,
        HONE_SOLVED = EventInfo.SAVE_KAMA_CHOGO_HONE,
        PIXIEHANE_SOLVED = EventInfo.SAVE_KAMA_CHOGO_PIXSIE_HANE,
        UNCLOKED_TOBIRA = EventInfo.SAVE_TOBIRA_MEDAMA_PARTS_GET,
        OPEN_KAGURA = EventInfo.SAVE_KOUSHI_KURUMI,
        OPEN_GARDEN_TOBIRA = 83,
        UROKO_SOLVED = EventInfo.SAVE_KAMA_CHOGO_DRAGON_UROKO,
        JEWEL_SOLVED = EventInfo.SAVE_KAMA_CHOGO_JEWEL,
        MANDRAKE_SOLVED = EventInfo.SAVE_KAMA_CHOGO_MANDRAKE,
        F3_POS3_HASHIRU_TANSU = 99,
    }

    /// <summary>
    /// Event numbers read by FloorRFController and FloorF5Controller; each equals the EventInfo
    /// number of the same event.
    /// </summary>
    public static class EVENT_INFO
    {
        /// <summary>
        /// zyumonOpen and wandHikaru are plain numbers with no EventInfo name; Screen120 ignores
        /// taps on the spell floor once slot 2 is ON.
        /// </summary>
        public const int zyumonOpen = 2;
        public const int wandHikaru = 3;
        public const int eherareta_okujoKey = EventInfo.TARU_NO_KAGI_OPEN;
        public const int new_okujoKey = EventInfo.TARU_NO_KAGI_GET;
        public const int detekonai_tobira = EventInfo.DOOR_UNLOCK;
        public const int cheese_1 = EventInfo.PUT_CHEESE;
        public const int foundCheese_1 = EventInfo.NEZUMI_HON_DOZO;
        public const int clearF5Puzzle = EventInfo.TAIMATSU_FIRE_ON;
        public const int akenai = EventInfo.IBARA_VANISH;
        public const int sakuKowareteru = EventInfo.KOWARETA_TANSU_SHURI_START;
        public const int tutai_hint = EventInfo.TARU_HIDARI_SHURI_ON;
        /// <summary>
        /// hispen_hint_06 and futaAkenai read slots 92 and 93, the highest numbers EventInfo names.
        /// </summary>
        public const int hispen_hint_06 = EventInfo.USED_POTION_BLUE;
        public const int futaAkenai = EventInfo.OPEN_BOX_BLUE;
    }

    /// <summary>
    /// Item numbers: the index into itemInfo, ItemController.m_ItemObj, RoomController.m_GetItemObj
    /// and the Room10ItemPos rows. None is 0 (sent by SendMessage) or 99 (empty slot).
    /// </summary>
    public static class Item
    {
        /// <summary>
        /// Item numbers run 1 through 35 with no gaps, so an array indexed by item number needs at
        /// least 36 elements; element 0 belongs to no item.
        /// </summary>
        public const int MAGIC_WAND = 1;
        public const int MAKI = 2;
        public const int TARU = 3;
        public const int KEY_OKUJO = 4;
        public const int CHEESE = 5;
        public const int KUMONOSU = 6;
        public const int MUSHI_AMI = 7;
        public const int KEY_4F = 8;
        public const int HAGURUMA_PARTS = 9;
        public const int MEMO_HINT_NEKO = 10;
        public const int TSUKI_PARTS1 = 11;
        public const int TSUKI_PARTS2 = 12;
        public const int TSUKI_PARTS_STATUS = 13;
        public const int KEY_PIXIE = 14;
        public const int HONE = 15;
        public const int PIXIE_HANE = 16;
        public const int POTION_RED = 17;
        public const int TOBIRA_MEDAMA_ISHI = 18;
        /// <summary>
        /// ZoomItemBoard.OnItemButton turns TOBIRA_MEDAMA_ISHI (18) into this item while POTION_RED
        /// (17) is selected, deleting the potion first and saving event 58.
        /// </summary>
        public const int TOBIRA_MEDAMA = 19;
        public const int DONUTS = 20;
        public const int MEDAMA_PARTS = 21;
        public const int DRAGON_UROKO = 22;
        public const int MIZUSASHI = 23;
        public const int MIZUSASHI_MIZUARI = 24;
        public const int MANDRAKE = 25;
        public const int JEWEL = 26;
        public const int POTION_BLUE = 27;
        public const int LAST_KEY = 28;
        public const int KEY_SPOON = 29;
        /// <summary>
        /// ZoomItemBoard turns KEY_SPOON (29) into this item when the zoomed spoon is tapped, with
        /// no other item needed, and saves event 102.
        /// </summary>
        public const int KEY_SPOON_KAGIBUBUN = 30;
        public const int TANKEN1 = 31;
        public const int TANKEN2 = 32;
        public const int TANKEN3 = 33;
        public const int TANKEN_STATUS = 34;
        public const int DRAGON_KURA = 35;
    }

    /// <summary>
    /// Item states held in itemInfo; NO_ITEM is a new game's state.
    /// </summary>
    public static class ItemInfo
    {
        /// <summary>
        /// GetItemButton without an event treats every state but NO_ITEM as already taken. An item
        /// that was used up (DELETE_ITEM) is therefore not picked up again.
        /// </summary>
        public const int NO_ITEM = 0;
        public const int GET_ITEM = 1;
        /// <summary>
        /// UseItemButton acts only while its item is in this state, and ZoomItemBoard needs the red
        /// potion in this state to turn the eye stone.
        /// </summary>
        public const int SELECT_ITEM = 2;
        /// <summary>
        /// ZoomItemBoard's close button sets an item that is still ZOOM_ITEM back to GET_ITEM and
        /// saves; any other state is left as it is.
        /// </summary>
        public const int ZOOM_ITEM = 3;
        public const int PUT_ITEM = 4;
        public const int DELETE_ITEM = 5;
    }

    /// <summary>
    /// Floor numbers, in RoomController.m_FloorObj order. Read-only fields, not constants: a
    /// constant 0 passed to SendMessage would pick the SendMessageOptions overload (Screen206).
    /// </summary>
    public static class Floor
    {
        /// <summary>
        /// Being static readonly rather than const, these cannot serve as switch case labels or
        /// attribute arguments; compare them with if instead.
        /// </summary>
        public static readonly int FLOOR_OKUJO = 0;
        public static readonly int FLOOR_5F = 1;
        public static readonly int FLOOR_4F = 2;
        public static readonly int FLOOR_3F = 3;
        public static readonly int FLOOR_2F = 4;
        public static readonly int FLOOR_1F = 5;
    }

    /// <summary>
    /// Indexes into ApplicationController.selectMagic.
    /// </summary>
    public static class Magic
    {
        /// <summary>
        /// Four indexes, 0 to 3, so selectMagic needs at least four elements.
        /// </summary>
        public const int FIRE = 0;
        public const int TOKI = 1;
        public const int SHURI = 2;
        public const int IDO = 3;
    }

    /// <summary>
    /// State of each RF barrel; KOWARETENAI is a new game's state.
    /// </summary>
    public static class TaruStatus
    {
        public const int KOWARETENAI = 0;
        public const int KOWARETA_MAKI_ARI = 1;
        public const int KOWARETA_MAKI_NASHI = 2;
    }

    /// <summary>
    /// The barrel that holds the key; 0 means not yet decided.
    /// </summary>
    public static class TaruKagiBasho
    {
        /// <summary>
        /// Neither constant is 0, so comparing the stored value with MIGI or HIDARI gives false
        /// while the place is still undecided.
        /// </summary>
        public const int MIGI = 1;
        public const int HIDARI = 2;
    }

    /// <summary>
    /// Each value equals the digits in its name, so SCREEN_120 is 120. These are the numbers
    /// PanelWall's OnScreenButton takes, the same kind ScreenButton.m_ScreenNo holds and Screen120
    /// sends as 123.
    /// </summary>
    public static class ScreenNumber
    {
        public const int SCREEN_111 = 111;
        public const int SCREEN_112 = 112;
        public const int SCREEN_113 = 113;
        public const int SCREEN_120 = 120;
        public const int SCREEN_137 = 137;
        public const int SCREEN_210 = 210;
        public const int SCREEN_211 = 211;
        public const int SCREEN_215 = 215;
        public const int SCREEN_231 = 231;
        public const int SCREEN_233 = 233;
        /// <summary>
        /// 255 is also OnScreenState.ROOM2_FORWARD, so both names open the same screen.
        /// </summary>
        public const int SCREEN_255 = 255;
        public const int SCREEN_256 = 256;
        public const int SCREEN_257 = 257;
        public const int SCREEN_260 = 260;
        public const int SCREEN_311 = 311;
        public const int SCREEN_315 = 315;
    }

    /// <summary>
    /// Screen numbers of the same kind as ScreenNumber, under a second prefix; each value again
    /// equals the digits in its name.
    /// </summary>
    public static class ScreenNo
    {
        public const int NO462 = 462;
        public const int NO480 = 480;
        public const int NO485 = 485;
        public const int NO511 = 511;
        public const int NO517 = 517;
        public const int NO522 = 522;
        public const int NO562 = 562;
        public const int NO570 = 570;
        public const int NO571 = 571;
        public const int NO572 = 572;
        public const int NO611 = 611;
        public const int NO614 = 614;
    }

    /// <summary>
    /// Screens reached at the end of the RF and 5F cut-scenes.
    /// </summary>
    public static class OnScreenState
    {
        /// <summary>
        /// Values are ordinary screen numbers, passed on like any other, named for where a
        /// cut-scene leaves the player.
        /// </summary>
        public const int PASSWORD_OKUJO = 100;
        public const int UNLOCK_PASSWORD_ROOM = 104;
        public const int UNLOCK_SHIKAKE2 = 121;
        public const int ROOM2_FORWARD = 255;
        public const int TOP_RIGHT_FORWARD = 258;
    }

    /// <summary>
    /// Keys for UnityEngine.PlayerPrefs: a saved value is found only by its exact key string.
    /// Renaming a key here leaves earlier saves under the old key, where nothing reads them.
    /// </summary>
    public static class PlayerPrefsKey
    {
        public const string Floor = "Floor";
        public const string Item1 = "Item1";
        public const string Item2 = "Item2";
        public const string Item3 = "Item3";
        public const string Item4 = "Item4";
        public const string Item5 = "Item5";
        public const string Item6 = "Item6";
        public const string TankenCount = "TankenCount";
        public const string TsukiPartsCount = "TsukiPartsCount";
        public const string TaruMigiStatus = "TaruMigiStatus";
        public const string TaruHidariStatus = "TaruHidariStatus";
        public const string TaruKagiBasho = "TaruKagiBasho";
        // Puzzle layouts: element i of each array is saved under its key + i.
        public const string ShikakeHagurumaSlot = "ShikakeHagurumaSlot";
        /// <summary>
        /// With the index appended directly, element 3 of the Shikake43Pass array is stored under
        /// "Shikake43Pass3".
        /// </summary>
        public const string Shikake43Pass = "Shikake43Pass";
        public const string ShikakeDial3Pass = "ShikakeDial3Pass";
        public const string ShikakeToggle5Pass = "ShikakeToggle5Pass";
        public const string ShikakeNarabikae5Pass = "ShikakeNarabikae5Pass";
    }

    /// <summary>
    /// The shown scripts also pass these tag names as string literals (GetItemButton's
    /// "ItemController"), so a renamed tag must change there too. Each name must exist in the
    /// project's tag list, or GameObject.FindWithTag throws.
    /// </summary>
    public static class Tag
    {
        public const string AUDIO_MIXER_CONTROLLER = "AudioMixerController";
        public const string HASHIRU_TANSU = "HashiruTansu";
        public const string ITEM_CONTROLLER = "ItemController";
        public const string PANEL_WALL = "PanelWall";
        public const string ROOM_CONTROLLER = "RoomController";
        public const string UI_CONTROLLER = "UIController";
    }

    /// <summary>
    /// SendMessage names: each is the name of the receiving method.
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// SendMessage calls every method of exactly this name on the target object's components;
        /// with the default options, a name that no component has logs an error.
        /// </summary>
        public const string CLOSE_HASHIRU_TANSU_HIKIDASHI = "CloseHashiruTansuHikidashi";
        public const string CLOSE_HINT_TANSU_HIKIDASHI = "CloseHintTansuHikidashi";
        public const string CLOSE_HONDANA_HIRAKI = "CloseHondanaHiraki";
        public const string DELETE_ITEM = "DeleteItem";
        public const string DISP_MOVE_BUTTON = "DispMoveButton";
        public const string DISP_SET_ITEM_MAKI = "DispSetItemMaki";
        public const string DISP_TOBIRA_MEDAMA_PARTS = "DispTobiraMedamaParts";
        public const string DISP_ZOOM_BOOK_OF_TELEPORT_BOARD = "DispZoomBookOfTeleportBoard";
        public const string DISP_ZOOM_MEMO_BOARD = "DispZoomMemoBoard";
        public const string FIRE_TAIMATSU = "FireTaimatsu";
        public const string GET_ITEM = "GetItem";
        public const string MOVE_FLOOR = "MoveFloor";
        public const string ON_SCREEN_BUTTON = "OnScreenButton";
        public const string OPEN_DOOR = "OpenDoor";
        public const string OPEN_HASHIRU_TANSU_HIKIDASHI = "OpenHashiruTansuHikidashi";
        public const string OPEN_HINT_TANSU_HIKIDASHI = "OpenHintTansuHikidashi";
        public const string OPEN_HONDANA_HIRAKI = "OpenHondanaHiraki";
        public const string OPEN_NEKO_SHIKAKE_FUTA = "OpenNekoShikakeFuta";
        public const string OPEN_TOBIRA_SHIKAKE_HIRAKI = "OpenTobiraShikakeHiraki";
        public const string PLAY_DROP_ITEM_KAMA_SOUND = "PlayDropItemKamaSound";
        public const string PLAY_FIRE_MAGIC_SOUND = "PlayFireMagicSound";
        public const string PLAY_KAIDAN_ORIRU_SOUND = "PlayKaidanOriruSound";
        public const string PLAY_PUT_MEDAMA_PARTS_SOUND = "PlayPutMedamaPartsSound";
        public const string SET_NEKO_STAMP = "SetNekoStamp";
        public const string START_RUN_SET_POSITION = "StartRunSetPosition";
        public const string START_RUN_SET_POSITION_POS3 = "StartRunSetPositionPos3";
        public const string STOP_RUN_SET_POSITION = "StopRunSetPosition";
        public const string STOP_RUN_SET_POSITION_POS3 = "StopRunSetPositionPos3";
        public const string TUKERU_FIRE_KAMA = "TukeruFireKama";
        public const string UN_DISP_MENU_BUTTON = "UnDispMenuButton";
        public const string UN_DISP_MOVE_BUTTON = "UnDispMoveButton";
        /// <summary>
        /// This string has to stay letter for letter the same as the receiving method's name;
        /// changing it here alone leaves the message with no receiver.
        /// </summary>
        public const string UN_LOCK_HASHIRU_TNASU = "UnLockHashiruTnasu";
        public const string VANISH_NEKO_OKIMONO = "VanishNekoOkimono";
    }

    public static class Language
    {
        public const int JAPANESE = 0;
        public const int ENGLISH = 1;
        public const int ARABIC = 2;
    }

    public static class SaveGame
    {
        public const int DATA_NASHI = 0;
        public const int DATA_ARI = 1;
    }

    public static class RewardedVideoType
    {
        /// <summary>
        /// WatchAdsBoard picks the hint or answer video from its own bool m_OnAnswer, not from
        /// these values.
        /// </summary>
        public const int HINT = 1;
        public const int ANSWER = 2;
    }

    /// <summary>
    /// Why the zoom item board opens: an item just obtained, or a held item tapped again.
    /// </summary>
    public static class ZoomItemType
    {
        /// <summary>
        /// ZoomItemBoard.DispItem shows its caption only when the type is GET_ITEM; ZOOM_ITEM and
        /// any other value hide it.
        /// </summary>
        public const int GET_ITEM = 1;
        public const int ZOOM_ITEM = 2;
    }

    public static class ThemeColor
    {
        /// <summary>
        /// Opaque white: all four channels at 255.
        /// </summary>
        public static readonly Color32 COLOR = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// The five eye slots on the 3F wall, in order of z (the positions Answer84 uses).
    /// </summary>
    public static class MedamaPos
    {
        /// <summary>
        /// All five slots share x and y, and z steps by about 0.207 (0.24, 0.4473, 0.6537, 0.8607,
        /// 1.068), so index 0 is the slot at z = 0.24. The array field is readonly but its elements
        /// are not, so any script can overwrite POS[i] for the rest of the game.
        /// </summary>
        public static readonly Vector3[] POS =
        {
            new Vector3(-3.9702f, 1.6995f, 0.24f),
            new Vector3(-3.9702f, 1.6995f, 0.4473f),
            new Vector3(-3.9702f, 1.6995f, 0.6537f),
            new Vector3(-3.9702f, 1.6995f, 0.8607f),
            new Vector3(-3.9702f, 1.6995f, 1.068f),
        };
    }

    public static class PoolKind
    {
        public const string EFFECT = "Effect";
    }

    public static class ResourceName
    {
        /// <summary>
        /// A plain string: the compiler checks it against no pool or asset name, so a mismatch
        /// shows only when the game runs.
        /// </summary>
        public const string EFF_KAMA_SPLASH = "EFF_KamaSplash";
    }
}
