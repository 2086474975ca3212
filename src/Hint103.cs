/*
 * Shows a three-page hint where only the last page changes anything: it sends KEY_SPOON_KAGIBUBUN
 * to the ItemController's DispHintItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint103 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // m_PageNo is offset by one, so m_PageNo 2 reaches case 3; cases 1 and 2 break out without
        // a change.
        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.KEY_SPOON_KAGIBUBUN, new Vector3(0.0443f, -0.0386f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
