/*
 * On arrival, has Floor5F close the Nezumi door, but only once TAIMATSU_FIRE_ON is on; before that
 * the door is left unchanged.
 */
using UnityEngine;

public class Screen250 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		if (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.ON) {
			GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
			floorControllerObj.SendMessage("CloseNezumiDoor");
		}
	}
}
