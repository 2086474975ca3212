/*
 * Sets up and animates the props of one floor from the global flags in
 * ApplicationController.eventInfo and the static flags on RoomController. Awake caches each child
 * object by its hierarchy path and saves the starting local transforms that SetInitRoom later
 * restores. SetInitRoom reads those flags and puts every prop in the matching state. The PlayAnime
 * methods start a PlayableDirector and raise a flag; Update polls until the director stops, then
 * messages the UIController and PanelWall objects once. The drawer methods tween a drawer with
 * DOTween and keep its open/closed state in a RoomController static, so the state outlives this
 * component.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Playables;

public class FloorF3Controller : MonoBehaviour {

    private GameObject m_SetItemMakiObj = null;

    // ハシル簞笥
    private GameObject m_HashiruTansuObj = null;
    /// <summary>
    /// Start pose captured in Awake; SetInitRoom writes both back on every call, before the
    /// Animator's Run flag is cleared and StartRun or StopRun is sent.
    /// </summary>
    private Vector3 m_HashiruTansuPosBK;
    private Quaternion m_HashiruTansuRotateBK;
    // ハシル簞笥引き出し
    private GameObject m_HashiruTansuHikidashiObj = null;
    /// <summary>
    /// Closed position of the drawer. SetInitRoom copies it and only swaps z to 0.978 when the
    /// drawer is flagged open, so x and y always come from this value.
    /// </summary>
    private Vector3 m_HashiruTansuHikidashiPosBK;

    // 簞笥のヒント引き出し
    private GameObject m_TansuHintHikidashiObj = null;

    // 牆壁ブロック
    private GameObject[] m_WallBlockObj = new GameObject[7];
    /// <summary>
    /// Parallel to m_WallBlockObj: entry i is the starting local position of block i, restored when
    /// F3_WALL_SLIDE is OFF.
    /// </summary>
    private Vector3[] m_WallBlockPosBK = new Vector3[7];
    // 見本の1枚のパーツ（左側）
    private GameObject m_SetItemTsukiPartsLObj = null;
    // 見本の1枚のパーツ（右側）
    private GameObject m_SetItemTsukiPartsRObj = null;
    // 壁仕掛けダイヤル（左側）
    private GameObject m_KabeShikakeDialLObj = null;
    // 壁仕掛けダイヤル（右側）
    private GameObject m_KabeShikakeDialRObj = null;
    // 壁仕掛けダイヤル回転角度
    private readonly float[] m_KabeShikakeDialKaitenKakudo = new float[] { 0.0f, 45.0f, 90.0f, 135.0f, 180.0f, 225.0f, 270.0f, 315.0f };

    // ピクシーの鍵アニメオブジェクト
    private GameObject m_AnimeItemKeyPixieObj = null;

    // ピクシー籠（蔵開く前）
    private GameObject m_PixieKagoJyomaeObj = null;
    // ピクシー籠（扉側）
    private GameObject m_PixieKagoTobiraObj = null;

    // ピクシー
    private GameObject m_PixieObj = null;

    // 扉
    private GameObject m_TobiraObj = null;
    /// <summary>
    /// Door rotation from Awake, restored while OPEN_KAGURA is OFF; when it is ON the door is set
    /// to -40 degrees on Y instead.
    /// </summary>
    private Quaternion m_TobiraRotateBK;
    // 扉ダイヤル
    private GameObject m_TobiraShikakeDialObj = null;
    // セットアイテム扉目玉
    private GameObject m_SetItemTobiraMedamaObj = null;
    // 扉仕掛け開き
    private GameObject m_TobiraShikakeHirakiObj = null;
    /// <summary>
    /// Flap rotation from Awake, used only while UNCLOKED_TOBIRA is OFF; once it is ON the flap is
    /// set to -170 degrees on X.
    /// </summary>
    private Quaternion m_TobiraShikakeHirakiRotateBK;
    // 扉仕掛け開き倒すタイマー
    private bool m_OnOpenTobiraHiraki = false;
    /// <summary>
    /// Seconds since OpenTobiraShikakeHiraki started the flap. Update uses it directly as the Lerp
    /// factor, so the swing takes one second.
    /// </summary>
    private float m_Timer = 0.0f;

    // 目玉
    private GameObject[] m_MedamaObj = new GameObject[5];

    // テーブル引き出し
    private GameObject m_TableHikidashiObj = null;
    private Vector3 m_TableHikidashiPosBK;

    // ねこスタンプ
    private GameObject m_NekoStampKumonosuObj = null;
    private GameObject m_NekoStampHoneObj = null;
    private GameObject m_NekoStampPixieHaneObj = null;
    private GameObject m_NekoStampUrokoObj = null;
    private GameObject m_NekoStampMandrakeObj = null;
    private GameObject m_NekoStampJewelObj = null;

    // 壁がスライドして開ける
    public PlayableDirector m_OpenWall = null;
    /// <summary>
    /// Raised by PlayAnimeOpenWall and cleared by Update once m_OpenWall stops playing, so the end
    /// handling runs once per Play.
    /// </summary>
    private bool m_OnOpenWall = false;

    // 解除ピクシー籠
    public PlayableDirector m_UnlockPixieKago = null;
    /// <summary>
    /// Raised by PlayAnimeUnlockPixieKago; watched by Update like m_OnOpenWall.
    /// </summary>
    private bool m_OnUnlockPixieKago = false;

    // ピクシーが脱出
    public PlayableDirector m_PixieEscape = null;
    /// <summary>
    /// Raised by PlayAnimePixieEscape; watched by Update like m_OnOpenWall.
    /// </summary>
    private bool m_OnPixieEscape = false;

    /// <summary>
    /// One latch shared by all three timelines. Update sets it after handling a finished timeline,
    /// which blocks every end branch until a PlayAnime method or SetInitRoom clears it again.
    /// </summary>
    private bool m_OnEnd = false;

    /// <summary>
    /// Every lookup chains .gameObject onto Transform.Find, so a renamed or missing child throws a
    /// NullReferenceException here. The backups must be read here, before SetInitRoom or any tween
    /// moves the objects.
    /// </summary>
    void Awake () {
        m_SetItemMakiObj = gameObject.transform.Find("set_item_maki").gameObject;
        m_HashiruTansuObj = gameObject.transform.Find("F3_hashiru_tansu").gameObject;
        m_HashiruTansuPosBK = m_HashiruTansuObj.transform.localPosition;
        m_HashiruTansuRotateBK = m_HashiruTansuObj.transform.localRotation;
        m_HashiruTansuHikidashiObj = gameObject.transform.Find("F3_hashiru_tansu/F3_hashiru_tansu_hikidashi").gameObject;
        m_HashiruTansuHikidashiPosBK = m_HashiruTansuHikidashiObj.transform.localPosition;
        m_TansuHintHikidashiObj = gameObject.transform.Find("F3_tansu_hint_hikidashi").gameObject;
        m_WallBlockObj[0] = gameObject.transform.Find("F3_wallBlock1").gameObject;
        m_WallBlockObj[1] = gameObject.transform.Find("F3_wallBlock2").gameObject;
        m_WallBlockObj[2] = gameObject.transform.Find("F3_wallBlock3").gameObject;
        m_WallBlockObj[3] = gameObject.transform.Find("F3_wallBlock4").gameObject;
        m_WallBlockObj[4] = gameObject.transform.Find("F3_wallBlock5").gameObject;
        m_WallBlockObj[5] = gameObject.transform.Find("F3_wallBlock6").gameObject;
        m_WallBlockObj[6] = gameObject.transform.Find("F3_wallBlock7").gameObject;
        // Runs over m_WallBlockPosBK.Length, which is 7, the same as m_WallBlockObj, so each of
        // the seven blocks found above gets its backup.
        for (int i = 0; i < m_WallBlockPosBK.Length; i++) {
            m_WallBlockPosBK[i] = m_WallBlockObj[i].transform.localPosition;
        }
        m_SetItemTsukiPartsLObj = gameObject.transform.Find("F3_kabe_shikake_dialL/set_item_tsuki_partsL").gameObject;
        m_SetItemTsukiPartsRObj = gameObject.transform.Find("F3_kabe_shikake_dialR/set_item_tsuki_partsR").gameObject;
        m_KabeShikakeDialLObj = gameObject.transform.Find("F3_kabe_shikake_dialL").gameObject;
        m_KabeShikakeDialRObj = gameObject.transform.Find("F3_kabe_shikake_dialR").gameObject;
        m_AnimeItemKeyPixieObj = gameObject.transform.Find("anime_item_key_pixie").gameObject;
        m_PixieKagoJyomaeObj = gameObject.transform.Find("F3_pixie_kago_jyomae").gameObject;
        m_PixieKagoTobiraObj = gameObject.transform.Find("F3_pixie_kago_tobira").gameObject;
        m_PixieObj = gameObject.transform.Find("pixie").gameObject;
        m_TobiraObj = gameObject.transform.Find("F3_tobira").gameObject;
        m_TobiraRotateBK = m_TobiraObj.transform.localRotation;
        m_SetItemTobiraMedamaObj = gameObject.transform.Find("F3_tobira/set_item_tobira_medama").gameObject;
        m_TobiraShikakeHirakiObj = gameObject.transform.Find("F3_tobira/F3_tobira_shikake_hiraki").gameObject;
        m_TobiraShikakeHirakiRotateBK = m_TobiraShikakeHirakiObj.transform.localRotation;
        m_TobiraShikakeDialObj = gameObject.transform.Find("F3_tobira/F3_tobira_shikake_dial").gameObject;
        m_MedamaObj[0] = gameObject.transform.Find("F3_medama1").gameObject;
        m_MedamaObj[1] = gameObject.transform.Find("F3_medama2").gameObject;
        m_MedamaObj[2] = gameObject.transform.Find("F3_medama3").gameObject;
        m_MedamaObj[3] = gameObject.transform.Find("F3_medama4").gameObject;
        m_MedamaObj[4] = gameObject.transform.Find("F3_medama5").gameObject;
        m_TableHikidashiObj = gameObject.transform.Find("F3_table_hikidashi").gameObject;
        m_NekoStampKumonosuObj = gameObject.transform.Find("F3_neko_stamp_kumonosu").gameObject;
        m_NekoStampHoneObj = gameObject.transform.Find("F3_neko_stamp_hone").gameObject;
        m_NekoStampPixieHaneObj = gameObject.transform.Find("F3_neko_stamp_pixiehane").gameObject;
        m_NekoStampUrokoObj = gameObject.transform.Find("F3_neko_stamp_uroko").gameObject;
        m_NekoStampMandrakeObj = gameObject.transform.Find("F3_neko_stamp_mandrake").gameObject;
        m_NekoStampJewelObj = gameObject.transform.Find("F3_neko_stamp_jewel").gameObject;
    }

    void Update () {
        // Checks the director's state, not an event, so the end runs on the first frame the
        // director is no longer Playing. That covers both a finished timeline and one that was
        // stopped.
        if (m_OnOpenWall && !m_OnEnd && m_OpenWall.state != PlayState.Playing) {
            m_OnEnd = true;
            m_OnOpenWall = false;
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
            // Clears the global timeline lock and shows the menu button again, then passes screen
            // number 463 to the PanelWall object.
            ApplicationController.onTimeLineLock = false;
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 463);
        }
        if (m_OnUnlockPixieKago && !m_OnEnd && m_UnlockPixieKago.state != PlayState.Playing) {
            m_OnEnd = true;
            m_OnUnlockPixieKago = false;
            // Unlike the other two endings, this branch leaves the menu button and the timeline
            // lock alone. It hides the key animation object and the cage object, then passes
            // screen 473.
            UnDispAnimeItemKeyPixie();
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 473);
        }
        if (m_OnPixieEscape && !m_OnEnd && m_PixieEscape.state != PlayState.Playing) {
            m_OnEnd = true;
            m_OnPixieEscape = false;
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
            ApplicationController.onTimeLineLock = false;
            // The pixie is hidden after it escapes. SetInitRoom keeps it hidden while
            // UNCLOKED_PIXIE_KAGO is ON.
            m_PixieObj.SetActive(false);
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 474);
        }

        if (m_OnOpenTobiraHiraki == true) {
            m_Timer += Time.deltaTime;
            // When a frame pushes the timer past 1.0, the flap snaps to exactly -170 degrees, the
            // menu button returns, and screen 415 is passed. This happens once, because the flag
            // is cleared first.
            if (m_Timer >= 1.0f) {
                m_OnOpenTobiraHiraki = false;
                m_TobiraShikakeHirakiObj.transform.localRotation = Quaternion.Euler(new Vector3(-170.0f, 0.0f, 0.0f));
                GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 415);
            } else {
                // Quaternion.Lerp clamps its factor to 0..1. At 0.5 s the flap sits halfway, near
                // -85 degrees on X. The 1.0 branch above sets the final -170.
                m_TobiraShikakeHirakiObj.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f)), Quaternion.Euler( new Vector3(-170.0f, 0.0f, 0.0f)), m_Timer);
            }
        }
    }

    /// <summary>
    /// Clears every running-animation flag and the shared latch first, so a timeline or flap swing
    /// cut short by leaving the room is not reported later. It then rebuilds each prop from the
    /// saved flags.
    /// </summary>
    void SetInitRoom() {
        m_OnOpenWall = false;
        m_OnUnlockPixieKago = false;
        m_OnEnd = false;
        m_OnOpenTobiraHiraki = false;
        m_OnPixieEscape = false;
        DispSetItemMaki();

        // When the flag is ON, a fresh fire is spawned on each call. When it is OFF, every object
        // tagged EFFFire in the scene is despawned back to the Effect pool, whichever floor
        // spawned it.
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.FIRE_TAIMATSU] == Const.EventInfo.ON) {
            FireTaimatsu();
        } else {
            GameObject[] fireObj = GameObject.FindGameObjectsWithTag("EFFFire");
            for (int i = 0; i < fireObj.Length; i++) {
                PoolManager.Pools["Effect"].Despawn(fireObj[i].transform);
            }
        }
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.FIRE_KAMA] == Const.EventInfo.ON) {
            FireKama();
        } else {
            GameObject[] fireObj = GameObject.FindGameObjectsWithTag("EFFKamaFire");
            for (int i = 0; i < fireObj.Length; i++) {
                PoolManager.Pools["Effect"].Despawn(fireObj[i].transform);
            }
        }

        // The drawer's open state is kept in a RoomController static, so the drawer comes back
        // open after the room is left and entered again.
        if (RoomController.m_OnF3OpenHashiruTansuHikidashi) {
            Vector3 vec = m_HashiruTansuHikidashiPosBK;
            vec.z = 0.978f;
            m_HashiruTansuHikidashiObj.transform.localPosition = vec;
        } else {
            m_HashiruTansuHikidashiObj.transform.localPosition = m_HashiruTansuHikidashiPosBK;
        }
        m_HashiruTansuObj.transform.localPosition = m_HashiruTansuPosBK;
        m_HashiruTansuObj.transform.localRotation = m_HashiruTansuRotateBK;
        var anim = m_HashiruTansuObj.GetComponent<Animator>();
        anim.SetBool("Run", false);

        // The chest runs only when it is unlocked and F3_POS3_HASHIRU_TANSU is still OFF. A fixed
        // list of screen numbers sends StartRunSetPosition to the object tagged HashiruTansu,
        // screen 410 sends the Pos3 variant, and every other screen sends StartRun to the cached
        // object.
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON && ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF) {
            if (ApplicationController.nowScreenNo == 440 || ApplicationController.nowScreenNo == 441 || ApplicationController.nowScreenNo == 480 || ApplicationController.nowScreenNo == 485 || ApplicationController.nowScreenNo == 486 || ApplicationController.nowScreenNo == 421) {
                GameObject.FindWithTag("HashiruTansu").SendMessage("StartRunSetPosition");
            }
            else if (ApplicationController.nowScreenNo == 410) {
                GameObject.FindWithTag("HashiruTansu").SendMessage("StartRunSetPositionPos3");
            } else {
                m_HashiruTansuObj.SendMessage("StartRun");
            }
        } else {
            m_HashiruTansuObj.SendMessage("StopRun");
        }

        // Only z differs between the two states: -3.781 open and -4.095 closed. These are the same
        // targets the hint drawer tweens use.
        if (RoomController.m_OnF3OpenTansuHintHikidashi) {
            m_TansuHintHikidashiObj.transform.localPosition = new Vector3(-1.6566f, 0.512f, -3.781f);
        } else {
            m_TansuHintHikidashiObj.transform.localPosition = new Vector3(-1.6566f, 0.512f, -4.095f);
        }

        // Before the wall slides, every block is shown again at its Awake position. After it
        // slides, all seven blocks are hidden rather than moved.
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_WALL_SLIDE] == Const.EventInfo.OFF) {
            for (int i = 0; i < m_WallBlockObj.Length; i++) {
                m_WallBlockObj[i].SetActive(true);
                m_WallBlockObj[i].transform.localPosition = m_WallBlockPosBK[i];
            }
        } else {
            for (int i = 0; i < m_WallBlockObj.Length; i++) {
                m_WallBlockObj[i].SetActive(false);
            }
        }

        m_SetItemTsukiPartsLObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.PARTS_L] == Const.EventInfo.ON);
        m_SetItemTsukiPartsRObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.PARTS_R] == Const.EventInfo.ON);
        // shikake43Pass[0] and [1] index the eight-entry angle table, so each must lie in 0..7, or
        // an IndexOutOfRangeException is thrown. For example, 3 gives 135 degrees on X, with Y
        // fixed at -22.417.
        m_KabeShikakeDialLObj.transform.localRotation = Quaternion.Euler(new Vector3(m_KabeShikakeDialKaitenKakudo[ApplicationController.shikake43Pass[0]], -22.417f, 0.0f));
        m_KabeShikakeDialRObj.transform.localRotation = Quaternion.Euler(new Vector3(m_KabeShikakeDialKaitenKakudo[ApplicationController.shikake43Pass[1]], -22.417f, 0.0f));

        m_AnimeItemKeyPixieObj.SetActive(false);
        // The same flag controls both the cage object and the cage door: OFF shows the cage with
        // its door at 0, ON hides it and swings the door to -110 degrees on Y.
        m_PixieKagoJyomaeObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_PIXIE_KAGO] == Const.EventInfo.OFF);
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_PIXIE_KAGO] == Const.EventInfo.OFF) {
            m_PixieKagoTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
        } else {
            m_PixieKagoTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -110.0f, 0.0f));
        }

        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_PIXIE_KAGO] == Const.EventInfo.OFF) {
            m_PixieObj.SetActive(true);
            // While the cage is still locked, the pixie goes back to a fixed pose inside it, so
            // any movement from an unfinished escape timeline is undone.
            m_PixieObj.transform.localPosition = new Vector3(-3.902f, 1.0f, -0.846f);
            m_PixieObj.transform.localRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
        } else {
            m_PixieObj.SetActive(false);
        }

        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.OPEN_KAGURA] == Const.EventInfo.OFF) {
            m_TobiraObj.transform.localRotation = m_TobiraRotateBK;
        } else {
            m_TobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -40.0f, 0.0f));
        }

        m_SetItemTobiraMedamaObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_TOBIRA] == Const.EventInfo.ON);
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_TOBIRA] == Const.EventInfo.OFF) {
            m_TobiraShikakeHirakiObj.transform.localRotation = m_TobiraShikakeHirakiRotateBK;
        } else {
            m_TobiraShikakeHirakiObj.transform.localRotation = Quaternion.Euler(new Vector3(-170.0f, 0.0f, 0.0f));
        }
        // The dial rotation lives on RoomController, not in this component, so the last turned
        // angle survives re-entry.
        m_TobiraShikakeDialObj.transform.localRotation = RoomController.m_F3TobiraShikakeDialRotateBK;

        // Only the fifth medama depends on a flag. The other four stay in whatever active state
        // they already have.
        m_MedamaObj[4].SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.OPEN_GARDEN_TOBIRA] == Const.EventInfo.ON);
        // shikakeNarabikae5Pass maps a slot to an object: the medama at index pass[i] goes to
        // POS[i]. With pass {2,0,1,3,4}, F3_medama3 lands at POS[0]. A duplicate entry moves one
        // medama twice and leaves another where it was.
        for (int i = 0; i < m_MedamaObj.Length; i++) {
            m_MedamaObj[ApplicationController.shikakeNarabikae5Pass[i]].transform.localPosition = Const.MedamaPos.POS[i];
        }

        if (RoomController.m_OnF3OpenTableHikidashi) {
            m_TableHikidashiObj.transform.localPosition = new Vector3(-1.948f, 0.6806f, -0.0023f);
        } else {
            m_TableHikidashiObj.transform.localPosition = new Vector3(-3.1403f, 0.6806f, -0.0023f);
        }

        // F3_houki is looked up on every call, not cached, and gets its own SetInitProc reset.
        gameObject.transform.Find("F3_houki").gameObject.SendMessage("SetInitProc");

        // 釜炎上
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.FIRE_KAMA] == Const.EventInfo.ON) {
            // Spawned here at the end, after the FIRE_KAMA branch near the top has already spawned
            // or cleared the fire, so the extra effect follows the same flag.
            KamaEffect();
        }

        SetNekoStamp();
    }

    /// <summary>
    /// Each stamp's visibility mirrors its SOLVED flag, ON shows and OFF hides, so stamps never
    /// need separate saving.
    /// </summary>
    void SetNekoStamp() {
        m_NekoStampKumonosuObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.KUMONOSU_SOLVED] == Const.EventInfo.ON);
        m_NekoStampHoneObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.HONE_SOLVED] == Const.EventInfo.ON);
        m_NekoStampPixieHaneObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.PIXIEHANE_SOLVED] == Const.EventInfo.ON);
        m_NekoStampUrokoObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.UROKO_SOLVED] == Const.EventInfo.ON);
        m_NekoStampMandrakeObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.MANDRAKE_SOLVED] == Const.EventInfo.ON);
        m_NekoStampJewelObj.SetActive(ApplicationController.eventInfo[(int)Const.EventInfoKind.JEWEL_SOLVED] == Const.EventInfo.ON);
    }

    void DispSetItemMaki() {
        if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNCLOKED_KAGURA] == Const.EventInfo.ON) {
            m_SetItemMakiObj.SetActive(true);
        } else {
            m_SetItemMakiObj.SetActive(false);
        }
    }

    void FireTaimatsu() {
        Transform fireObj = null;
        // Looks up the prefab by name in the Effect pool and spawns it at fixed coordinates with
        // no rotation. Each call adds another instance.
        fireObj = PoolManager.Pools["Effect"].prefabs["EFF_Fire"];
        PoolManager.Pools["Effect"].Spawn(fireObj, new Vector3(0.0f, 11.571f, 4.620f), Quaternion.identity);
    }

    void FireKama() {
        Transform fireObj = null;
        fireObj = PoolManager.Pools["Effect"].prefabs["EFF_KamaFire"];
        PoolManager.Pools["Effect"].Spawn(fireObj, new Vector3(3.37f, 10.257f, -0.79f), Quaternion.identity);
    }

    void KamaEffect() {
        Transform sozoObj = null;
        sozoObj = PoolManager.Pools["Effect"].prefabs["EFF_KamaEffect"];
        PoolManager.Pools["Effect"].Spawn(sozoObj, new Vector3(3.73f, 11.58f, -0.74f), Quaternion.identity);
    }

    /// <summary>
    /// Same spawns as SetInitRoom's FIRE_KAMA path, plus a sound. Calling it again while the fire
    /// burns stacks more effect instances.
    /// </summary>
    void TukeruFireKama() {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayFireMagicSound");
        FireKama();
        KamaEffect();
    }

    /// <summary>
    /// Clears the shared latch before raising the flag, so Update can run this timeline's end even
    /// after an earlier timeline has finished.
    /// </summary>
    void PlayAnimeOpenWall() {
        m_OnEnd = false;
        m_OnOpenWall = true;
        m_OpenWall.Play();
    }

    void PlayAnimeUnlockPixieKago() {
        m_OnEnd = false;
        m_OnUnlockPixieKago = true;
        m_UnlockPixieKago.Play();
    }

    void PlayAnimePixieEscape() {
        m_OnEnd = false;
        m_OnPixieEscape = true;
        m_PixieEscape.Play();
    }

    /// <summary>
    /// Also called from Update when the cage timeline ends, which hides the cage object shown while
    /// the cage was still locked.
    /// </summary>
    void UnDispAnimeItemKeyPixie() {
        m_AnimeItemKeyPixieObj.SetActive(false);
        m_PixieKagoJyomaeObj.SetActive(false);
    }

    void DispTobiraMedamaParts() {
        m_SetItemTobiraMedamaObj.SetActive(true);
    }

    /// <summary>
    /// Only resets the timer and raises the flag. Update drives the swing and the end messages.
    /// </summary>
    void OpenTobiraShikakeHiraki() {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");
        m_Timer = 0.0f;
        m_OnOpenTobiraHiraki = true;
    }

    /// <summary>
    /// Tweens the door to -40 on Y over 2 seconds, the same angle SetInitRoom uses once OPEN_KAGURA
    /// is ON. The menu button and screen 410 come back only in the completion callback.
    /// </summary>
    void OpenDoor() {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenTetsuDoorSound");
        m_TobiraObj.transform.DORotate(new Vector3(0.0f, -40.0f, 0.0f), 2.0f).OnComplete(() => {
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 410);
        });
    }

    /// <summary>
    /// The static flag is set before the tween starts, so a second call during the 0.8 second slide
    /// returns early. The open x of -1.948 matches the position SetInitRoom restores.
    /// </summary>
    void OpenTableHikidashi() {
        if (RoomController.m_OnF3OpenTableHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenTableHikidashi = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_TableHikidashiObj.transform.DOLocalMoveX(-1.948f, 0.8f));
    }

    /// <summary>
    /// Mirror of OpenTableHikidashi: it does nothing unless the drawer is open, and tweens back to
    /// -3.1403, the closed x used by SetInitRoom.
    /// </summary>
    void CloseTableHikidashi() {
        if (!RoomController.m_OnF3OpenTableHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenTableHikidashi = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_TableHikidashiObj.transform.DOLocalMoveX(-3.1403f, 0.8f));
    }

    void UnLockHashiruTnasu() {
        m_HashiruTansuObj.SendMessage("UnLockMagic");
    }

    /// <summary>
    /// Slides only z to 0.978, the same value SetInitRoom applies when this drawer is flagged open.
    /// </summary>
    void OpenHashiruTansuHikidashi() {
        if (RoomController.m_OnF3OpenHashiruTansuHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenHashiruTansuHikidashi = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_HashiruTansuHikidashiObj.transform.DOLocalMoveZ(0.978f,0.8f));
    }

    /// <summary>
    /// Tweens z to 0.4679, but SetInitRoom restores the closed drawer to its Awake backup instead,
    /// so the two closed positions agree only if that backup's z is 0.4679.
    /// </summary>
    void CloseHashiruTansuHikidashi() {
        if (!RoomController.m_OnF3OpenHashiruTansuHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenHashiruTansuHikidashi = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_HashiruTansuHikidashiObj.transform.DOLocalMoveZ(0.4679f, 0.8f));
    }

    /// <summary>
    /// Same guarded pattern: the static flag changes first, then the 0.8 second z tween runs toward
    /// -3.781 to open or -4.095 to close.
    /// </summary>
    void OpenHintTansuHikidashi() {
        if (RoomController.m_OnF3OpenTansuHintHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenTansuHintHikidashi = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_TansuHintHikidashiObj.transform.DOLocalMoveZ(-3.781f, 0.8f));
    }

    void CloseHintTansuHikidashi() {
        if (!RoomController.m_OnF3OpenTansuHintHikidashi) {
            return;
        }
        RoomController.m_OnF3OpenTansuHintHikidashi = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        Sequence sequencer = DOTween.Sequence();
        sequencer.Append(m_TansuHintHikidashiObj.transform.DOLocalMoveZ(-4.095f, 0.8f));
    }
}
