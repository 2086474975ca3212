/*
 * Switches a hint between two scene states for the F3_houki object and the kama particle effects.
 * Page one sends MoveHouki and plays the Fire, Poison-Flash2 and Poison-Smoke systems of each
 * object with the EFFKamaFire or EFFKamaEffect tag. Page two sends StopHouki and pauses the same
 * systems. BackUpGameObjectState caches the houki object, so it must run before SetObjectState or
 * RestoreGameObject use it. RestoreGameObject puts back the page-one state.
 */
using UnityEngine;

public class Hint55 : HintBase
{
    private GameObject m_F3HoukiObj;


    protected override void BackUpGameObjectState()
	{
        m_F3HoukiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_houki").gameObject;
    }

	protected override void SetObjectState()
	{
        // Sent on every call, before the page switch, whatever the page.
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");

        switch (m_PageNo + 1)
		{
			case 1:
                m_F3HoukiObj.SendMessage("MoveHouki");
                this.PlayEffect();
				break;

			case 2:

                m_F3HoukiObj.SendMessage("StopHouki");

                // エフェクトを一時停止
                GameObject[] kamaTag = GameObject.FindGameObjectsWithTag("EFFKamaFire");
                for (int i = 0; i < kamaTag.Length; i++)
                {
                    // Pause rather than Stop keeps the particles on screen frozen, so page two
                    // shows the effect mid-play.
                    kamaTag[i].transform.Find("Fire").GetComponent<ParticleSystem>().Pause();
                }

                GameObject[] kamaEffectTag = GameObject.FindGameObjectsWithTag("EFFKamaEffect");
                for (int i = 0; i < kamaEffectTag.Length; i++)
                {
                    kamaEffectTag[i].transform.Find("Poison-Flash2").GetComponent<ParticleSystem>().Pause();
                    kamaEffectTag[i].transform.Find("Poison-Smoke").GetComponent<ParticleSystem>().Pause();
                }
                break;
		}
	}

	/// <summary>
	/// Shared by page one and RestoreGameObject; FindGameObjectsWithTag returns only active
	/// objects, so inactive effects are left as they are.
	/// </summary>
	private void PlayEffect()
	{
        GameObject[] kamaTag = GameObject.FindGameObjectsWithTag("EFFKamaFire");
        for (int i = 0; i < kamaTag.Length; i++)
        {
            kamaTag[i].transform.Find("Fire").GetComponent<ParticleSystem>().Play();
        }

        GameObject[] kamaEffectTag = GameObject.FindGameObjectsWithTag("EFFKamaEffect");
        for (int i = 0; i < kamaEffectTag.Length; i++)
        {
            kamaEffectTag[i].transform.Find("Poison-Flash2").GetComponent<ParticleSystem>().Play();
            kamaEffectTag[i].transform.Find("Poison-Smoke").GetComponent<ParticleSystem>().Play();
        }
    }

    protected override void RestoreGameObject()
    {
        m_F3HoukiObj.SendMessage("MoveHouki");
        this.PlayEffect();
    }
}
