/*
 * On every page, sends StopRunSetPosition to the HashiruTansu object; page 2 also asks the
 * ItemController to show HONE.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint52 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        // Sent before the switch, so it runs even for page numbers with no case.
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");

        switch(m_PageNo+1)
        {
            case 1:
                break;
            case 2:
            {
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.HONE, new Vector3(-0.0393f, 0.0146f, 0.0f), new Vector3(0.0f, 0.0f, -25.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
