/*
 * Burns away F5_ibara and then opens the door as one locked sequence. MoveEndProc hides the menu
 * button, sets onTimeLineLock, spawns the fire effect, plays the burn sound and starts the timer.
 * Update then lowers the shader's _Progress from 1 toward 0 over two seconds. After that, OpenDoor
 * waits one second and rotates F5_tobira to y -70 over 2 s. On completion it shows the menu again,
 * clears onTimeLineLock and returns to SCREEN_210.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

public class Screen211 : ScreenController {

	private Renderer m_IbaraRenderer;
	/// <summary>
	/// Gates Update. It is set last in MoveEndProc, so m_IbaraRenderer is already assigned when
	/// Update first reads it.
	/// </summary>
	private bool m_OnVanishIbara;
	private float m_Timer;

	protected override void MoveEndProc() {
		base.MoveEndProc();

		m_IbaraRenderer = GameObject.FindWithTag("RoomController").transform.Find("Floor5F/F5_ibara").gameObject.GetComponent<Renderer>();

		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("UnDispMenuButton");

		ApplicationController.onTimeLineLock = true;
		Transform eff = PoolManager.Pools["Effect"].prefabs["EFF_Hit_Fire_B_Air"];
		PoolManager.Pools["Effect"].Spawn(eff, new Vector3(1.719f, 0.907f, 4.163f), Quaternion.identity);

		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayBurnSound");

		m_Timer = 0f;
		m_OnVanishIbara = true;
	}

	private void Update() {
		if (m_OnVanishIbara) {
			// At 0.5 per second the timer reaches 1 after 2 s; for example, at 1.2 s _Progress is
			// 1 - 0.6 = 0.4. The frame that reaches 1 starts OpenDoor instead of writing
			// _Progress. That frame clears the flag first, so OpenDoor starts only once.
			m_Timer += (Time.deltaTime * 0.5f); //溶けていく速度
			if (m_Timer >= 1f) {
				m_OnVanishIbara = false;
				StartCoroutine(OpenDoor());
			} else {
				m_IbaraRenderer.material.SetFloat("_Progress", 1f - m_Timer);
			}
		}
	}

	private IEnumerator OpenDoor() {
		yield return new WaitForSeconds(1.0f);

		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayOpenTetsuDoorSound");

		GameObject door = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F/F5_tobira").gameObject;
		door.transform.DORotate(new Vector3(0f, -70f, 0f), 2f, RotateMode.Fast).OnComplete(() => {
			GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
			uiControllerObj.SendMessage("DispMenuButton");
			ApplicationController.onTimeLineLock = false;

			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_210);
		});
	}

}
