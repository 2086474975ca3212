/*
 * On arrival, has Floor5F close the KowaretaTansu drawer. A Tansu tap steps through three states.
 * Before KOWARETA_TANSU_SHURI_START is on, it needs SHURI selected, sets that flag and sends
 * RepairKowaretaTansu. Between the start and KOWARETA_TANSU_SHURI_END it opens SCREEN_231, and
 * after the end it opens SCREEN_233.
 */
using UnityEngine;

public class Screen230 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("CloseKowaretaTansuHikidashi");
	}

	public void OnTansuButton() {
		if (ApplicationController.eventInfo[Const.EventInfo.KOWARETA_TANSU_SHURI_START] == Const.EventInfo.OFF) {
			// Without SHURI selected the tap does nothing, and the start flag stays off.
			if (!ApplicationController.selectMagic[Const.Magic.SHURI]) {
				return;
			}
			ApplicationController.SaveEventInfoProc(Const.EventInfo.KOWARETA_TANSU_SHURI_START);

			GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
			floorControllerObj.SendMessage("RepairKowaretaTansu");
		} else if (ApplicationController.eventInfo[Const.EventInfo.KOWARETA_TANSU_SHURI_END] == Const.EventInfo.OFF) {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_231);
		} else {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_233);
		}
	}
}
