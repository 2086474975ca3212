/*
 * After the base move-end handling, tells FloorRF by SendMessage to play PlayAnimeUnlockShikake2.
 */
using UnityEngine;

public class Screen123 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		roomControllerObj.transform.Find("FloorRF").SendMessage("PlayAnimeUnlockShikake2");
	}
}
