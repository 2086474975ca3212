using UnityEngine;

/// <summary>
/// 画面内配置のアイテム取得ボタン: takes item m_ItemNo once. With m_OnEvent set, event m_EventNo is
/// saved as "taken" and later taps do nothing; without it, a taken item does nothing.
/// </summary>
public class GetItemButton : MonoBehaviour
{
	public int m_ItemNo;
	public bool m_OnEvent;
	public int m_EventNo;

	public void OnGetItemButton()
	{
		if (m_OnEvent)
		{
			if (ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.ON)
			{
				return;
			}
		}
		else if (ApplicationController.itemInfo[m_ItemNo] != Const.ItemInfo.NO_ITEM)
		{
			return;
		}

		GameObject.FindWithTag("ItemController").SendMessage("GetItem", m_ItemNo);
		if (m_OnEvent)
		{
			ApplicationController.SaveEventInfoProc(m_EventNo);
		}
	}
}
