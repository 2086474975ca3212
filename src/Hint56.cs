/*
 * Only the third page changes the scene: it looks up F3_houki afresh, stops it and sends
 * SetActiveHoukiHintCamera; other pages and both hooks do nothing.
 */
using UnityEngine;

public class Hint56 : HintBase
{
	protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 3:
                GameObject houkiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_houki").gameObject;
                houkiObj.SendMessage("StopHouki");
                houkiObj.SendMessage("SetActiveHoukiHintCamera");
                break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
