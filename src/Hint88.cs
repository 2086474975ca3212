/*
 * Sends StopRunSetPositionPos3 to the HashiruTansu-tagged object before the page switch on every
 * call; on the second page the ItemController displays the JEWEL item, and the first page does
 * nothing more.
 */
using UnityEngine;

public class Hint88 : HintBase
{
    protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");

        switch (m_PageNo + 1)
		{
			case 1:
				break;

			case 2:
                DispHintItemInfo jewel = new DispHintItemInfo(Const.Item.JEWEL, new Vector3(-0.0301f, 0.0232f, 0f), new Vector3(-16.5f, 0f, 10.95f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", jewel);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
