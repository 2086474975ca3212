/*
 * Shows the two F4_eraso_tansu doors with zero rotation on page 1 and swung 85 degrees about y in
 * opposite directions on page 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint29 : HintBase
{
    private GameObject m_ErasoTansuHirakiLObj;
    private GameObject m_ErasoTansuHirakiRObj;

    protected override void BackUpGameObjectState()
    {
        // Both fields must be set here before SetObjectState dereferences them.
        m_ErasoTansuHirakiLObj = GameObject.FindWithTag("RoomController").transform.Find("Floor4F/F4_eraso_tansu_hirakiL").gameObject;
        m_ErasoTansuHirakiRObj = GameObject.FindWithTag("RoomController").transform.Find("Floor4F/F4_eraso_tansu_hirakiR").gameObject;
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            // Page 1 sets zero rotation outright instead of a saved value. RestoreGameObject is
            // empty, so the doors keep whatever the last shown page set.
            case 1:
                m_ErasoTansuHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                m_ErasoTansuHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));

                break;
            case 2:
                m_ErasoTansuHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 85.0f, 0.0f));
                m_ErasoTansuHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -85.0f, 0.0f));
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
