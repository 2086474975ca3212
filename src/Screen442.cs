/*
 * When a move into this screen ends, tells Floor3F to unlock HASHIRU_TANSU.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen442)スクリプト
/// </summary>
public class Screen442 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.UN_LOCK_HASHIRU_TNASU);
	}
}
