/*
 * Shows a two-page hint: page 2 sends KEY_4F with fixed vectors, the last 0.8 on each axis, to the
 * ItemController's DispHintItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint31 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // m_PageNo 0 selects case 1, which shows nothing, and pages without a case change nothing.
        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.KEY_4F, new Vector3(0.0512f, -0.0472f, 0.0f), new Vector3(0.0f, -160.0f, 0.0f), new Vector3(0.8f, 0.8f, 0.8f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
