/*
 * On start, this screen hides the menu button and pauses HASHIRU_TANSU outside hint mode. When the
 * move ends, Floor3F is told to OPEN_DOOR, and on destroy the object is resumed.
 */
using DG.Tweening;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen416)スクリプト
/// </summary>
public class Screen416 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	protected override void Start()
	{
		// The menu button is hidden even in hint mode, because onHint gates only the HASHIRU_TANSU
		// lookup.
		GameObject.FindWithTag(Tag.UI_CONTROLLER).SendMessage(Message.UN_DISP_MENU_BUTTON);

		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION_POS3);
		}

		base.Start();
	}

	/// <summary>
	/// Move終了時処理
	/// </summary>
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.OPEN_DOOR);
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
