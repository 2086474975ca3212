/*
 * On arrival, has Floor5F open the Nezumi door. The book button shows the BookOfFire board through
 * UIController without checking any flag.
 */
using UnityEngine;

public class Screen260 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("OpenNezumiDoor");
	}
	
	public void OnBookButton() {
		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("DispZoomBookOfFireBoard");
	}
}
