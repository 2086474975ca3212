/*
 * The book button opens the ShikakeBookOfTime board only once event index 17, which Screen301
 * sets, is on.
 */
using UnityEngine;

public class Screen320 : MonoBehaviour {

	public void OnBookButton() {
		if (ApplicationController.eventInfo[17] == Const.EventInfo.OFF) {
			return;
		}

		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("DispShikakeBookOfTimeBoard");
	}
}
