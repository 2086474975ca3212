/*
 * Shows a three-page hint where only page 3 acts: it turns on the zoom item background, then sends
 * MEMO_HINT_NEKO to the ItemController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint36 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // m_PageNo 2 reaches case 3; cases 1 and 2 break out without touching the scene.
        switch (m_PageNo+1)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

                {
                    DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.MEMO_HINT_NEKO, new Vector3(0.0f, -0.0204f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f));
                    GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
                }

                break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
