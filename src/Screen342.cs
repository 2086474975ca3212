/*
 * On start, hides the menu button and sets the timeline lock before the base start runs; when the
 * move ends, tells Floor4F to vanish NEKO_OKIMONO.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen342)スクリプト
/// </summary>
public class Screen342 : ScreenController
{
	protected override void Start()
	{
		GameObject.FindWithTag(Const.Tag.UI_CONTROLLER).SendMessage(Const.Message.UN_DISP_MENU_BUTTON);
		ApplicationController.onTimeLineLock = true;
		base.Start();
	}

	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage(Const.Message.VANISH_NEKO_OKIMONO);
	}
}
