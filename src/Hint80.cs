/*
 * The second page has the ItemController display the DONUTS item, tipped -65.76 degrees about x;
 * the first page and the empty hooks leave the scene alone.
 */
using UnityEngine;

public class Hint80 : HintBase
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
				DispHintItemInfo donuts = new DispHintItemInfo(Const.Item.DONUTS, new Vector3(-0.0203f, -0.0111f, 0f), new Vector3(-65.76f, 0f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", donuts);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
