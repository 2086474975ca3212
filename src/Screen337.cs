/*
 * When a move into this screen ends, tells the Floor4F object to open HONDANA_HIRAKI.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen337)スクリプト
/// </summary>
public class Screen337 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage(Const.Message.OPEN_HONDANA_HIRAKI);
	}
}
