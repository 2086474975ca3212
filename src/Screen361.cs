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

	/// <summary>
	/// ダイヤルボタン: turns dial _no (0 to 2) one of the eight 45° steps of FloorF4Controller's
	/// table. With the dials at 270°, 180° and 180° (Answer28) the drawer unlocks: event 28.
	/// </summary>
	public void OnDialButton(int _no)
	{
		if (ApplicationController.eventInfo[28] == Const.EventInfo.ON)
		{
			return;
		}

		int[] pass = ApplicationController.shikakeDial3Pass;
		pass[_no] = (pass[_no] + 1) % 8;
		ApplicationController.SaveShikakeProc();
		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial" + (_no + 1)).localRotation = Quaternion.Euler(pass[_no] * 45f, 0f, 0f);
		GameObject.FindWithTag(Const.Tag.AUDIO_MIXER_CONTROLLER).SendMessage("PlayButtonTapSound");

		if (pass[0] == 6 && pass[1] == 4 && pass[2] == 4)
		{
			ApplicationController.SaveEventInfoProc(28);
			GameObject.FindWithTag(Const.Tag.AUDIO_MIXER_CONTROLLER).SendMessage("PlayUnlockKeySound");
		}
	}
}
