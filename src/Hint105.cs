/*
 * Shows a two-page hint: page 2 packs TANKEN1 and three fixed vectors into a DispHintItemInfo and
 * sends it to the ItemController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint105 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // Page 1 (m_PageNo 0) shows nothing extra, and pages without a case do nothing.
        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.TANKEN1, new Vector3(0.0432f, -0.0431f, 0.0f), new Vector3(0.0f, 180.0f, 25.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
