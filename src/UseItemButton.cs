using UnityEngine;

/// <summary>
/// 画面内配置のアイテム使用ボタン: only while item m_ItemNo is the selected item, it is used up
/// and screen m_ScreenNo plays what follows (a key in its lock).
/// </summary>
public class UseItemButton : MonoBehaviour
{
	public int m_ItemNo;
	public int m_ScreenNo;

	public void OnUseItemButton()
	{
		// A move under way would ignore the screen, and the key would be lost.
		if (ApplicationController.onMoveLock)
		{
			return;
		}
		if (ApplicationController.itemInfo[m_ItemNo] != Const.ItemInfo.SELECT_ITEM)
		{
			return;
		}

		GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", m_ItemNo);
		GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", m_ScreenNo);
	}
}
