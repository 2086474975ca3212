/*
 * When a move into this screen ends, tells Floor3F to open the HINT_TANSU hikidashi; the memo
 * button shows the zoomed memo board.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen457)スクリプト
/// </summary>
public class Screen457 : ScreenController
{
	// Move終了時処理
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.OPEN_HINT_TANSU_HIKIDASHI);
	}

	public void OnMemoButton()
	{
		GameObject.FindWithTag(Tag.UI_CONTROLLER).SendMessage(Message.DISP_ZOOM_MEMO_BOARD);
	}
}
