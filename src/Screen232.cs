/*
 * Once the base move-end handling has run, goes straight on to SCREEN_233.
 */
using UnityEngine;

public class Screen232 : ScreenController {

	//タンス修理中の前の処理
	protected override void MoveEndProc() {
		base.MoveEndProc();
		GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
		panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_233);
	}
}
