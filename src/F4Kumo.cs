/*
 * Moves a spider between seven fixed points, waiting a random 5 to 10 seconds and then walking for
 * two seconds to a different point, with Walk and Stay animator triggers. A tap on screen 321 with
 * the fire magic burns it, and it pulses, flips and retreats to a fixed point above; without fire,
 * the tap sends it walking early. m_WalkSequence lets the retreat cancel a walk in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class F4Kumo : MonoBehaviour
{
    //クモの移動位置配列
    Vector3[] m_WalkPos = new Vector3[]
    {
        new Vector3(3.982f,1.869f,2.145f),
        new Vector3(4.118f,1.511f,1.729f),
        new Vector3(4.004f,1.265f,2.078f),
        new Vector3(3.854f,1.513f,2.537f),
        new Vector3(3.835f,2.181f,2.595f),
        new Vector3(4.053f,2.401f,1.929f),
        new Vector3(4.159f,1.877f,1.605f),
    };

    int m_NowPos; //現在の位置
    float m_Timer; //タイマー
    bool m_OnWalk; //動くフラグ
    /// <summary>
    /// Stops taps from starting another walk while one runs. It is cleared only when a walk
    /// finishes.
    /// </summary>
    bool m_OnButton; //ボタンの多重防止フラグ
    float m_WalkTime; //動く時間
    Animator m_Anime;//アニメ

    //歩きのシーケンス 逃げる時に停止用
    Sequence m_WalkSequence;

    private void Awake()
    {
        //アニメ
        m_Anime = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Sets only the index; the transform is not moved to point 0 here.
    /// </summary>
    private void SetInit()
    {
        //ポジションセット
        m_NowPos = 0;

        //歩く時間をセット
        SetWalkInterval();
    }

    //歩く時間
    void SetWalkInterval()
    {
        //タイムをクリア
        m_Timer = 0f;
        //次の歩く時間をセット
        m_WalkTime = Random.Range(5f, 10f);
        //歩くフラグON
        m_OnWalk = true;
    }

    private void Update()
    {
        if (m_OnWalk)
        {
            //タイム
            m_Timer += Time.deltaTime;
            if (m_WalkTime <= m_Timer)
            {
                m_OnWalk = false;
                //多重防止 タップでも歩き出さない
                m_OnButton = true;

                WalkProc();
            }
        }
    }

    //歩く
    void WalkProc()
    {
        //ランダムポジション
        while (true)
        {
            // Draws 0 to 6, retrying until the draw differs from the current point.
            int rand = Random.Range(0, 7);
            if (m_NowPos != rand)//かぶり回避
            {
                m_NowPos = rand;
                break;
            }
        }

        //歩きのアニメーション
        m_Anime.SetTrigger("Walk");

        //逃げる時に止められるようにSequenceを使うよ
        m_WalkSequence = DOTween.Sequence();
        //座標移動
        m_WalkSequence.Append(
             gameObject.transform.DOLocalMove(m_WalkPos[m_NowPos], 2f).OnComplete(() =>
            {
                //止まるアニメーション
                m_Anime.SetTrigger("Stay");

                //座標移動終わったら　次の歩く時間をセット
                SetWalkInterval();

                //多重防止解除
                m_OnButton = false;
            })
        );
    }

    //逃げる
    void RunawayProc()
    {
        StartCoroutine(Runaway());
    }

    /// <summary>
    /// Killing the walk sequence skips its OnComplete, so SetWalkInterval never runs and the spider
    /// leaves the walk cycle, with m_OnButton keeping its value.
    /// </summary>
    IEnumerator Runaway()
    {
        //歩きのシーケンスを終了させます
        m_WalkSequence.Kill();

        //歩きフラグOFF
        m_OnWalk = false;

        //アニメーション してない可能性あるので保険
        m_Anime.SetTrigger("Stay");

        Sequence seq = DOTween.Sequence();
        // The pulse takes 0.4 seconds, 0.2 up to 1.5 and 0.2 back, and runs alongside the
        // coroutine, which waits 0.8 seconds before flipping the spider.
        seq.Append(gameObject.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.2f));
        seq.Append(gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));

        yield return new WaitForSeconds(0.8f);

        //角度変更
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -108.1f, 180));

        //逃げるアニメーション
        m_Anime.SetTrigger("Runaway");

        //座標移動
        gameObject.transform.DOLocalMove(new Vector3(4.18f, 6, 1.55f), 2f).OnComplete(() =>
        {
            //止まるアニメーション
            m_Anime.SetTrigger("Stay");
        });
    }

    //クモにタッチ
    public void OnTapButton()
    {
        if (ApplicationController.nowScreenNo != 321)
        {
            return;
        }

        //火のまほうを選択していた場合
        if (ApplicationController.selectMagic[Const.Magic.FIRE])
        {
            //もやす

            //ヒットした時のエフェクト出す
            Transform prefab = PoolManager.Pools["Effect"].prefabs["EFF_Hit_Fire_B_Air"];
            // The effect appears at a fixed position, not at the spider. Event 23 is saved after
            // the retreat starts, and the background then changes to screen 322.
            PoolManager.Pools["Effect"].Spawn(prefab, new Vector3(3.463f, 16.869f, 2.037f), Quaternion.identity);

            //もやすSE
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayFireMagicSound");

            //逃げる
            RunawayProc();

            //ON
            ApplicationController.SaveEventInfoProc(23);

            //背景を変更
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 322);
        }
        else//火のまほうを選択していなかった場合
        {
            //多重防止してから
            if (m_OnButton)
            {
                return;
            }
            m_OnButton = true;

            //別のポジションへ歩く
            m_OnWalk = false;
            // Clearing m_OnWalk stops the pending wait; the next wait starts when this walk
            // finishes.
            WalkProc();
        }
    }
}
