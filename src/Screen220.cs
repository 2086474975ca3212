/*
 * On arrival, sets event index 45 every time this screen is reached while TAIMATSU_FIRE_ON is on.
 */
using UnityEngine;

public class Screen220 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		if (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.ON) {
			ApplicationController.SaveEventInfoProc(45);
		}
	}
}
