/*
 * Slides F4_eraso_tansu_hikidashi along x: to -3.9868 on page 1 and to -3.4850 on page 2, a shift
 * of 0.5018.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint47 : HintBase
{
    private GameObject m_ErasoTansuHikidashiObj;

    protected override void BackUpGameObjectState()
    {
        m_ErasoTansuHikidashiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor4F/F4_eraso_tansu_hikidashi").gameObject;
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
            {
                // Reads the current position first, so y and z stay as they are and only x is
                // overwritten.
                Vector3 pos = m_ErasoTansuHikidashiObj.transform.localPosition;
                pos.x = -3.9868f;
                m_ErasoTansuHikidashiObj.transform.localPosition = pos;
            }
            break;
            case 2:
            {
                Vector3 pos = m_ErasoTansuHikidashiObj.transform.localPosition;
                pos.x = -3.4850f;
                m_ErasoTansuHikidashiObj.transform.localPosition = pos;
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
