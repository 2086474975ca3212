/*
 * Every SetObjectState call sends StopRunSetPosition, not the Pos3 variant, to the
 * HashiruTansu-tagged object; the second page also displays the MEDAMA_PARTS item turned 90
 * degrees about y.
 */
using UnityEngine;

public class Hint83 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");

        switch (m_PageNo + 1)
		{
			case 1:
				break;

			case 2:
                DispHintItemInfo medamaParts = new DispHintItemInfo(Const.Item.MEDAMA_PARTS, new Vector3(-0.0199f, -0.0545f, 0f), new Vector3(0f, 90f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", medamaParts);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
