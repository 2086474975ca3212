/*
 * On arrival, plays the open sound and rotates RF_chest_futa to z 110 over 1.2 s with DOTween. The
 * move to SCREEN_137 is inside the OnComplete callback, so it waits for the rotation to finish.
 */
using UnityEngine;
using DG.Tweening;

public class Screen136 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();

		GameObject chestFutaObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("FloorRF/RF_chest_futa").gameObject;
		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayOpenHirakidoSound");
		chestFutaObj.transform.DORotate(new Vector3(0f, 0f, 110f), 1.2f, RotateMode.Fast).OnComplete(() => { 
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_137);
		});
	}
}
