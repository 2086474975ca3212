/*
 * Toggles the two dark-spot overlays under ItemBGCanvas per page, and on page 2 also asks the
 * ItemController to show CHEESE.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint12 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            // Page 1 shows DarkSpotImage and hides DarkSpotImage2, so revisiting it undoes page
            // 2's swap.
            case 1:
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(true);
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);
                break;
            case 2:
            {
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(true);

                // The item is sent after the overlay swap, packed with three fixed vectors into a
                // DispHintItemInfo for the DispHintItem message.
                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.CHEESE, new Vector3(-0.0005f, -0.0021f, 0.0f), new Vector3(-50.0f, -150.0f, 35.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
