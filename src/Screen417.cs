/*
 * When a move into this screen ends, a coroutine plays the stairs sound, waits one second, then
 * asks the room controller to move to the 2F floor.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen417)スクリプト
/// </summary>
public class Screen417 : ScreenController
{
	/// <summary>
	/// Move終了時処理
	/// </summary>
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		StartCoroutine(MoveFloor());
	}

	/// <summary>
	/// 階移動処理
	/// </summary>
	private IEnumerator MoveFloor()
	{
		GameObject.FindWithTag(Tag.AUDIO_MIXER_CONTROLLER).SendMessage(Message.PLAY_KAIDAN_ORIRU_SOUND);
		yield return new WaitForSeconds(1.0f);

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).SendMessage(Message.MOVE_FLOOR, Floor.FLOOR_2F);
	}
}
