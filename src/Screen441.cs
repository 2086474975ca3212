/*
 * Holds HASHIRU_TANSU with STOP_RUN_SET_POSITION while this screen exists, outside hint mode. On
 * destroy it resumes the object with START_RUN_SET_POSITION if the object was found.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen441)スクリプト
/// </summary>
public class Screen441 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	protected override void Start()
	{
		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION);
		}

		base.Start();
	}

	private void OnDestroy()
	{
		if (ApplicationController.onHint == false)
		{
			if (m_HashiruTansuObj != null)
			{
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
