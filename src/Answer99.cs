/*
 * Sets up a Floor3F object and an item-background image on the first visit to page 1, then toggles
 * that image per page. It is hidden on pages 1 and 2, shown on page 3, and hidden on close.
 */
using UnityEngine;

public class Answer99 : AnswerBase
{
	private GameObject m_HashiruTansuObj;

	private GameObject m_ShikakeTansuBGImageObj;

	private bool m_OnFirst;

	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 1:
			// Pages start at 1 and move one at a time, so this setup always runs before pages 2 or
			// 3, or closing, touch the image.
			if (!m_OnFirst) {
				m_OnFirst = true;
				m_HashiruTansuObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_hashiru_tansu").gameObject;
				m_HashiruTansuObj.SendMessage("StopRun");
				m_HashiruTansuObj.transform.localPosition = new Vector3(0f, 0f, 3.4f);
				m_HashiruTansuObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -86.34f, 0f));
				m_ShikakeTansuBGImageObj = GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/ShikakeTansuBGImage").gameObject;
			}
			m_ShikakeTansuBGImageObj.SetActive(false);
			break;

		case 2:
			m_ShikakeTansuBGImageObj.SetActive(false);
			break;
		case 3:
			m_ShikakeTansuBGImageObj.SetActive(true);
			break;
		}
	}

	protected override void RestoreGameObject()
	{
		m_ShikakeTansuBGImageObj.SetActive(false);
	}
}
