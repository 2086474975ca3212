using UnityEngine;

/// <summary>
/// 画面内配置(Screen361)スクリプト
/// </summary>
public class Screen361 : ScreenController
{
	/// <summary>
	/// The chest's hinged door opens only after the camera has arrived.
	/// </summary>
	protected override void MoveEndProc()
	{
		base.MoveEndProc();

		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F").SendMessage("OpenErasoTansuHiraki");
	}
}
