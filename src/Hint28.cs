/*
 * Acts on the fifth page only (m_PageNo 4): it finds F5_nezumiDoor and turns it 120 degrees about
 * y. Nothing is saved or restored, so the door keeps that rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint28 : HintBase
{
    protected override void BackUpGameObjectState()
    {
        
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 5:
            {
                GameObject nezumiDoor = GameObject.FindWithTag("RoomController").transform.Find("Floor5F/F5_nezumiDoor").gameObject;
                nezumiDoor.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 120.0f, 0.0f));
        }
        break;
        }
    }

    protected override void RestoreGameObject()
    {
    }
}
