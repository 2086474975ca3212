/*
 * Pauses HASHIRU_TANSU for this screen's lifetime outside hint mode. When the move into the screen
 * ends, it tells Floor3F to open TOBIRA_SHIKAKE_HIRAKI.
 */
using DG.Tweening;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen412)スクリプト
/// </summary>
public class Screen412 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// 初期処理
	/// iTweenで移動完了したときにDOTweenで移動するためStart時に移動処理を挿入しています
	/// </summary>
	protected override void Start()
	{
		// The stop message is sent before base.Start, and OnDestroy sends the matching start
		// message only if the object was found here.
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

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.OPEN_TOBIRA_SHIKAKE_HIRAKI);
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
