/*
 * On the second page, has the ItemController display the MIZUSASHI item at a fixed position,
 * rotation and scale; the first page and both hooks do nothing.
 */
using UnityEngine;

public class Hint77 : HintBase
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
				DispHintItemInfo mizusashi = new DispHintItemInfo(Const.Item.MIZUSASHI, new Vector3(0.0276f, -0.0654f, 0f), new Vector3(10f, 180f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", mizusashi);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
