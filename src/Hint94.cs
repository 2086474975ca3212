/*
 * The second page displays the LAST_KEY item, turned 180 degrees about y, through the
 * ItemController; nothing else in the scene is changed by this hint.
 */
using UnityEngine;

public class Hint94 : HintBase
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
				DispHintItemInfo lastkey = new DispHintItemInfo(Const.Item.LAST_KEY, new Vector3(0.0465f, -0.0351f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", lastkey);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
