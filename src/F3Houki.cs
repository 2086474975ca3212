/*
 * Runs a broom that sweeps in place for about five seconds, glides for one second to the next of
 * three fixed spots, then sweeps again, spawning a pooled smoke puff every 1.2 seconds of
 * sweeping. Update drives this with m_OnHaku for the sweep, m_OnMovePos for the glide and m_OnMove
 * as a master switch, and both phases share m_Timer. A tap with the time magic selected swaps the
 * main camera for a hint camera on the broom, and Update swaps back once Time.timeScale is exactly
 * 1.
 */
using UnityEngine;
using PathologicalGames;

public class F3Houki : MonoBehaviour
{
    //ほうきの移動位置配列 固定位置移動
    Vector3[] m_MovePos = new Vector3[]
    {
        new Vector3(3.86f,0f,0.75f),
        new Vector3(2.85f,0f,1.12f),
        new Vector3(3.94f,0f,1.54f),
    };

    GameObject m_HoukiHintCameraObj;
    GameObject m_MainCameraObj;

    Animator m_HoukiAnime;

    int m_MovePosIndex; //移動位置 0で初期位置 
    Vector3 m_MoveFromPos; //移動開始時のポジション
    Vector3 m_MoveToPos; //移動先のポジション
    float m_Timer; //箒の動作タイマー
    bool m_OnMove = true; //ほうきの動作フラグ
    bool m_OnHaku; //掃くフラグ
    bool m_OnMovePos; //移動フラグ

    bool m_OnEndCheck; //終了チェック中フラグ

    float m_EffectTimer;//エフェクトタイマー

    private void Awake()
    {
        m_HoukiHintCameraObj = gameObject.transform.Find("houkiArmature/houki/HoukiHintCamera").gameObject;
        // The hint camera's field of view is 36 when the aspect flag is set and 30 otherwise, and
        // it stays hidden until OnHoukiButton turns it on.
        if (ApplicationController.onAspect919) { m_HoukiHintCameraObj.GetComponent<Camera>().fieldOfView = 36; }
        else { m_HoukiHintCameraObj.GetComponent<Camera>().fieldOfView = 30; }
        m_HoukiHintCameraObj.SetActive(false);

        m_MainCameraObj = Camera.main.gameObject;

        //アニメーターの取得
        m_HoukiAnime = this.gameObject.GetComponent<Animator>();

        //ほうきの初期位置セット
        m_MovePosIndex = 0;
        // Only places the broom; m_OnHaku stays false until StartHaku runs, through SetInitProc or
        // after a glide.
        this.gameObject.transform.localPosition = m_MovePos[m_MovePosIndex];
    }

    private void SetInitProc()
    {
        //掃きスタート
        StartHaku();
    }

    private void StartHaku()
    {
        //アニメーション
        m_HoukiAnime.SetBool("haku", true);

        //エフェクトタイマーをリセット
        m_EffectTimer = 0f;

        //タイマーリセット
        m_Timer = 0f;

        //掃くフラグON
        m_OnHaku = true;
    }

    private void Update()
    {
        //終了チェック
        if (m_OnEndCheck)
        {
            // Exact comparison: the main camera returns only on a frame where the time scale
            // equals 1, which is the first Update after the tap if the scale never changed.
            if (Time.timeScale == 1f)
            {
                //終了チェックフラグOFF
                m_OnEndCheck = false;

                //メインカメラに戻す
                SetActiveMainCamera();
            }
        }

        // While stopped, no sweep or move runs; the end check above still does.
        if (!m_OnMove)
        {
            return;
        }

        //掃くフラグON
        if (m_OnHaku)
        {
            //掃いている時間を計る
            m_Timer += Time.deltaTime;

            //エフェクトだす
            m_EffectTimer += Time.deltaTime;
            // Four puffs fit in one five-second sweep, at about 1.2, 2.4, 3.6 and 4.8 seconds; the
            // sound plays only on screen 420.
            if (m_EffectTimer >= 1.2f)
            {
                //SE
                if (ApplicationController.nowScreenNo == 420)
                {
                    GameObject.FindWithTag("AudioMixerController").SendMessage("PlayHoukiHakuSound");
                }

                //エフェくとポジション
                Vector3 efPos = this.gameObject.transform.localPosition;
                efPos.y += 10f;

                //プレハブ取得して
                Transform SmokePuffGround = PoolManager.Pools["Effect"].prefabs["EFF_SmokePuffGroundB"];
                //プールに入れて表示する
                PoolManager.Pools["Effect"].Spawn(SmokePuffGround, efPos, Quaternion.Euler(new Vector3(0, -90, 0)));

                //タイマーをリセット
                m_EffectTimer = 0f;
            }

            //タイマーが一定時間経過したら
            if (m_Timer > 5.0f)
            {
                //一連の動作終了
                //掃くフラグOFF
                m_OnHaku = false;

                //アニメーション
                m_HoukiAnime.SetBool("haku", false);

                //移動位置を変更
                m_MovePosIndex++;
                // Wraps after the third spot; for example index 2 becomes 3 here and is reset to
                // 0.
                if (m_MovePosIndex > 2)
                {
                    m_MovePosIndex = 0;
                }
                m_MoveFromPos = this.gameObject.transform.localPosition;
                m_MoveToPos = m_MovePos[m_MovePosIndex];

                //タイマーをリセット
                m_Timer = 0f;

                //次の移動位置に移動
                m_OnMovePos = true;
            }
        }

        //次の移動位置に移動
        if (m_OnMovePos)
        {
            //移動のタイマー
            m_Timer += Time.deltaTime;

            //移動
            if (m_Timer <= 1f)
            {
                // m_Timer is the blend factor, so at 0.25 seconds the broom is a quarter of the
                // way. The block also runs on the frame the glide is set up, so that frame's
                // deltaTime counts.
                gameObject.transform.localPosition = Vector3.Lerp(m_MoveFromPos, m_MoveToPos, m_Timer);
            }
            //移動終了 再スタート
            else
            {
                //次の移動位置に移動終了
                m_OnMovePos = false;

                //また掃くのスタート
                StartHaku();
            }
        }
    }

    //ほうきボタンタップ
    public void OnHoukiButton()
    {
        //ほうきが有効になるまでタップ出来ない
        if (ApplicationController.eventInfo[Const.EventInfo.SAVE_TAIMATSU_FIRE] == Const.EventInfo.OFF)
        {
            return;
        }

        //多重防止
        if (m_OnEndCheck)
        {
            // m_OnEndCheck stays true from the hint-camera tap until Update restores the main
            // camera, so repeat taps are ignored meanwhile.
            return;
        }

        //時の魔法を選択している場合
        if (ApplicationController.selectMagic[Const.Magic.TOKI])
        {
            //ほうきが調べられた
            if (ApplicationController.eventInfo[55] == Const.EventInfo.OFF)
            {
                ApplicationController.SaveEventInfoProc(55);
            }
            SetActiveHoukiHintCamera();
            m_OnEndCheck = true;
        }
    }

    //ほうきを止める
    void StopHouki()
    {
        // Snaps to spot 0's coordinates but keeps m_MovePosIndex, the phase flags and m_Timer, so
        // MoveHouki resumes the same phase and the next glide starts from here.
        m_OnMove = false;
        m_HoukiAnime.SetBool("haku", false);
        gameObject.transform.localPosition = new Vector3(3.86f, 0, 0.75f);
    }

    //ほうき動かす
    void MoveHouki()
    {
        m_OnMove = true;
        m_HoukiAnime.SetBool("haku", true);
    }

    //ほうきヒントカメラ配置
    void SetActiveHoukiHintCamera()
    {
        m_HoukiHintCameraObj.SetActive(true);
        m_MainCameraObj.SetActive(false);
    }

    //メインカメラ配置
    void SetActiveMainCamera()
    {
        m_MainCameraObj.SetActive(true);
        m_HoukiHintCameraObj.SetActive(false);
    }

    //ヒントカメラオブジェクトが表示状態だったら
    //ヒントカメラのままだと他機能ボタンにタップできないので戻す
    private void OnDisable()
    {
        if (m_HoukiHintCameraObj.activeSelf)
        {
            SetActiveMainCamera();
        }
    }
}
