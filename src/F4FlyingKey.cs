/*
 * Moves one flying key among 15 fixed perches, waiting a random 5 to 10 seconds and then tweening
 * for one second to a different perch. The perches come in five groups of three sharing a yaw, so
 * m_FlyRotate[i] is the heading at m_FlyPos[i]. SetInit chooses the real key or one of four decoys
 * and its start perch; Update counts the wait and calls FlyProc, whose finished tweens restart the
 * wait. OnTapKey catches the key when the net and the time magic are both selected, or sends it
 * flying with the net alone.
 */
using UnityEngine;
using DG.Tweening;

public class F4FlyingKey : MonoBehaviour
{
    //鍵マテリアル
    public Material m_GoldMaterial;

    //鍵の飛翔位置配列
    Vector3[] m_FlyPos = new Vector3[]
    {
        new Vector3(-0.4f,16.57f,1.427f),// No.0
        new Vector3(0.453f,16.117f,1.986f),// No.1
        new Vector3(0.65f,17.085f,3.154f),// No.2

        new Vector3(1.789f,16.856f,-0.012f),// No.3
        new Vector3(1.35f,15.955f,0.87f),// No.4
        new Vector3(1.731f,17.018f,0.745f),// No.5

        new Vector3(0.79f,16.69f,-1.8f),// No.6
        new Vector3(-0.35f,16.3f,-1.23f),// No.7
        new Vector3(0f,17.06f,-1.7f),// No.8

        new Vector3(-0.97f,17.06f,-1.58f),// No.9
        new Vector3(-2.36f,16.41f,-0.97f),// No.10
        new Vector3(-1.64f,17.2f,-1.15f),// No.11

        new Vector3(-1.22f,16.75f,0.8f),// No.12
        new Vector3(-1.63f,15.82f,0.43f),// No.13
        new Vector3(-2.45f,17.17f,-0.05f),// No.14
    };

    //鍵の回転配列
    Vector3[] m_FlyRotate = new Vector3[]
    {
        new Vector3(0f,0f,0f),// No.0
        new Vector3(0f,0f,0f),// No.1
        new Vector3(0f,0f,0f),// No.2

        new Vector3(0f,80f,0f),// No.3
        new Vector3(0f,80f,0f),// No.4
        new Vector3(0f,80f,0f),// No.5

        new Vector3(0f,180f,0f),// No.6
        new Vector3(0f,180f,0f),// No.7
        new Vector3(0f,180f,0f),// No.8

        new Vector3(0f,225f,0f),// No.9
        new Vector3(0f,225f,0f),// No.10
        new Vector3(0f,225f,0f),// No.11

        new Vector3(0f,280f,0f),// No.12
        new Vector3(0f,280f,0f),// No.13
        new Vector3(0f,280f,0f),// No.14
    };

    int m_NowPos; //現在の位置
    float m_Timer; //タイマー
    bool m_OnFly; //動くフラグ
    float m_FlyTime; //飛び動く時間
    /// <summary>
    /// Offsets added to each flight target, 0.3 either way for decoys and 0 for the real key; the
    /// start perch set in SetInit is used without them.
    /// </summary>
    float m_HoseiX; //x座標のみ鍵の中心合わせ補正
    float m_HoseiY; //y座標のみ鍵の中心合わせ補正
    bool m_OnGold; //本物

    //鍵の初期セット
    //1:本物 2~5:偽物 それぞれの初期位置
    void SetInit(int _no)
    {
        //ゴールドフラグ初期化
        m_OnGold = false;

        // A _no outside 1 to 5 matches no case, so m_NowPos and the offsets keep their previous
        // values, 0 on a first call.
        switch (_no)
        {
            case 1://本物です
                m_OnGold = true;

                m_HoseiX = 0f;
                m_HoseiY = 0f;
                m_NowPos = 13;

                //ゴールドマテリアル装着
                gameObject.transform.Find("F4_flyingKey").GetComponent<SkinnedMeshRenderer>().material = m_GoldMaterial;
                break;
            case 2:
                m_NowPos = 11;
                m_HoseiX = 0.3f;
                m_HoseiY = 0.3f;
                break;
            case 3:
                m_NowPos = 8;
                m_HoseiX = -0.3f;
                m_HoseiY = 0.3f;
                break;
            case 4:
                m_NowPos = 3;
                m_HoseiX = 0.3f;
                m_HoseiY = -0.3f;
                break;
            case 5:
                m_NowPos = 1;
                m_HoseiX = -0.3f;
                m_HoseiY = -0.3f;
                break;
        }

        //初期位置
        gameObject.transform.localPosition = m_FlyPos[m_NowPos];

        //初期回転
        gameObject.transform.localRotation = Quaternion.Euler(m_FlyRotate[m_NowPos]);

        //飛ぶ時間をセット
        SetFlyInterval();
    }

    //飛ぶ時間
    void SetFlyInterval()
    {
        //タイムをクリア
        m_Timer = 0f;
        //次の飛ぶ時間をセット
        m_FlyTime = Random.Range(5f, 10f);
        //飛ぶフラグON
        m_OnFly = true;
    }

    private void Update()
    {
        if (m_OnFly)
        {
            //タイム
            m_Timer += Time.deltaTime;
            // m_OnFly is cleared before FlyProc so Update stops counting until a tween completes
            // and calls SetFlyInterval.
            if (m_FlyTime <= m_Timer)
            {
                m_OnFly = false;

                FlyProc();
            }
        }
    }

    //飛んでいく
    void FlyProc()
    {
        //ランダムポジション
        while(true)
        {
            // Draws 0 to 14 and retries until the draw differs from the current perch; from perch
            // 13, a draw of 13 is rejected and drawn again.
            int rand = Random.Range(0, 15);
            if(m_NowPos != rand)//かぶり回避
            {
                m_NowPos = rand;
                break;
            }
        }

        //座標変換
        Vector3 toPos = m_FlyPos[m_NowPos];
        // Only the position gets the offset; the rotation uses the perch's table entry as is. Both
        // tweens last one second and each calls SetFlyInterval on completion, so the wait restarts
        // from the second call's random time.
        toPos.x += m_HoseiX;
        toPos.y += m_HoseiY;

        //変な動きしないようにシーケンス使います

        Sequence seq = DOTween.Sequence();

        //座標移動
       seq.Append(
            gameObject.transform.DOLocalMove(toPos, 1f).OnComplete(() =>
          {
              //座標移動終わったら　次の飛ぶ時間をセット
              SetFlyInterval();
          })
        );

        //角度変更
        seq.Join(
            gameObject.transform.DOLocalRotate(m_FlyRotate[m_NowPos], 1f).OnComplete(() =>
            {
                //角度変更終わったら　次の飛ぶ時間をセット
                SetFlyInterval();
            })
        );
    }

    //鍵にタッチ
    public void OnTapKey()
    {
        //虫アミを選択して居て
        if (ApplicationController.itemInfo[Const.Item.MUSHI_AMI] == Const.ItemInfo.SELECT_ITEM)
        {
            //時の魔法を選択していた場合
            if (ApplicationController.selectMagic[Const.Magic.TOKI])
            {
                //本物である場合
                if (m_OnGold)
                {
                    //虫アミをなくして
                    GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.MUSHI_AMI);
                    //しんと4fの鍵を入手して
                    GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.KEY_4F);

                    //鍵入手を保存
                    ApplicationController.SaveEventInfoProc(30);

                    //自分を削除
                    Destroy(gameObject);
                }
                else//偽物である場合
                {
                    //鍵つかまえた音
                    GameObject.FindWithTag("AudioMixerController").SendMessage("PlayKeyTsukamaetaSound");

                    //自分を削除
                    Destroy(gameObject);
                }
            }
            else//時の魔法を選択していない場合
            {
                //飛び続けて
                m_OnFly = false;
                // Without the time magic the key flies off at once, dropping whatever remained of
                // its wait; without the net selected, a tap does nothing.
                FlyProc();
            }
        }
    }
}
