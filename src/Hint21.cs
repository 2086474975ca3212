/*
 * Swings F4_hondana_hirakiL and F4_hondana_hirakiR. Page 1 gives both zero rotation, and page 2
 * turns them 100 degrees about y in opposite directions. RestoreGameObject puts back the rotations
 * saved on the first page-1 visit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint21 : HintBase
{
    private GameObject m_HondanaHirakiLObj;
    private Quaternion m_HondanaHirakiLRotateBK;

    private GameObject m_HondanaHirakiRObj;
    private Quaternion m_HondanaHirakiRRotateBK;
    private bool m_OnFirst;

    protected override void BackUpGameObjectState()
    {
        // This only finds the objects; their rotations are captured in SetObjectState.
        m_HondanaHirakiLObj = GameObject.FindWithTag("RoomController").transform.Find("Floor4F/F4_hondana_hirakiL").gameObject;
        m_HondanaHirakiRObj = GameObject.FindWithTag("RoomController").transform.Find("Floor4F/F4_hondana_hirakiR").gameObject;
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
            {
                // The flag makes the backup happen once, so returning to page 1 after page 2 does
                // not save the opened rotation as the one to restore.
                if(m_OnFirst == false)
                {
                    m_OnFirst = true;
                    m_HondanaHirakiLRotateBK = m_HondanaHirakiLObj.transform.localRotation;
                    m_HondanaHirakiRRotateBK = m_HondanaHirakiRObj.transform.localRotation;
                }

                 m_HondanaHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                 m_HondanaHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }
            break;
            case 2:
                // L gets +100 and R gets -100, so the pair turn as mirror images.
                m_HondanaHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 100.0f, 0.0f));
                m_HondanaHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -100.0f, 0.0f));
                break;
        }
    }

    protected override void RestoreGameObject()
    {
        // This relies on page 1 having run; until then both backups hold default struct values.
        m_HondanaHirakiLObj.transform.localRotation = m_HondanaHirakiLRotateBK;
        m_HondanaHirakiRObj.transform.localRotation = m_HondanaHirakiRRotateBK;

    }
}
