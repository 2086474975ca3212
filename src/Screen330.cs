/*
 * When a move into this screen ends, this saves the HONDANA_KAGISEKI unlock event if the GET event
 * is on, then tells Floor4F to close HONDANA_HIRAKI.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen330)スクリプト
/// </summary>
public class Screen330 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		if (ApplicationController.eventInfo[Const.EventInfo.SAVE_HONDANA_KAGISEKI_GET] == Const.EventInfo.ON)
		{
			ApplicationController.SaveEventInfoProc(Const.EventInfo.SAVE_HONDANA_KAGISEKI_UNLOCK);
		}

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage(Const.Message.CLOSE_HONDANA_HIRAKI);
	}
}
