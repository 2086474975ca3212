/*
 * Sends StopRunSetPositionPos3 to the HashiruTansu-tagged object on every SetObjectState call and,
 * on the second page, has the ItemController display the TOBIRA_MEDAMA item; the first page
 * changes nothing else.
 */
using UnityEngine;

public class Hint59 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");

        switch (m_PageNo + 1)
		{
			case 2:
                DispHintItemInfo doorMedama = new DispHintItemInfo(Const.Item.TOBIRA_MEDAMA, new Vector3(-0.034f, -0.0625f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", doorMedama);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
