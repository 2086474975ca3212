/*
 * On the first page, displays the TARU hint item at one of two x positions chosen by
 * ApplicationController.taruMigiStatus; other pages change nothing.
 */
using UnityEngine;

public class Hint7 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 1:
                // KOWARETA_MAKI_NASHI puts the item at x -0.0262; every other status uses x 0.0333
                // and also rearranges this hint's page-one icons.
                if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETA_MAKI_NASHI)
                {
                    /* 樽 */
                    DispHintItemInfo taru = new DispHintItemInfo(Const.Item.TARU, new Vector3(-0.0262f, -0.0152f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
                    GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", taru);

                } else
                {
                    /* 樽 */
                    DispHintItemInfo taru = new DispHintItemInfo(Const.Item.TARU, new Vector3(0.0333f, -0.0152f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0.7f, 0.7f, 0.7f));
                    GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", taru);

                    /* TAPアイコンの場所を移動 */
                    GameObject tapObjPage1 = this.gameObject.transform.Find("Page1/TapImage").gameObject;
                    // The path is relative to this hint object, so Page1 must hold TapImage and
                    // ArrowImage as direct children.
                    tapObjPage1.transform.localPosition = new Vector3(-176.7f, -196.5f, 0f);

                    /* 矢印アイコンの場所を移動 */
                    GameObject arrowObjPage1 = this.gameObject.transform.Find("Page1/ArrowImage").gameObject;
                    arrowObjPage1.transform.localPosition = new Vector3(-55.5f, -74f, 0f);
                    // A 45 degree turn about z tilts the arrow within the UI plane.
                    arrowObjPage1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 45f));
                }
                break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
