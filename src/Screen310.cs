/*
 * Start shows the SCREEN_316 button only if TOBIRA_UNLOCK is on, and reads it just once, before
 * the base start. A door tap does nothing under onMoveLock. Otherwise it opens SCREEN_311 while
 * TOBIRA_UNLOCK is off and SCREEN_315 once it is on.
 */
using UnityEngine;

public class Screen310 : ScreenController {

	public GameObject m_ScreenButton316Obj;

	protected override void Start () {
		m_ScreenButton316Obj.SetActive(ApplicationController.eventInfo[Const.EventInfo.TOBIRA_UNLOCK] == Const.EventInfo.ON);
		base.Start();
	}

	public void OnDoorButton() {
		if (ApplicationController.onMoveLock) {
			return;
		}
		if (ApplicationController.eventInfo[Const.EventInfo.TOBIRA_UNLOCK] == Const.EventInfo.OFF) {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_311);
		} else {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_315);
		}
	}
}
