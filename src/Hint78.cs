/*
 * On the second page, displays the MIZUSASHI_MIZUARI item, tilted 40 degrees about x and turned
 * 180 about y; no other page or hook changes the scene.
 */
using UnityEngine;

public class Hint78 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 1:
				break;

			case 2:
				DispHintItemInfo mizusashiMizuari = new DispHintItemInfo(Const.Item.MIZUSASHI_MIZUARI, new Vector3(0.0266f, -0.0638f, 0f), new Vector3(40f, 180f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", mizusashiMizuari);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
