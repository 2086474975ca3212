/*
 * Keeps the game's progress in static fields, so every script shares it without an instance, and
 * mirrors it to PlayerPrefs. Awake fills the fields from saved keys, and a missing key falls back
 * to the new-game value; Start then has the tagged UIController set itself up and show the title.
 * For a new game, NoSaveGameDataInit overwrites and saves every key. During play, the public Save
 * procs write events, items and puzzle layouts as they change. LoadGameSceneProc loads the game
 * scene and asks the UI to show gameplay a frame later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game: holds the state every script reads, loads it from PlayerPrefs at boot, shows
/// the title and loads the game scene. Persists across scene loads.
/// </summary>
public class ApplicationController : MonoBehaviour
{
    public const string GAME_SCENE = "Game";

    /// <summary>
    /// These sizes also set the saved keys: event keys run from EventInfo0 to EventInfo111, and
    /// item keys from ItemInfo0 to ItemInfo39.
    /// </summary>
    private const int EVENT_INFO_MAX = 112;
    private const int ITEM_INFO_MAX = 40;
    private const string EVENT_INFO_KEY = "EventInfo";
    private const string ITEM_INFO_KEY = "ItemInfo";

    /// <summary>
    /// Static, so the values outlive scene loads. Indexes are event numbers 0 to 111, each holding
    /// a Const.EventInfo value.
    /// </summary>
    public static int[] eventInfo = new int[EVENT_INFO_MAX];
    public static int[] itemInfo = new int[ITEM_INFO_MAX];
    /// <summary>
    /// Slot table of the six item slots; 99 marks an empty slot.
    /// </summary>
    public static int[] itemTBL = new int[6];
    /// <summary>
    /// Four flags, cleared for a new game by NoSaveGameDataInit.
    /// </summary>
    public static bool[] selectMagic = new bool[4];

    /// <summary>
    /// InitShikake replaces these arrays with new ones, so a reference to one is stale after that
    /// call.
    /// </summary>
    public static int[] shikakeHagurumaSlot = new int[4];
    public static int[] shikake43Pass = new int[2];
    public static int[] shikakeDial3Pass = new int[3];
    public static int[] shikakeToggle5Pass = new int[5];
    public static int[] shikakeNarabikae5Pass = new int[5];

    public static int floor;
    public static int nowScreenNo;
    public static int beforeScreenNo;
    public static int hintNo;
    public static int tankenCount;
    public static int tsukiPartsCount;
    public static int taruMigiStatus;
    public static int taruHidariStatus;
    public static int taruKagiBasho;
    public static int language;
    public static int saveGameOn;

    public static bool onHint;
    public static bool onMoveLock;
    public static bool onTimeLineLock;
    public static bool onItemButtonLock;
    public static bool onNewGame;
    public static bool onAspect34;
    public static bool onAspect919;
    public static bool m_OnDispButtonArea = false;

    public GameObject m_DebugObj;
    public GameObject m_AdControllerObj;

    private void Awake()
    {
        // Without this, the single-mode SceneManager.LoadScene would destroy this object along
        // with the boot scene.
        DontDestroyOnLoad(gameObject);

        // Loading in Awake fills the fields before any Start runs, including this object's own
        // call to DispTitle.
        LoadGameData();

        language = GetLanguage(Application.systemLanguage);

        // Portrait screens: 3:4 tablets are wider than 2:3, 19.5:9 phones are taller than 2:1.
        onAspect34 = (float)Screen.height / Screen.width < 1.5f;
        onAspect919 = new GetAspect().CheckAspect919();
    }

    private void Start()
    {
        // Needs an object tagged UIController, since FindWithTag returns null when none exists.
        // InitUI goes first so the title is shown on a UI that is already set up.
        GameObject uiControllerObj = GameObject.FindWithTag("UIController");
        uiControllerObj.SendMessage("InitUI");
        uiControllerObj.SendMessage("DispTitle");

        // The ad object must have a component with an InitAdProc method; with SendMessage's
        // default options, Unity logs an error if no receiver is found.
        m_AdControllerObj.SendMessage("InitAdProc");
    }

    /// <summary>
    /// Only Japanese and Arabic map to their own language; every other system language, Unknown
    /// included, falls to English.
    /// </summary>
    private static int GetLanguage(SystemLanguage _systemLanguage)
    {
        if (_systemLanguage == SystemLanguage.Japanese)
        {
            return Const.Language.JAPANESE;
        }
        if (_systemLanguage == SystemLanguage.Arabic)
        {
            return Const.Language.ARABIC;
        }
        return Const.Language.ENGLISH;
    }

    /// <summary>
    /// Reads every saved key; a key never written reads as a new game's value.
    /// </summary>
    private static void LoadGameData()
    {
        // Whether a save exists is decided only by the presence of the Floor key, which
        // NoSaveGameDataInit writes.
        saveGameOn = PlayerPrefs.HasKey(Const.PlayerPrefsKey.Floor) ? Const.SaveGame.DATA_ARI : Const.SaveGame.DATA_NASHI;

        for (int i = 0; i < eventInfo.Length; i++)
        {
            // GetInt returns the default for a missing key, so a fresh install reads every event
            // as OFF and every item as NO_ITEM.
            eventInfo[i] = PlayerPrefs.GetInt(EVENT_INFO_KEY + i, Const.EventInfo.OFF);
        }
        for (int i = 0; i < itemInfo.Length; i++)
        {
            itemInfo[i] = PlayerPrefs.GetInt(ITEM_INFO_KEY + i, Const.ItemInfo.NO_ITEM);
        }
        // 99 is the empty-slot mark, so a slot that was never saved loads as empty.
        itemTBL[0] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1, 99);
        itemTBL[1] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item2, 99);
        itemTBL[2] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item3, 99);
        itemTBL[3] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item4, 99);
        itemTBL[4] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item5, 99);
        itemTBL[5] = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item6, 99);

        floor = PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, Const.Floor.FLOOR_OKUJO);
        tankenCount = PlayerPrefs.GetInt(Const.PlayerPrefsKey.TankenCount, 0);
        tsukiPartsCount = PlayerPrefs.GetInt(Const.PlayerPrefsKey.TsukiPartsCount, 0);
        taruMigiStatus = PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruMigiStatus, Const.TaruStatus.KOWARETENAI);
        taruHidariStatus = PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruHidariStatus, Const.TaruStatus.KOWARETENAI);
        taruKagiBasho = PlayerPrefs.GetInt(Const.PlayerPrefsKey.TaruKagiBasho, 0);

        // The new-game layouts are put in place first and then serve as the GetInt defaults: with
        // no saved keys, shikakeToggle5Pass reads 2, 2, 2, 2, 2.
        InitShikake();
        // Shikake builds its tuples from the current fields on each read. Reading it after
        // InitShikake is what makes the loop fill the new arrays rather than the discarded ones.
        foreach (var (pass, key) in Shikake)
        {
            for (int i = 0; i < pass.Length; i++)
            {
                pass[i] = PlayerPrefs.GetInt(key + i, pass[i]);
            }
        }
    }

    /// <summary>
    /// The puzzle layouts with their PlayerPrefs keys.
    /// </summary>
    private static (int[] pass, string key)[] Shikake => new[]
    {
        (shikakeHagurumaSlot, Const.PlayerPrefsKey.ShikakeHagurumaSlot),
        (shikake43Pass, Const.PlayerPrefsKey.Shikake43Pass),
        (shikakeDial3Pass, Const.PlayerPrefsKey.ShikakeDial3Pass),
        (shikakeToggle5Pass, Const.PlayerPrefsKey.ShikakeToggle5Pass),
        (shikakeNarabikae5Pass, Const.PlayerPrefsKey.ShikakeNarabikae5Pass),
    };

    /// <summary>
    /// A new game's puzzle layouts.
    /// </summary>
    private static void InitShikake()
    {
        // These are new arrays, not refills of the old ones. Their lengths (4, 2, 3, 5, 5) set how
        // many keys each layout saves.
        shikakeHagurumaSlot = new int[] { 9, 0, 1, 2 };
        shikake43Pass = new int[] { 0, 0 };
        shikakeDial3Pass = new int[] { 0, 0, 0 };
        shikakeToggle5Pass = new int[] { 2, 2, 2, 2, 2 };
        shikakeNarabikae5Pass = new int[] { 0, 1, 2, 3, 4 };
    }

    /// <summary>
    /// _eventNo must be 0 to 111. Only that one key is written, and then Save flushes all pending
    /// writes.
    /// </summary>
    public static void SaveEventInfoProc(int _eventNo)
    {
        eventInfo[_eventNo] = Const.EventInfo.ON;
        PlayerPrefs.SetInt(EVENT_INFO_KEY + _eventNo, eventInfo[_eventNo]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Called wherever a puzzle layout changes, so that a continued game shows it as it was left.
    /// </summary>
    public static void SaveShikakeProc()
    {
        // Each value goes under its layout's key with the index appended, so the three dial values
        // take suffixes 0, 1 and 2.
        foreach (var (pass, key) in Shikake)
        {
            for (int i = 0; i < pass.Length; i++)
            {
                PlayerPrefs.SetInt(key + i, pass[i]);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes all forty item states, not only the one that changed.
    /// </summary>
    public static void SaveItemInfoProc()
    {
        for (int i = 0; i < itemInfo.Length; i++)
        {
            PlayerPrefs.SetInt(ITEM_INFO_KEY + i, itemInfo[i]);
        }
        PlayerPrefs.Save();
    }

    private void LoadGameScene()
    {
        // The coroutine runs on this persistent object, so it survives the scene change and can
        // resume a frame later.
        StartCoroutine(LoadGameSceneProc());
    }

    private IEnumerator LoadGameSceneProc()
    {
        SceneManager.LoadScene(GAME_SCENE);
        // The scene is in place one frame after LoadScene.
        yield return null;

        GameObject.FindWithTag("UIController").SendMessage("DispGamePlay");
    }

    /// <summary>
    /// Sent by RoomController before it builds the room: a new game starts from a cleared state,
    /// and that state is saved; a continued game keeps what was loaded.
    /// </summary>
    private void NoSaveGameDataInit()
    {
        // A continued game returns here, keeping the state it loaded.
        if (onNewGame == false)
        {
            return;
        }

        // Event keys are written here one at a time; item keys go through SaveItemInfoProc at the
        // end.
        for (int i = 0; i < eventInfo.Length; i++)
        {
            eventInfo[i] = Const.EventInfo.OFF;
            PlayerPrefs.SetInt(EVENT_INFO_KEY + i, eventInfo[i]);
        }
        for (int i = 0; i < itemInfo.Length; i++)
        {
            itemInfo[i] = Const.ItemInfo.NO_ITEM;
        }
        for (int i = 0; i < itemTBL.Length; i++)
        {
            itemTBL[i] = 99;
        }
        for (int i = 0; i < selectMagic.Length; i++)
        {
            selectMagic[i] = false;
        }
        floor = Const.Floor.FLOOR_OKUJO;
        tankenCount = 0;
        tsukiPartsCount = 0;
        taruMigiStatus = Const.TaruStatus.KOWARETENAI;
        taruHidariStatus = Const.TaruStatus.KOWARETENAI;
        taruKagiBasho = 0;
        // InitShikake swaps in new arrays, and SaveShikakeProc reads Shikake afresh, so it writes
        // those new layouts.
        InitShikake();
        SaveShikakeProc();

        // These SetInt calls are flushed by the PlayerPrefs.Save inside SaveItemInfoProc just
        // below.
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item1, itemTBL[0]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item2, itemTBL[1]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item3, itemTBL[2]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item4, itemTBL[3]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item5, itemTBL[4]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item6, itemTBL[5]);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, floor);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, tankenCount);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, tsukiPartsCount);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruMigiStatus, taruMigiStatus);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruHidariStatus, taruHidariStatus);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruKagiBasho, taruKagiBasho);
        SaveItemInfoProc();

        // The Floor key written above already makes a later LoadGameData see a save; this keeps
        // the field in step now.
        saveGameOn = Const.SaveGame.DATA_ARI;
    }

    private void SetActiveDebugObj(bool _active)
    {
        // m_DebugObj must be assigned before this is called.
        m_DebugObj.SetActive(_active);
    }
}
