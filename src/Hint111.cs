/*
 * Shows a two-page hint: page 2 sends DRAGON_KURA with fixed vectors, the last 0.6 on each axis,
 * to the ItemController's DispHintItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint111 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // m_PageNo 0 selects case 1, which shows nothing, and any page without a case changes
        // nothing.
        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.DRAGON_KURA, new Vector3(0.0296f, -0.0673f, 0.0f), new Vector3(0.0f, 170.0f, 0.0f), new Vector3(0.6f, 0.6f, 0.6f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
