/*
 * Rotates F5_nezumiDoor: closed (zero rotation) on page 2, turned 120 degrees about y on page 3,
 * and set back to its saved rotation by RestoreGameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint26 : HintBase
{
    private GameObject m_NezumiTobiraObj;
    private Quaternion m_NezumiTobiraRotateBK;
    private bool m_OnFirst;

    protected override void BackUpGameObjectState()
    {
        m_NezumiTobiraObj = GameObject.FindWithTag("RoomController").transform.Find("Floor5F/F5_nezumiDoor").gameObject;
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
            {
                // The first page-1 visit saves the door's rotation and then closes it; the flag
                // keeps later visits from overwriting that backup.
                if(m_OnFirst == false)
                {
                    m_OnFirst = true;
                    m_NezumiTobiraRotateBK = m_NezumiTobiraObj.transform.localRotation;
                    m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                }
            }
            break;
            case 2:
                m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;
            case 3:
                m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 120.0f, 0.0f));
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        // Restores the rotation captured on page 1, which must have run for the backup to hold a
        // real rotation.
        m_NezumiTobiraObj.transform.localRotation = m_NezumiTobiraRotateBK;
    }
}
