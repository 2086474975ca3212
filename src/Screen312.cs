/*
 * Hides the menu button in Start, before the base start runs. On arrival it has Floor4F play
 * PlayAnimeUnlock4FTobira.
 */
using UnityEngine;

public class Screen312 : ScreenController {

	protected override void Start() {
		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("UnDispMenuButton");
		base.Start();
	}

	protected override void MoveEndProc() {
		base.MoveEndProc();
		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor4F").gameObject;
		floorControllerObj.SendMessage("PlayAnimeUnlock4FTobira");
	}
}
