/*
 * When a move into this screen ends, tells Floor4F to open the ErasoTansu hikidashi.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen371)スクリプト
/// </summary>
public class Screen371 : ScreenController
{
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage("OpenErasoTansuHikidashi");
	}
}
