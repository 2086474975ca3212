/*
 * Pauses the HASHIRU_TANSU object while this screen exists: Start sends it a stop-and-position
 * message and OnDestroy tells it to run again, and both steps are skipped when the hint flag is
 * on.
 */
using DG.Tweening;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen405)スクリプト
/// </summary>
public class Screen405 : ScreenController
{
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

		base.Start();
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
				// DontRequireReceiver stops Unity from logging an error if no receiver handles the
				// message.
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION_POS3, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
