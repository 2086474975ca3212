/*
 * Start shows the SCREEN_216 button only if IBARA_VANISH is on, and reads it just once, before the
 * base start. A door tap is ignored under onMoveLock. Before IBARA_VANISH is on, the tap needs
 * FIRE selected, sets the flag and opens SCREEN_211; after that it opens SCREEN_215.
 */
using UnityEngine;

public class Screen210 : ScreenController {

	public GameObject m_ScreenButton216Obj;

	protected override void Start () {
		m_ScreenButton216Obj.SetActive(ApplicationController.eventInfo[Const.EventInfo.IBARA_VANISH] == Const.EventInfo.ON);
		base.Start();
	}

	public void OnDoorButton() {
		if (ApplicationController.onMoveLock) {
			return;
		}
		if (ApplicationController.eventInfo[Const.EventInfo.IBARA_VANISH] == Const.EventInfo.OFF) {
			if (ApplicationController.selectMagic[Const.Magic.FIRE]) {
				ApplicationController.SaveEventInfoProc(Const.EventInfo.IBARA_VANISH);

				GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
				panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_211);
			}
		} else {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_215);
		}
	}
}
