/*
 * Sends StopRunSetPositionPos3 to the HashiruTansu-tagged object on the first two pages only; any
 * other page changes nothing.
 */
using UnityEngine;

public class Hint61 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
        switch (m_PageNo + 1)
		{
			case 1:
			case 2:
                GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
