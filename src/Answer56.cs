/*
 * Caches one Floor3F object before the first page is set, then on odd pages 1 to 7 sends it
 * StopHouki and then SetActiveHoukiHintCamera.
 */
using UnityEngine;

public class Answer56 : AnswerBase
{
	private GameObject m_F3HoukiObj;

	protected override void BackUpGameObjectState()
	{
		m_F3HoukiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_houki").gameObject;
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 1:
		case 3:
		case 5:
		case 7:
			m_F3HoukiObj.SendMessage("StopHouki");
			m_F3HoukiObj.SendMessage("SetActiveHoukiHintCamera");
			break;
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
