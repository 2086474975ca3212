/*
 * On arrival, tells Floor5F to open the KowaretaTansu drawer, the counterpart of the close that
 * Screen230 sends on arrival.
 */
using UnityEngine;

public class Screen233 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("OpenKowaretaTansuHikidashi");
	}
}
