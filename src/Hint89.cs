/*
 * Every SetObjectState call stops the HashiruTansu-tagged object with StopRunSetPositionPos3; the
 * second page also displays the MANDRAKE item, turned -165.72 degrees about y, through the
 * ItemController.
 */
using UnityEngine;

public class Hint89 : HintBase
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
				DispHintItemInfo mandrake = new DispHintItemInfo(Const.Item.MANDRAKE, new Vector3(-0.0439f, -0.0013f, 0f), new Vector3(0f, -165.72f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", mandrake);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
