/*
 * On arrival, tweens the main camera's local position over 2 s to the position SetCameraPos
 * returns for SCREEN_120. It switches to SCREEN_120 only when that tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class Screen150 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();
		SetCameraPos setCameraPos = new SetCameraPos();
		ScreenCameraInfo info;
		info = setCameraPos.ScreenPos(Const.ScreenNumber.SCREEN_120);
		Camera.main.transform.DOLocalMove(info.cameraPos, 2.0f, false).OnComplete(() => {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_120);
		});
	}
}
