/*
 * Caches a dial under the Floor3F door before the first page is set. On even pages 2 to 8 it sends
 * StopRunSetPositionPos3 to the object tagged HashiruTansu and turns the dial about z.
 */
using UnityEngine;

public class Answer61 : AnswerBase
{
	private GameObject m_TobiraShikakeDialObj;

	protected override void BackUpGameObjectState()
	{
		m_TobiraShikakeDialObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_tobira/F3_tobira_shikake_dial").gameObject;
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 2:
		{
			GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");
			// Each page writes the full rotation, so the dial shows the page's angle whichever way
			// the page was reached: z is 180, 90, -90, then 180 again on page 8.
			m_TobiraShikakeDialObj.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			break;
		}
		case 4:
		{
			GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");
			m_TobiraShikakeDialObj.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			break;
		}
		case 6:
		{
			GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");
			m_TobiraShikakeDialObj.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
			break;
		}
		case 8:
		{
			GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");
			m_TobiraShikakeDialObj.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			break;
		}
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
