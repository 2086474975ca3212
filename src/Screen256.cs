/*
 * Runs a timeline sequence. It sends StartTimeLine, opens F5_nezumiDoor to y 120 over 1.2 s,
 * triggers SaraWoMiru on the Nezumi animator, and after 4 s closes the door over 0.5 s. Only when
 * the closing tween completes does it play the close sound, send EndTimeLine and return to
 * SCREEN_255.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Screen256 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		StartCoroutine(AnimeProc());
	}

	private IEnumerator AnimeProc() {
		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("StartTimeLine");
		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayOpenDoorSound");
		GameObject door = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F/F5_nezumiDoor").gameObject;
		door.transform.DORotate(new Vector3(0f, 120f, 0f), 1.2f, RotateMode.Fast);
		// This wait equals the opening tween's 1.2 s, so the trigger is set after the door has
		// finished opening.
		yield return new WaitForSeconds(1.2f);
		Animator nezumiAnime = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F/F5_nezumi").gameObject.GetComponent<Animator>();
		nezumiAnime.SetTrigger("SaraWoMiru");
		yield return new WaitForSeconds(4.0f);
		door.transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast).OnComplete(() => {
			audioMixerControllerObj.SendMessage("PlayCloseNezumiDoorSound");
			uiControllerObj.SendMessage("EndTimeLine");
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_255);
		});
		// The coroutine ends while the closing tween is still running. The lambda keeps
		// uiControllerObj and audioMixerControllerObj for the completion callback.
		yield break;
	}
}
