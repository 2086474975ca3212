/*
 * Shows a two-page hint: page 2 packs MAKI and three fixed vectors into a DispHintItemInfo and
 * sends it to the ItemController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint33 : HintBase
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
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.MAKI, new Vector3(0.0286f, -0.0774f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
             }
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
