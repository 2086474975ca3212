/*
 * On page 1, shows the zoom background and places a hint item, both through the ItemController by
 * SendMessage. Other pages do nothing, and the base class clears the item and background before
 * each page is set.
 */
using UnityEngine;

public class Answer36 : AnswerBase
{
	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 1:
		{
			GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);
			// With onAspect919 the item is larger and lower: scale 1.1 at y -0.0284, against scale
			// 1 at y -0.0204.
			if (ApplicationController.onAspect919) {
				DispHintItemInfo _info = new DispHintItemInfo(Const.Item.MEMO_HINT_NEKO, new Vector3(0f, -0.0284f, 0f), new Vector3(0f, 180f, 0f), new Vector3(1.1f, 1.1f, 1.1f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", _info);
			} else {
				DispHintItemInfo _info = new DispHintItemInfo(Const.Item.MEMO_HINT_NEKO, new Vector3(0f, -0.0204f, 0f), new Vector3(0f, 180f, 0f), new Vector3(1f, 1f, 1f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", _info);
			}
			break;
		}
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
