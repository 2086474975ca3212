/*
 * Drives F3_hashiru_tansu and a background image through four pages. Page one restarts the
 * animation at a fixed spot and plays the EFFFire effects. Page two freezes the animation, pauses
 * those effects and hides the background, page three shows the background and page four hides it
 * again. Both objects are looked up only on the first visit to page one, so that page must be
 * shown before other pages or RestoreGameObject use them.
 */
using UnityEngine;

public class Hint99 : HintBase
{
    private GameObject m_HashiruTansuObj;
    private GameObject m_ShikakeTansuBGImageObj;


    /// <summary>
    /// Set once the lookups have run and never cleared, so later page-one visits reuse the cached
    /// objects.
    /// </summary>
    private bool m_OnFirst;
    

    protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 1:
                if (!m_OnFirst)
                {
                    m_OnFirst = true;

                    // 走るタンス
                    m_HashiruTansuObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_hashiru_tansu").gameObject;

                    // 背景画像
                    m_ShikakeTansuBGImageObj = GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/ShikakeTansuBGImage").gameObject;
                }

                // 走るタンスアニメスピードON
                m_HashiruTansuObj.GetComponent<Animator>().speed = 1; 

                // 走るタンスを走らせる
                m_HashiruTansuObj.SendMessage("StopRun");

                // 走るタンスを右のカメラの範囲まで持って行く
                m_HashiruTansuObj.transform.localPosition = new Vector3(0f, 0f, 3.4f);
                m_HashiruTansuObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -86.34f, 0));

                // エフェクトを再生
                GameObject[] fireTag = GameObject.FindGameObjectsWithTag("EFFFire");
                
                for (int i = 0; i < fireTag.Length; i++)
                {
                    // Play resumes each Fire system that page two paused.
                    fireTag[i].transform.Find("Fire").GetComponent<ParticleSystem>().Play();
                }
                break;

			case 2:

                // 走るタンスを動かさないように強制停止
                m_HashiruTansuObj.GetComponent<Animator>().speed = 0;

                // エフェクトを一時停止
                GameObject[] fireTag2 = GameObject.FindGameObjectsWithTag("EFFFire");

                

                for (int i = 0; i < fireTag2.Length; i++)
                {
                    // Pause, unlike Stop, keeps the existing fire particles frozen on screen while
                    // speed 0 holds the animation frame.
                    fireTag2[i].transform.Find("Fire").GetComponent<ParticleSystem>().Pause();
                }

                // 背景画像を非表示
                m_ShikakeTansuBGImageObj.SetActive(false);
				break;

			case 3:

                // 背景画像を表示
                m_ShikakeTansuBGImageObj.SetActive(true);
				break;

			case 4:

                // 背景画像を非表示
                m_ShikakeTansuBGImageObj.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Speed is reset because page two may have left it at 0.
	/// </summary>
	protected override void RestoreGameObject()
	{
        // 走るタンスアニメスピードON
        m_HashiruTansuObj.GetComponent<Animator>().speed = 1;

        // 背景画像を非表示
        m_ShikakeTansuBGImageObj.SetActive(false);
    }
}
