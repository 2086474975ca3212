/*
 * Runs one room's scene objects: Awake caches its named children and their starting transforms,
 * and SetInitRoom later rebuilds the room from those snapshots and from
 * ApplicationController.eventInfo flags. Update drives three things at once: a timed, looping
 * trail of six cat footprints, a dragon object that bobs up and down, and polling of three
 * PlayableDirector timelines whose completion triggers screen changes or a hint. The private
 * action methods are not called inside the class. They start tweens, effects or timelines and
 * share the m_OnEnd guard with Update. The flags set by those methods are the only link between an
 * action and its completion handling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using PathologicalGames;
using TouchScript.Gestures;
using TouchScript.Hit;
using GameC;
using DG.Tweening;
using System.Collections;

using GameCNS;

/// <summary>
/// フロア2の処理
/// </summary>
/// <remarks>
/// フロア2の処理を行う
/// </remarks>
public class FloorF2Controller : MonoBehaviour
{
    // 猫足跡アニメのon/off
    private bool m_OnAshiato;

    // 猫足跡の処理で使用する時間
    private float m_NekoTimer;


    // テレビポスター
    private GameObject m_PosterObj;

    // 傷のテレビポスター
    private GameObject m_PosterYaburetaObj;


    // 何もなかった窓左（画像入替）
    private GameObject m_DemadoMadoLObj;

    // 何もなかった窓右（画像入替）
    private GameObject m_DemadoMadoRObj;


    // 何もなかった窓左の回転角度保存用
    private Quaternion m_DemadoMadoLRotateBK;

    // 何もなかった窓右の回転角度保存用
    private Quaternion m_DemadoMadoRRotateBK;


    // 危険生物
    private GameObject m_DragonUrokoObj;

    // 危険生物の初期位置保存用
    private Vector3 m_DragonUrokoPosBK;

    // 危険生物を上下反復移動させるオブジェクトのon/off
    private bool m_OnMoveDragonUroko;

    // 危険生物を上下反復移動させる処理で使用する時間
    private float m_DragonTimer;

    // 危険生物を上下反復移動時の起点の座標
    private Vector3 m_FromPos;

    // 危険生物を上下反復移動時の終点の座標
    private Vector3 m_ToPos;


    // 大扉（画像）
    private GameObject m_TobiraObj;

    // 大扉の回転角度保存用
    private Quaternion m_TobiraRotateBK;

    // 皿のドーナッツ
    private GameObject m_SetItemDonutObj;

    // 皿のドーナッツの初期位置保存用
    private Vector3 m_SetItemDonutPosBK;

    // 皿のドーナッツの初期回転角度保存用
    private Quaternion m_SetItemDonutRotateBK;

    // ねずみのための扉
    private GameObject m_NezumiTobiraObj;

    // ねずみのための扉のの回転角度保存用
    private Quaternion m_NezumiTobiraRotateBK;

    // 目玉
    private GameObject m_MedamaObj;

    // 目玉の位置保存用
    private Vector3 m_MedamaPosBK;

    // 目玉の回転角度保存用
    private Quaternion m_MedamaRotateBK;


    // 羽ペンアニメーション
    private GameObject m_HanePenObj;

    // 羽ペンアニメーションの初期位置保存用
    private Vector3 m_HanePenPosBK;

    // 羽ペン壊れたやつのオブジェクト
    private GameObject m_HanePenKowaretaObj;


    // スクロールヒント
    private GameObject m_ScrollHintObj;


    // ねずみドーナッツアリアニメーション再生用ディレクター
    public PlayableDirector m_NezumiDonutAri;

    // ねずみドーナッツアリアニメーション実行中のon/off
    private bool m_OnNezumiDonutAri;


    // ねずみ目玉ドーゾアニメーション再生用ディレクター
    public PlayableDirector m_NezumiMedamaDozo;

    // ねずみ目玉ドーゾアニメーション実行中のon/off
    private bool m_OnNezumiMedamaDozo;


    // 羽ペンアニメーション再生用ディレクター
    public PlayableDirector m_HanepenAnime;

    // 羽ペンアニメーション実行中のon/off
    private bool m_OnHanepenAnime;

    // 猫足跡アニメの各パーツオブジェクト保存用
    private GameObject[] m_NekoAshiatoObj = new GameObject[6];

    // 猫足跡アニメの各パーツの表示開始待機もろもろ
    private bool[] m_OnStep = new bool[11];



    // アニメ終了時の対応実行済みのon/off（複数回呼ばれ対策用）
    private bool m_OnEnd;

    // ポーズ入っていたら処理やり直す用
    private bool m_OnCheckTimeStop;


    //======================================================================

    /// <summary>
    /// 初期化時の処理
    /// </summary>
    /// <remarks>
    /// 部屋の各オブジェクトを取得し、初期位置・回転角度を保存する
    /// </remarks>
    void Awake()
    {
        // Transform.Find only searches this object's children by name. If a name is missing, Find
        // returns null and reading .gameObject throws, so the hierarchy must contain every name
        // used here.
        this.m_PosterObj = this.gameObject.transform.Find("F2_poster").gameObject;
        this.m_PosterYaburetaObj = this.gameObject.transform.Find("F2_poster_yabureta").gameObject;

        this.m_DemadoMadoLObj = this.gameObject.transform.Find("F2_demado_madoL").gameObject;
        this.m_DemadoMadoRObj = this.gameObject.transform.Find("F2_demado_madoR").gameObject;
        // The window rotations are captured before anything moves them, so SetInitRoom can restore
        // the closed state whenever eventInfo[71] is OFF.
        this.m_DemadoMadoLRotateBK = this.m_DemadoMadoLObj.transform.localRotation;
        this.m_DemadoMadoRRotateBK = this.m_DemadoMadoRObj.transform.localRotation;

        this.m_DragonUrokoObj = this.gameObject.transform.Find("F2_dragon_uroko").gameObject;
        // The dragon's starting position becomes one end of its bobbing path in SetInitRoom.
        this.m_DragonUrokoPosBK = this.m_DragonUrokoObj.transform.localPosition;

        this.m_TobiraObj = this.gameObject.transform.Find("F2_tobira").gameObject;
        this.m_TobiraRotateBK = this.m_TobiraObj.transform.localRotation;

        // Both position and rotation of the donut are kept, and SetInitRoom writes them back every
        // time, whether the donut is visible or not.
        this.m_SetItemDonutObj = this.gameObject.transform.Find("set_item_donut").gameObject;
        this.m_SetItemDonutPosBK = this.m_SetItemDonutObj.transform.localPosition;
        this.m_SetItemDonutRotateBK = this.m_SetItemDonutObj.transform.localRotation;

        this.m_NezumiTobiraObj = this.gameObject.transform.Find("F2_nezumiDoor").gameObject;
        this.m_NezumiTobiraRotateBK = this.m_NezumiTobiraObj.transform.localRotation;

        // The eye's position and rotation are saved so SetInitRoom can put it back outside the
        // state where eventInfo[81] is ON and eventInfo[82] is OFF.
        this.m_MedamaObj = this.gameObject.transform.Find("get_item_medama5").gameObject;
        this.m_MedamaPosBK = this.m_MedamaObj.transform.localPosition;
        this.m_MedamaRotateBK = this.m_MedamaObj.transform.localRotation;

        // Only the pen's position is saved. SetInitRoom chooses between this position and a fixed
        // end position depending on eventInfo[91].
        this.m_HanePenObj = this.gameObject.transform.Find("F2_hanepen").gameObject;
        this.m_HanePenPosBK = this.m_HanePenObj.transform.localPosition;

        this.m_HanePenKowaretaObj = this.gameObject.transform.Find("F2_hanepen_kowareta").gameObject;

        // The scroll hint is shown either when the pen timeline ends in Update or directly by
        // SetInitRoom when eventInfo[91] is ON.
        this.m_ScrollHintObj = this.gameObject.transform.Find("F2_scroll_hint").gameObject;
    }


    // 毎フレームに実行されるメソッド
    // Unityのライフサイクルメソッド
    void Update()
    {
        // 猫足跡が歩いているか
        if (this.m_OnAshiato == true)
        {
            // カウント加算
            this.m_NekoTimer = this.m_NekoTimer + Time.deltaTime;

            // 1つ目の足跡を設置
            if (this.m_OnStep[0] == true)
            {
                // Footprints appear every 0.5 s from 1.5 s to 4.0 s on m_NekoTimer, which
                // StartNekoAshiato resets. Each one is destroyed 2 s after it appears, so at most
                // four are on screen at once. For example, at 3.5 s print 1 goes and print 5
                // arrives, leaving prints 2 to 5.
                if (this.m_NekoTimer >= 1.5f)
                {
                    // The flag is cleared before acting. The timer keeps growing past the
                    // threshold, so without this the print would be spawned again on every later
                    // frame of the cycle.
                    this.m_OnStep[0] = false;

                    // 1つ目
                    this.DispNekoAshiato1();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        // The sound plays only while nowScreenNo is exactly 545; on any other
                        // screen the prints appear silently. Odd-numbered prints use the
                        // right-foot sound and even-numbered ones the left.
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
                    }
                }
            }

             // 2つ目の足跡を設置
            if (this.m_OnStep[1] == true)
            {
                if (this.m_NekoTimer >= 2.0f)
                {
                    this.m_OnStep[1] = false;

                    // 2つ目
                    this.DispNekoAshiato2();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        // FindWithTag runs on every step. If no object carries the
                        // AudioMixerController tag it returns null and this call throws.
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoHidariSound");
                    }
                }
            }

            // 3つ目の足跡を設置
            if (this.m_OnStep[2] == true)
            {
                if (this.m_NekoTimer >= 2.5f)
                {
                    this.m_OnStep[2] = false;

                    // 3つ目
                    this.DispNekoAshiato3();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
                    }
                }
            }

            // 4つ目の足跡を設置
            if (this.m_OnStep[3] == true)
            {
                if (this.m_NekoTimer >= 3.0f)
                {
                    this.m_OnStep[3] = false;

                    // 4つ目
                    this.DispNekoAshiato4();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoHidariSound");
                    }
                }
            }

            // 5つ目の足跡を設置、最初に出した足跡は消す
            if (this.m_OnStep[4] == true)
            {
                // This step also destroys print 1, which appeared at 1.5 s, so each print is
                // visible for the same 2 s.
                if (this.m_NekoTimer >= 3.5f)
                {
                    this.m_OnStep[4] = false;

                    // 5つ目
                    this.DispNekoAshiato5();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
                    }

                    // １つ目を消す
                    Destroy(this.m_NekoAshiatoObj[0]);
                }
            }

            // 6つ目の足跡を設置、２つ目に出した足跡は消す
            if (this.m_OnStep[5] == true)
            {
                if (this.m_NekoTimer >= 4.0f)
                {
                    this.m_OnStep[5] = false;

                    // 6つ目
                    this.DispNekoAshiato6();

                    // 音を出す
                    // ステージ2攻略ページから遷移して猫足跡が表示される演出の時はサウンドを鳴らさない
                    if (ApplicationController.nowScreenNo == 545)
                    {
                        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoHidariSound");
                    }

                    // ２つ目を消す
                    Destroy(this.m_NekoAshiatoObj[1]);
                }
            }

            // 3つ目の足跡を消す
            if (this.m_OnStep[6] == true)
            {
                // From 4.5 s to 6.0 s no new prints are made. The remaining four are removed one
                // every 0.5 s, in the order they appeared.
                if (this.m_NekoTimer >= 4.5f)
                {
                    this.m_OnStep[6] = false;

                    // ３つ目を消す
                    Destroy(this.m_NekoAshiatoObj[2]);
                }
            }

            // 4つ目の足跡を消す
            if (this.m_OnStep[7] == true)
            {
                if (this.m_NekoTimer >= 5.0f)
                {
                    this.m_OnStep[7] = false;

                    // ４つ目を消す
                    Destroy(this.m_NekoAshiatoObj[3]);
                }
            }

            // 5つ目の足跡を消す
            if (this.m_OnStep[8] == true)
            {
                if (this.m_NekoTimer >= 5.5f)
                {
                    this.m_OnStep[8] = false;

                    // ５つ目を消す
                    Destroy(this.m_NekoAshiatoObj[4]);
                }
            }

            // 6つ目の足跡を消す
            if (this.m_OnStep[9] == true)
            {
                if (this.m_NekoTimer >= 6.0f)
                {
                    this.m_OnStep[9] = false;

                    // ６つ目を消す
                    Destroy(this.m_NekoAshiatoObj[5]);
                }
            }

            // Step 10 has no print of its own. It waits until 8.0 s, leaving a 2 s empty gap after
            // the last removal at 6.0 s, then rearms every step and zeroes the timer. The walk
            // therefore loops for as long as m_OnAshiato stays true.
            if (this.m_OnStep[10] == true)
            {
                // 最初から
                if (this.m_NekoTimer >= 8.0f)
                {
                    this.m_OnStep[10] = false;

                    this.StartNekoAshiato();
                }
            }
        }

        // 危険生物が上下に反復移動
        if (this.m_OnMoveDragonUroko == true)
        {
            // The timer grows by 0.2 per second, so one leg from 0 to 1 takes 5 s and a full
            // down-and-back cycle takes 10 s.
            this.m_DragonTimer = this.m_DragonTimer + (Time.deltaTime * 0.2f);

            // On the frame the timer passes 1.0, the object is not moved. The endpoints are
            // swapped instead, and the next leg starts from the spot where the last lerp left it.
            if (this.m_DragonTimer <= 1.0f)
            {
                // 指定した位置まで移動
                this.m_DragonUrokoObj.transform.localPosition = Vector3.Lerp(this.m_FromPos, this.m_ToPos, this.m_DragonTimer);
            }
            else
            {
                // 起点と終点を入れ替える
                Vector3 SwapPos = this.m_FromPos;
                // Swapping From and To reverses direction without needing a separate direction
                // flag.
                this.m_FromPos = this.m_ToPos;
                this.m_ToPos = SwapPos;
                this.m_DragonTimer = 0.0f;
            }
        }


        // TimeLineテレビ前にドーナッツ設置アニメ終了で573に画面移動
        if (this.m_OnNezumiDonutAri == true && this.m_OnEnd == false)
        {
            // Completion is found by polling the director every frame. Any state other than
            // Playing, including a pause or stop, counts as finished.
            if (this.m_NezumiDonutAri.state != PlayState.Playing)
            {
                // m_OnEnd is set first so this block runs only once per play. The same m_OnEnd
                // guards all three timeline checks, and each starting method resets it to false.
                this.m_OnEnd = true;
                this.m_OnNezumiDonutAri = false;

                // The screen change is delayed through a coroutine rather than done on this frame.
                StartCoroutine(this.MoveScreen573());
            }
        }

        // TimeLineテーブルしたに目玉転がしアニメ終了で570へ移動
        if (this.m_OnNezumiMedamaDozo == true && this.m_OnEnd == false)
        {
            // This follows the same pattern as the donut timeline, but it acts at once instead of
            // waiting.
            if (this.m_NezumiMedamaDozo.state != PlayState.Playing)
            {
                this.m_OnEnd = true;
                this.m_OnNezumiMedamaDozo = false;

                // EndTimeLine is sent before the event is saved and the screen is changed.
                GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");

                // アニメ再生済みの状態にする
                ApplicationController.SaveEventInfoProc(81);

                // This passes the Const.ScreenNo.NO570 value, where the other transitions pass
                // plain integers.
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO570);
            }
        }

        // TimeLine羽ペンアニメ終了で羽ペンから出るヒント表示
        if (this.m_OnHanepenAnime == true && this.m_OnEnd == false)
        {
            if (this.m_HanepenAnime.state != PlayState.Playing)
            {
                // The guard and flag are cleared the same way as in the other two timeline checks.
                this.m_OnEnd = true;
                this.m_OnHanepenAnime = false;

                //攻略ヒントを表示
                this.m_ScrollHintObj.SetActive(true);
                // The material is set to fully opaque white so the hint is visible. Reading
                // .material gives this renderer its own material instance.
                this.m_ScrollHintObj.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);

                GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");
            }
        }


        // ポーズ入っていたらここで足跡を生成し直す
        if (this.m_OnCheckTimeStop == true && Time.timeScale == 1.0f)
        {
            // DispAllNekoAshiato sets this flag and stops the walk. Update is still called while
            // Time.timeScale is 0, but this block waits until timeScale is exactly 1.0 before
            // restarting.
            this.m_OnCheckTimeStop = false;

            // The six static prints are destroyed first so the restarted walk does not draw on top
            // of them.
            this.DeleteNekoAshiato();
            this.StartNekoAshiato();
        }
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の削除
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DeleteNekoAshiato()
    {
        // Unity's overloaded null check also treats already-destroyed objects as null, so slots
        // destroyed earlier in the cycle are skipped. The slots themselves are never cleared.
        for (int Index = 0; Index < this.m_NekoAshiatoObj.Length; ++Index)
        {
            if (this.m_NekoAshiatoObj[Index] != null)
            {
                // すでに生成された足跡を破棄する
                Destroy(this.m_NekoAshiatoObj[Index]);
            }
        }
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato1()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[0] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // The prefab is loaded from Resources on every call. The instance has no parent, so its
        // local position and rotation equal world values. Across the six prints y climbs from
        // 5.665 to 7.759, and the z rotation varies between 0 and ±90.
        this.m_NekoAshiatoObj[0].transform.localPosition = new Vector3(2.219f, 5.665f, -4.393f);
        this.m_NekoAshiatoObj[0].transform.localRotation = Quaternion.Euler(new Vector3(0, -23.1f, 0));
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato2()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[1] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // Slot 1 is filled at 2.0 s and destroyed at the 4.0 s step.
        this.m_NekoAshiatoObj[1].transform.localPosition = new Vector3(1.891f, 6.123f, -4.532f);
        this.m_NekoAshiatoObj[1].transform.localRotation = Quaternion.Euler(new Vector3(0, -23.1f, 90));
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato3()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[2] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // Slot 2 is filled at 2.5 s and destroyed at the 4.5 s step.
        this.m_NekoAshiatoObj[2].transform.localPosition = new Vector3(2.565f, 6.426f, -4.259f);
        this.m_NekoAshiatoObj[2].transform.localRotation = Quaternion.Euler(new Vector3(0, -36.3f, -90));
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato4()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[3] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // Slot 3 is filled at 3.0 s and destroyed at the 5.0 s step.
        this.m_NekoAshiatoObj[3].transform.localPosition = new Vector3(2.098f, 6.93f, -4.444f);
        this.m_NekoAshiatoObj[3].transform.localRotation = Quaternion.Euler(new Vector3(0, -23.1f, 0));
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato5()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[4] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // Slot 4 is filled at 3.5 s and destroyed at the 5.5 s step.
        this.m_NekoAshiatoObj[4].transform.localPosition = new Vector3(2.827f, 7.128f, -4.069f);
        this.m_NekoAshiatoObj[4].transform.localRotation = Quaternion.Euler(new Vector3(0, -34.82f, -90));
    }

    //======================================================================

    /// <summary>
    /// 猫足跡の表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispNekoAshiato6()
    {
        // F4_neko_ashiatoを表示
        this.m_NekoAshiatoObj[5] = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // Slot 5 is the last and highest print. It is filled at 4.0 s and destroyed at the 6.0 s
        // step.
        this.m_NekoAshiatoObj[5].transform.localPosition = new Vector3(2.639f, 7.759f, -4.201f);
        this.m_NekoAshiatoObj[5].transform.localRotation = Quaternion.Euler(new Vector3(0, -34.82f, 0));
    }

    //======================================================================

    /// <summary>
    /// screen573へ移動
    /// </summary>
    /// <remarks>
    /// 1秒待ってからscreen573へ移動する
    /// </remarks>
    IEnumerator MoveScreen573()
    {
        // WaitForSeconds uses scaled time, so a pause with timeScale 0 holds back the screen
        // change until time runs again.
        yield return new WaitForSeconds(1.0f);

        // screen573へ移動
        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 573);
    }

    //======================================================================

    /// <summary>
    /// 部屋の状態初期化
    /// </summary>
    /// <remarks>
    /// 部屋の各オブジェクトの状態を初期化する
    /// </remarks>
    private void SetInitRoom()
    {
        // Both the walk and the bobbing are switched off first. Each is then restarted below from
        // a clean timer, so leftover timer values from a previous visit are not used.
        this.m_OnAshiato = false;

        // 危険生物が上下に反復移動
        this.m_OnMoveDragonUroko = false;

        // ポーズ入っていたら処理やり直す用
        this.m_OnCheckTimeStop = false;


        // 落書き
        this.m_PosterObj.SetActive(ApplicationController.eventInfo[69] == Const.EventInfo.ON);

        // 落書き（傷つき）
        this.m_PosterYaburetaObj.SetActive(ApplicationController.eventInfo[69] == Const.EventInfo.OFF);


        // 猫足跡アニメ開始
        this.StartNekoAshiato();


        // 松明の火
        if (ApplicationController.eventInfo[62] == Const.EventInfo.ON)
        {
            // If eventInfo[62] holds neither ON nor OFF, the else branch runs and any fires are
            // despawned.
            this.FireTaimatsu();
        }
        else
        {
            // ホールに戻ってきた時に燃えている画像を一度消す
            GameObject[] moveFires = GameObject.FindGameObjectsWithTag("EFFFire");
            for (int i = 0; i < moveFires.Length; i++)
            {
                // Every object tagged EFFFire that is found is returned to the Effect pool. Fires
                // spawned by other code with that tag are removed too.
                PoolManager.Pools["Effect"].Despawn(moveFires[i].transform);
            }
        }


        // 何もなかった窓左右（画像入替）
        if (ApplicationController.eventInfo[71] == Const.EventInfo.OFF)
        {
            // The else branch uses the same angles that OpenDemado tweens toward, so re-entering
            // the room after it opened shows the end state without animating.
            this.m_DemadoMadoLObj.transform.localRotation = this.m_DemadoMadoLRotateBK;
            this.m_DemadoMadoRObj.transform.localRotation = this.m_DemadoMadoRRotateBK;
        }
        else
        {
            this.m_DemadoMadoLObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -125, 0));
            this.m_DemadoMadoRObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 95, 0));
        }


        // 危険生物が上下に反復移動
        this.m_DragonUrokoObj.transform.localPosition = this.m_DragonUrokoPosBK;
        // Both endpoints start at the saved position, and only To's y is changed to -1.17, so the
        // bobbing is purely vertical. The first leg runs from the saved y to -1.17 over 5 s.
        this.m_FromPos = this.m_DragonUrokoObj.transform.localPosition;
        this.m_ToPos = this.m_DragonUrokoObj.transform.localPosition;
        this.m_ToPos.y = -1.17f;
        this.m_DragonTimer = 0.0f;
        this.m_OnMoveDragonUroko = true;

        // 大扉
        if (ApplicationController.eventInfo[75] == Const.EventInfo.OFF)
        {
            // The open angle -70 matches the target of OpenDoor's tween.
            this.m_TobiraObj.transform.localRotation = this.m_TobiraRotateBK;
        }
        else
        {
            this.m_TobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -70, 0));
        }


        // 皿にチーズ置くアニメ後の表示ドーナッツ
        if (ApplicationController.eventInfo[80] == Const.EventInfo.ON && ApplicationController.eventInfo[81] == Const.EventInfo.OFF)
        {
            // The donut shows only when eventInfo[80] is ON and eventInfo[81] is OFF. Any other
            // combination hides it.
            this.m_SetItemDonutObj.SetActive(true);
        }
        else
        {
            this.m_SetItemDonutObj.SetActive(false);
        }
        this.m_SetItemDonutObj.transform.localPosition = this.m_SetItemDonutPosBK;
        this.m_SetItemDonutObj.transform.localRotation = this.m_SetItemDonutRotateBK;

        // ねずみの扉・目玉
        if (ApplicationController.eventInfo[81] == Const.EventInfo.ON && ApplicationController.eventInfo[82] == Const.EventInfo.OFF)
        {
            // ドーゾアニメ直後の状態
            this.m_NezumiTobiraObj.transform.localPosition = new Vector3(-4.8861f, 0.1581f, 0.7418f);
            // In this branch the door's position, rotation and the eye's scale are set to fixed
            // values. This reproduces the final pose of the eye-giving timeline instead of
            // replaying it.
            this.m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 120, 0));

            this.m_MedamaObj.transform.localPosition = new Vector3(-4.8298f, 0.128f, 0.903f);
            this.m_MedamaObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            this.m_MedamaObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            // ねずみの扉を閉じる
            this.m_NezumiTobiraObj.transform.localRotation = this.m_NezumiTobiraRotateBK;

            // 目玉を初期状態に戻す
            this.m_MedamaObj.transform.localPosition = this.m_MedamaPosBK;
            // The else branch restores only the door's rotation and the eye's position and
            // rotation from the Awake snapshots.
            this.m_MedamaObj.transform.localRotation = this.m_MedamaRotateBK;
        }


        // 羽ペンは修理されたか
        this.m_HanePenObj.SetActive(ApplicationController.eventInfo[91] == Const.EventInfo.ON);

        // The full pen, the broken pen and the hint are each tied to eventInfo[91]. When it is ON
        // the full pen and hint show; when it is OFF only the broken pen does.
        if (ApplicationController.eventInfo[91] == Const.EventInfo.OFF)
        {
            // まだだったら羽ペン初期位置に戻す
            this.m_HanePenObj.transform.localPosition = this.m_HanePenPosBK;
        }
        else
        {
            // すでに修理済みだったら羽ペンアニメーション終了位置
            this.m_HanePenObj.transform.localPosition = new Vector3(4.424f, 0.827f, 1.391f);
        }

        this.m_HanePenKowaretaObj.SetActive(ApplicationController.eventInfo[91] == Const.EventInfo.OFF);
        this.m_ScrollHintObj.SetActive(ApplicationController.eventInfo[91] == Const.EventInfo.ON);
        // The hint color is set the same way as at the end of the pen timeline, so both paths look
        // identical.
        this.m_ScrollHintObj.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

    //======================================================================
    /// <summary>
    /// 松明の火エフェクト処理
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void FireTaimatsu()
    {
        // The prefab is looked up by name in the Effect pool and spawned at a fixed world
        // position. Each call spawns another instance.
        Transform trans = PoolManager.Pools["Effect"].prefabs["EFF_Fire"];

        //スポーンして取得
        PoolManager.Pools["Effect"].Spawn(trans, new Vector3(0.0f, 6.571f, 4.620f), Quaternion.identity);
    }

    // 猫足跡スタート
    private void StartNekoAshiato()
    {
        // Trueの数は猫足跡の場所の数に合わせて設定
        for (int i = 0; i < this.m_OnStep.Length; ++i)
        {
            // All 11 steps are armed together: six appear steps, four removal steps and the
            // restart step. The loop covers the full array length.
            this.m_OnStep[i] = true;
        }

        this.m_NekoTimer = 0.0f;

        this.m_OnAshiato = true;
    }

    //======================================================================

    /// <summary>
    /// テレビポスター修復
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void RepairPoster()
    {
        // The repair sound plays before the effect spawns. The effect is rotated 90 degrees about
        // x and its scale is forced to 1, since a pooled instance may come back with a different
        // scale.
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayRepairSound");

        Transform trans = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
        Transform inst = PoolManager.Pools["Effect"].Spawn(trans, new Vector3(3.249f, 6.995f, -2.977f), Quaternion.Euler(new Vector3(90, 0, 0)));
        inst.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        this.m_PosterObj.SetActive(true);
        this.m_PosterYaburetaObj.SetActive(false);
        // イベント情報更新
        // 落書き修復済み
        ApplicationController.SaveEventInfoProc(70);
    }

    //======================================================================

    /// <summary>
    /// 何もなかった窓左右（画像入替）
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void OpenDemado()
    {
        // 窓を開くアニメーション
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");

        // Append and then Join make the two windows rotate together for 1.2 s. The OnComplete
        // hangs on the left window's tween only, so screen 561 is requested once, when that tween
        // ends.
        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(this.m_DemadoMadoLObj.transform.DORotate(new Vector3(0, -125, 0), 1.2f).OnComplete(() =>
            {
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 561);
            }))
            .Join(this.m_DemadoMadoRObj.transform.DORotate(new Vector3(0, 95, 0), 1.2f));
    }

    //======================================================================

    /// <summary>
    /// 大扉
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void OpenDoor()
    {
        // 大扉を開くアニメーション
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenTetsuDoorSound");
        // The menu button is shown only after the 2 s rotation completes, immediately before
        // moving to screen 510.
        this.m_TobiraObj.transform.DORotate(new Vector3(0, -70, 0), 2.0f).OnComplete(() =>
        {
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");

            // 510に移動
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 510);
        });
    }

    //======================================================================

    /// <summary>
    /// ねずみの扉を閉じる
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void CloseNezumiDoor()
    {
        // The coroutine only starts the tween and yields one frame. The tween then runs on its own
        // for 1.2 s toward a zero rotation rather than toward the saved m_NezumiTobiraRotateBK.
        StartCoroutine(this.CloseDoor());
    }
    IEnumerator CloseDoor()
    {
        this.m_NezumiTobiraObj.transform.DORotate(new Vector3(0, 0, 0), 1.2f);
        yield return null;
    }

    //======================================================================

    /// <summary>
    /// 皿にチーズ置くアニメ後の表示ドーナッツをon
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispSaraNoDonut()
    {
        // This only toggles visibility. SetInitRoom recomputes it from eventInfo[80] and
        // eventInfo[81] the next time the room is set up.
        this.m_SetItemDonutObj.SetActive(true);
    }

    /// <summary>
    /// 皿にチーズ置くアニメ後の表示ドーナッツをoff
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void UnDispDonut()
    {
        this.m_SetItemDonutObj.SetActive(false);
    }

    //======================================================================

    /// <summary>
    /// ねずみドーナッツアリアニメーションもろもろ
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void PlayAnimeNezumiCheeseAri()
    {
        // アニメーション処理中はボタンを押せなくする
        GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");

        // m_OnEnd is cleared before the flag is raised so Update's completion check can fire.
        // Update then waits for the director to leave Playing and moves to 573 after one more
        // second.
        this.m_OnEnd = false;
        this.m_OnNezumiDonutAri = true;
        this.m_NezumiDonutAri.Play();
    }

    //======================================================================

    /// <summary>
    /// ねずみ目玉ドーゾアニメーションもろもろ
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void PlayAnimeNezumiMedamaDozo()
    {
        // Unlike the other two starters, this one does not send StartTimeLine. Update still sends
        // EndTimeLine when this timeline ends.
        this.m_OnEnd = false;
        this.m_OnNezumiMedamaDozo = true;
        this.m_NezumiMedamaDozo.Play();
    }

    //======================================================================

    /// <summary>
    /// 羽ペンアニメーションもろもろ
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void RepairHanePen()
    {
        // アニメーション処理中はボタンを押せなくする
        GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");

        // 羽ペン壊された画像off
        this.m_HanePenKowaretaObj.SetActive(false);

        // 羽ペン通常表示on
        this.m_HanePenObj.SetActive(true);

        // 修復サウンド・エフェクト
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayRepairSound");
        // This spawns the same repair effect as the poster, placed at the pen and scaled down to
        // 0.3.
        Transform trans = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
        Transform inst = PoolManager.Pools["Effect"].Spawn(trans, new Vector3(3.380f, 6.301f, 1.500f), Quaternion.Euler(new Vector3(90, 0, 0)));
        inst.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        // StartTimeLine was already sent above, so input stays blocked through the 2 s wait as
        // well as the timeline.
        StartCoroutine(this.CoPlayAnimeHanepen());
    }
    IEnumerator CoPlayAnimeHanepen()
    {
        // 2秒待つ
        yield return new WaitForSeconds(2.0f);

        // m_OnEnd is reset only after the wait, just before the timeline starts, so Update cannot
        // react to the idle director during those 2 s.
        this.m_OnEnd = false;
        this.m_OnHanepenAnime = true;
        this.m_HanepenAnime.Play();
    }

    /// <summary>
    /// すべての猫足跡を表示
    /// </summary>
    /// <remarks>
    /// </remarks>
    private void DispAllNekoAshiato()
    {
        // The looping walk is stopped so Update's step logic does not destroy or respawn the
        // prints that are about to be placed.
        this.m_OnAshiato = false;

        // 一度消す
        this.DeleteNekoAshiato();

        // すべての足跡を表示
        this.DispNekoAshiato1();
        // All six are instantiated in the same frame. The destroys from DeleteNekoAshiato only
        // take effect at the end of the frame, but the new instances already occupy the slots.
        this.DispNekoAshiato2();
        this.DispNekoAshiato3();
        this.DispNekoAshiato4();
        this.DispNekoAshiato5();
        this.DispNekoAshiato6();

        // Update consumes this flag and, once timeScale is 1.0, replaces the static prints with
        // the looping walk.
        this.m_OnCheckTimeStop = true;
    }
}
