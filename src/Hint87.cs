/*
 * Each SetObjectState call first sends StopRunSetPositionPos3 to the HashiruTansu-tagged object;
 * on the second page the ItemController also displays the DRAGON_UROKO item at scale 0.6.
 */
using UnityEngine;

public class Hint87 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPositionPos3");

		switch(m_PageNo + 1)
		{
			case 1:
				break;

			case 2:

                /* ドラゴンウロコ */
                DispHintItemInfo dragonUroko = new DispHintItemInfo(Const.Item.DRAGON_UROKO, new Vector3(-0.0371f, 0.0146f, 0f), new Vector3(-15f, -160f, 0f), new Vector3(0.6f, 0.6f, 0.6f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dragonUroko);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
