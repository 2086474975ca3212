/*
 * Shows a one-page hint: it turns on the zoom item background, then asks the ItemController to
 * show KEY_SPOON.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint102 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // Only m_PageNo 0 maps to a case, so every other page leaves the scene unchanged.
        switch(m_PageNo+1)
        {
            case 1:
                GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

                {
                    DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.KEY_SPOON, new Vector3(0.0f, -0.0237f, 0.0f), new Vector3(0.0f, -170.0f, 30.0f), new Vector3(1.0f, 1.0f, 1.0f));
                    GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
                }

                break;
        }
    }

    protected override void RestoreGameObject()
    {

    }
}
