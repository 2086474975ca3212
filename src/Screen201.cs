/*
 * Shows the fire tutorial on arrival and sends FireTaimatsu to Floor5F on a tap. MoveEndProc asks
 * MagicButton for TutorialFire only while DOOR_UNLOCK and UNLOCK_CHANGE_MAGIC are on and
 * TAIMATSU_FIRE_ON is still off. The tutorial therefore stops appearing once the tap below has set
 * that flag.
 */
using UnityEngine;

public class Screen201 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		if ((ApplicationController.eventInfo[Const.EventInfo.DOOR_UNLOCK] == Const.EventInfo.ON)
			&& (ApplicationController.eventInfo[Const.EventInfo.UNLOCK_CHANGE_MAGIC] == Const.EventInfo.ON)
			&& (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.OFF)) {

			GameObject magicButtonObj = GameObject.FindWithTag("MagicButton").gameObject;
			magicButtonObj.SendMessage("TutorialFire");
		}
	}

	public void OnTaimatsuButton() {
		// Needs FIRE selected and runs only while TAIMATSU_FIRE_ON is off. The flag is set before
		// any scene change, so a second tap returns here.
		if (!ApplicationController.selectMagic[Const.Magic.FIRE]) {
			return;
		}
		if (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.ON) {
			return;
		}
		ApplicationController.SaveEventInfoProc(Const.EventInfo.TAIMATSU_FIRE_ON);

		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		// Hides all three dark overlays under ItemBGCanvas; Screen301 hides the same three for its
		// own flag.
		itemControllerObj.transform.Find("ItemBGCanvas/DarkImage").gameObject.SetActive(false);
		itemControllerObj.transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
		itemControllerObj.transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);

		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayFireMagicSound");

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		// Sends three messages to Floor5F in this order: FireTaimatsu, CloseNezumiDoor,
		// NezumiNeru.
		floorControllerObj.SendMessage("FireTaimatsu");
		floorControllerObj.SendMessage("CloseNezumiDoor");
		floorControllerObj.SendMessage("NezumiNeru");
	}
}
