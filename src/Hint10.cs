/*
 * Shows a two-page hint: page 1 leaves the scene alone, and page 2 sends KEY_OKUJO with fixed
 * vectors to the ItemController's DispHintItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint10 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // Cases count from one, so m_PageNo 0 selects case 1; a page with no case changes nothing.
        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.KEY_OKUJO, new Vector3(0.0480f, -0.0224f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
