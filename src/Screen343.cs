/*
 * When a move into this screen ends, tells Floor4F to open NEKO_SHIKAKE_FUTA.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen343)スクリプト
/// </summary>
public class Screen343 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage(Const.Message.OPEN_NEKO_SHIKAKE_FUTA);
	}
}
