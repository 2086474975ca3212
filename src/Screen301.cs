/*
 * A tap sends FireTaimatsu to Floor4F, but only with FIRE selected and event index 17 off. It sets
 * index 17, hides the three ItemBGCanvas dark overlays, plays the fire sound and then sends the
 * message. Screen320 reads the same index 17 before opening its book board.
 */
using UnityEngine;

public class Screen301 : MonoBehaviour {

	public void OnTaimatsuButton() {
		if (!ApplicationController.selectMagic[Const.Magic.FIRE]) {
			return;
		}
		if (ApplicationController.eventInfo[17] == Const.EventInfo.ON) {
			return;
		}
		ApplicationController.SaveEventInfoProc(17);

		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		itemControllerObj.transform.Find("ItemBGCanvas/DarkImage").gameObject.SetActive(false);
		itemControllerObj.transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
		itemControllerObj.transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);

		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayFireMagicSound");

		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		roomControllerObj.transform.Find("Floor4F").SendMessage("FireTaimatsu");
	}
}
