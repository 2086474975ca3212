/*
 * This door screen pauses HASHIRU_TANSU while it exists, outside hint mode. It sends the door
 * button to one of three screens depending on the save events.
 */
using DG.Tweening;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen410)スクリプト
/// </summary>
public class Screen410 : ScreenController
{
	/// <summary>
	/// 画面ボタン418
	/// </summary>
	public GameObject m_ScreenButton418Obj;

	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// 初期処理
	/// iTweenで移動完了したときにDOTweenで移動するためStart時に移動処理を挿入しています
	/// </summary>
	protected override void Start()
	{
		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION_POS3);
		}
		
		// Screen button 418 is shown only once the KOUSHI_KURUMI event is on, and it is set before
		// base.Start runs.
		m_ScreenButton418Obj.SetActive(ApplicationController.eventInfo[EventInfo.SAVE_KOUSHI_KURUMI] == EventInfo.ON);
		base.Start();
	}

	public void OnDoorButton()
	{
		// Taps made while a screen move is under way are ignored.
		if (ApplicationController.onMoveLock == true)
		{
			return;
		}
		// Without KOUSHI_KURUMI the door leads to screen 411 until the MEDAMA parts event is set,
		// and to 415 after that; with KOUSHI_KURUMI it leads to 417.
		if (ApplicationController.eventInfo[EventInfo.SAVE_KOUSHI_KURUMI] == EventInfo.OFF)
		{
			if (ApplicationController.eventInfo[EventInfo.SAVE_TOBIRA_MEDAMA_PARTS_GET] == EventInfo.OFF)
			{
				GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.ON_SCREEN_BUTTON, 411);
			}
			else
			{
				GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.ON_SCREEN_BUTTON, 415);
			}
		}
		else
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.ON_SCREEN_BUTTON, 417);
		}
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	private void OnDestroy()
	{
		if (ApplicationController.onHint == false)
		{
			if (m_HashiruTansuObj != null)
			{
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION_POS3, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
