using UnityEngine;

/// <summary>
/// 画面内配置の画面移動ボタン: a spot on a screen prefab that opens screen m_ScreenNo. With
/// m_OnEvent set, the spot only answers once event m_EventNo is ON (the way through a door that
/// is still shut does nothing).
/// </summary>
public class ScreenButton : MonoBehaviour
{
	public int m_ScreenNo;
	public bool m_OnEvent;
	public int m_EventNo;

	public void OnScreenButton()
	{
		if (m_OnEvent && ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.OFF)
		{
			return;
		}

		GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", m_ScreenNo);
	}
}
