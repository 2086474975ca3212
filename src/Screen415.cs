using DG.Tweening;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen415)スクリプト
/// </summary>
public class Screen415 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// 初期処理
	/// iTweenで移動完了したときにDOTweenで移動するためStart時に移動処理を挿入しています
	/// </summary>
	protected override void Start()
	{
		// Outside hint mode, the running chest stays stopped at position 3 while this screen is
		// shown.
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
		// The null check skips the restart if no chest was found or it is already gone.
		if (ApplicationController.onHint == false)
		{
			if (m_HashiruTansuObj != null)
			{
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION_POS3, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
