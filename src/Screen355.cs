/*
 * When a move into this screen ends, sends Floor4F two literal-named messages to close the
 * ErasoTansu hiraki and hikidashi.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen355)スクリプト
/// </summary>
public class Screen355 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage("CloseErasoTansuHiraki");
		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage("CloseErasoTansuHikidashi");
	}
}
