/*
 * Pauses HASHIRU_TANSU with the plain STOP_RUN_SET_POSITION message outside hint mode. A button
 * lights the KAMA with fire magic once, saving the HI_KAMA_SUTAMPU event.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen421)スクリプト
/// </summary>
public class Screen421 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// 初期処理
	/// iTweenで移動完了したときにDOTweenで移動するためStart時に移動処理を挿入
	/// </summary>
	protected override void Start()
	{
		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION);
		}

		base.Start();
	}

	public void OnMakiButton()
	{
		// Once the event is saved, later taps return at once.
		if (ApplicationController.eventInfo[EventInfo.SAVE_HIKIDASHI_HI_KAMA_SUTAMPU] == EventInfo.ON)
		{
			return;
		}
		// If fire magic is not selected, the tap does nothing and sets no event.
		if (ApplicationController.selectMagic[Magic.FIRE] == true)
		{
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_HIKIDASHI_HI_KAMA_SUTAMPU);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.TUKERU_FIRE_KAMA);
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
				// The resume message is sent only if Start found the object.
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
