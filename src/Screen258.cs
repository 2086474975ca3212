/*
 * After the base move-end handling, sends two messages to Floor5F in order: UnDispCheese, then
 * PlayAnimeNezumiHonDozo.
 */
using UnityEngine;

public class Screen258 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();
		
		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("UnDispCheese"); //チーズを非表示にする。
		floorControllerObj.SendMessage("PlayAnimeNezumiHonDozo"); //鼠のアニメを再生
	}
}
