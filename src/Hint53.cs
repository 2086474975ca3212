/*
 * Each SetObjectState call first sends StopRunSetPositionPos3 to the HashiruTansu-tagged object,
 * whatever the page; on the second page the ItemController also displays one hint item.
 */
using UnityEngine;

public class Hint53 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");

        // Adding 1 makes case 1 the first page.
        switch(m_PageNo + 1)
		{
			case 1:
				break;

			case 2:

                /* ピクシーの羽 */
                DispHintItemInfo pixieHane = new DispHintItemInfo(Const.Item.PIXIE_HANE, new Vector3(-0.0361f, 0.0146f, 0.0f), new Vector3(0f, 0f, -25f), new Vector3(0.6f, 0.6f, 0.6f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", pixieHane);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
