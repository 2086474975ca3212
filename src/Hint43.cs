/*
 * Sends StopRunSetPosition to the HashiruTansu object on pages 1 and 2 only; any other page number
 * sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint43 : HintBase
{
    protected override void BackUpGameObjectState()
    {

    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
            case 2:
                GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
