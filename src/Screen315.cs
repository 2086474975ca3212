/*
 * On arrival, starts a coroutine that plays the Kaidan sound and, one second later, asks
 * RoomController to MoveFloor to FLOOR_3F. MoveEndProc itself returns at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screen315 : ScreenController {

	protected override void MoveEndProc() {
		base.MoveEndProc();
		StartCoroutine(MoveFloor());
	}

	private IEnumerator MoveFloor() {
		GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
		audioMixerControllerObj.SendMessage("PlayKaidanOriruSound");

		yield return new WaitForSeconds(1f); //落ちる音を聞いてから
		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		roomControllerObj.SendMessage("MoveFloor", Const.Floor.FLOOR_3F); //フロア移動
	}
}
