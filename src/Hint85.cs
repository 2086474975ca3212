/*
 * Caches Floor3F/F3_table_hikidashi in BackUpGameObjectState; each SetObjectState call then sends
 * StopRunSetPosition and moves that drawer along local x: -3.1403 on page one and -1.948 on page
 * two, a shift of 1.1923 with y and z fixed.
 */
using UnityEngine;

public class Hint85 : HintBase
{
    private GameObject m_TableHikidashiObj;


    protected override void BackUpGameObjectState()
	{
        m_TableHikidashiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_table_hikidashi").gameObject;
    }

	protected override void SetObjectState()
	{
        GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");

        switch (m_PageNo + 1)
		{
			case 1:
                m_TableHikidashiObj.transform.localPosition = new Vector3(-3.1403f, 0.6806f, -0.0023f);
				break;

			case 2:
                m_TableHikidashiObj.transform.localPosition = new Vector3(-1.948f, 0.6806f, -0.0023f);
                break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
