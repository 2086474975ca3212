/*
 * On every page, sends StopRunSetPosition to the HashiruTansu object; page 3 also asks the
 * ItemController to show KEY_PIXIE.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint48 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // Sent before the switch, so pages 1 and 2, and pages with no case, still stop it.
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");

        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.KEY_PIXIE, new Vector3(0.0495f, -0.0544f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
