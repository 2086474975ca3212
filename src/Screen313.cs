/*
 * Hides the menu button in Start, before the base start. On arrival it sends OpenDoor to Floor4F,
 * following the same pattern as Screen312.
 */
using UnityEngine;

public class Screen313 : ScreenController {

	protected override void Start() {
		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("UnDispMenuButton");
		base.Start();
	}

	protected override void MoveEndProc() {
		base.MoveEndProc();
		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor4F").gameObject;
		floorControllerObj.SendMessage("OpenDoor");
	}
}
