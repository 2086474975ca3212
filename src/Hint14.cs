/*
 * Toggles two overlay images under the ItemController's ItemBGCanvas: page 1 shows DarkSpotImage
 * and hides DarkSpotImage2, and page 2 does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint14 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
                // Both images are set on every page, so exactly one is active whichever page was
                // shown before.
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(true);
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);
                break;
            case 2:
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
                GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(true);
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
