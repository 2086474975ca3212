/*
 * Moves a drawer under RoomController to show a hint. Page 1 puts it back at its saved position,
 * and page 2 uses that same position with z set to 0.978.
 */
using UnityEngine;

public class Hint100 : HintBase
{
    private GameObject m_HashiruTansuHikidashiObj;
    private Vector3 m_HashiruTansuHikidashiPosBK;
    private bool m_OnFirst;

    protected override void BackUpGameObjectState()
    {
        // This only finds the drawer; its position is saved later, on the first page-1 visit.
        m_HashiruTansuHikidashiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_hashiru_tansu/F3_hashiru_tansu_hikidashi").gameObject;
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
                if(m_OnFirst == false)
                {
                    // Saving only once keeps the page-1 position even after page 2 has moved the
                    // drawer. Case 2 reads this backup, so page 1 must run first.
                    m_OnFirst = true;
                    m_HashiruTansuHikidashiPosBK = m_HashiruTansuHikidashiObj.transform.localPosition;
                }
                m_HashiruTansuHikidashiObj.transform.localPosition = m_HashiruTansuHikidashiPosBK;

                break;
            case 2:
            {
                Vector3 pos = m_HashiruTansuHikidashiPosBK;
                pos.z = 0.978f;
                m_HashiruTansuHikidashiObj.transform.localPosition = pos;
            }
            break;
        }
    }

    protected override void RestoreGameObject()
    {
        
    }
}
