/*
 * On the first page, turns on the ItemController's zoom background for hints and then displays two
 * hint items, each at its own position, rotation and scale; other pages leave the scene as is.
 */
using UnityEngine;

public class Hint58 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 1:
                // True enables the background behind the items displayed just below.
                GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

                // 扉の魔玉
                DispHintItemInfo tobiraMedamaIshi = new DispHintItemInfo(Const.Item.TOBIRA_MEDAMA_ISHI, new Vector3(0.0272f, -0.0557f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", tobiraMedamaIshi);

                // 赤薬
                DispHintItemInfo redPotion = new DispHintItemInfo(Const.Item.POTION_RED, new Vector3(-0.0377f, 0.0025f, 0f), new Vector3(-5f, 0f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
				GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", redPotion);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
