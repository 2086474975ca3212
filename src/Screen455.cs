/*
 * When a move into this screen ends, tells Floor3F to close the HINT_TANSU hikidashi.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen455)スクリプト
/// </summary>
public class Screen455 : ScreenController
{
	// Move終了時処理
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.CLOSE_HINT_TANSU_HIKIDASHI);
	}
}
