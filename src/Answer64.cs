/*
 * Spawns a book prefab from Resources on even pages and destroys it on odd pages and on close.
 */
using UnityEngine;

public class Answer64 : AnswerBase
{
	private GameObject m_BookObj;

	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 1:
		case 3:
		case 5:
		case 7:
		case 9:
			// Paging moves one step at a time from page 1, so an even page is always entered from
			// an odd one, which has already removed the previous book.
			if (m_BookObj != null) {
				Destroy(m_BookObj);
			}
			break;
		case 2:
		case 4:
		case 6:
		case 8:
		case 10:
			GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);
			m_BookObj = Instantiate(Resources.Load("Original/ShikakeBookOfRepair")) as GameObject;
			m_BookObj.transform.localPosition = new Vector3(0f, -8f, 2f);
			m_BookObj.transform.localRotation = Quaternion.Euler(new Vector3(-15f, 180f, 0f));
			m_BookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			break;
		}
	}

	protected override void RestoreGameObject()
	{
		if (m_BookObj != null) {
			Destroy(m_BookObj);
		}
	}
}
