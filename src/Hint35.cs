/*
 * Places F3_tansu_hint_hikidashi per page: at z -4.095 on pages 1 and 2, and at z -3.781 on page
 * 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint35 : HintBase
{
    private GameObject m_TansuHintHikidashiObj;

    protected override void BackUpGameObjectState()
    {
        m_TansuHintHikidashiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_tansu_hint_hikidashi").gameObject;

    }

    protected override void SetObjectState()
    {
        // This is sent before the switch, so it reaches the HashiruTansu object on every page,
        // including pages with no case.
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");

        switch(m_PageNo+1)
        {
            case 1:
            case 2:
                m_TansuHintHikidashiObj.transform.localPosition = new Vector3(-1.6566f, 0.5120f, -4.095f);
                break;
            case 3:
                // Only z differs between pages: -3.781 - (-4.095) gives a 0.314 shift along z.
                m_TansuHintHikidashiObj.transform.localPosition = new Vector3(-1.6566f, 0.5120f, -3.7810f);
                break;
        }
    }

    protected override void RestoreGameObject()
    {
    }
}
