/*
 * On the second page the ItemController displays the POTION_BLUE item, tipped -5 degrees about x;
 * page one and the empty hooks change nothing.
 */
using UnityEngine;

public class Hint92 : HintBase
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
				DispHintItemInfo bluePotion = new DispHintItemInfo(Const.Item.POTION_BLUE, new Vector3(-0.0411f, 0.004f, 0f), new Vector3(-5f, 0f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", bluePotion);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
