/*
 * On arrival, has Floor5F play PlayAnimeNezumiCheeseAri. Screen255 routes here when PUT_CHEESE is
 * on after the knocks.
 */
using UnityEngine;

public class Screen257 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("PlayAnimeNezumiCheeseAri");
	}
	
}
