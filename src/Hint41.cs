/*
 * On every page, sends StopRunSetPosition to the HashiruTansu object; on page 2 it also shows
 * TSUKI_PARTS1 at x offset -0.0395.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint41 : HintBase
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
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.TSUKI_PARTS1, new Vector3(-0.0395f, -0.0536f, 0.0f), new Vector3(0.0f, -170.0f, 15.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
