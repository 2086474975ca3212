/*
 * BackUpGameObjectState sets the five Floor3F medama objects to a common local y of 1.6995,
 * leaving x and z as they were. It keeps no copy of the old values, so RestoreGameObject has
 * nothing to put back. SetObjectState sends StopRunSetPosition on the first two pages only.
 */
using UnityEngine;

public class Hint84 : HintBase
{
    protected override void BackUpGameObjectState()
	{
        GameObject medama1Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama1").gameObject;
        // localPosition returns a copy, so y is changed on a local Vector3 and written back;
        // assigning transform.localPosition.y directly does not compile.
        Vector3 v1 = medama1Obj.transform.localPosition;
        v1.y = 1.6995f;
        medama1Obj.transform.localPosition = v1;

        GameObject medama2Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama2").gameObject;
        Vector3 v2 = medama2Obj.transform.localPosition;
        v2.y = 1.6995f;
        medama2Obj.transform.localPosition = v2;

        GameObject medama3Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama3").gameObject;
        Vector3 v3 = medama3Obj.transform.localPosition;
        v3.y = 1.6995f;
        medama3Obj.transform.localPosition = v3;

        GameObject medama4Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama4").gameObject;
        Vector3 v4 = medama4Obj.transform.localPosition;
        v4.y = 1.6995f;
        medama4Obj.transform.localPosition = v4;

        GameObject medama5Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama5").gameObject;
        Vector3 v5 = medama5Obj.transform.localPosition;
        v5.y = 1.6995f;
        medama5Obj.transform.localPosition = v5;
    }

	protected override void SetObjectState()
	{
        switch (m_PageNo + 1)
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
