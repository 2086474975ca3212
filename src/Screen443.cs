/*
 * When a move into this screen ends, tells Floor3F to open the HASHIRU_TANSU hikidashi.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen443)スクリプト
/// </summary>
public class Screen443 : ScreenController
{
	// Move終了時処理
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.OPEN_HASHIRU_TANSU_HIKIDASHI);
	}
}
