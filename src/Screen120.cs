using UnityEngine;

/// <summary>
/// RF 中央: the spell floor around the wand pedestal. A tap turns one of its four parts 45° about
/// X; with the parts at the angles Answer2 shows, the spell lock opens (screen 123).
/// </summary>
public class Screen120 : MonoBehaviour {

	private readonly Quaternion[] m_SeikaiKakudo = {
		Quaternion.Euler(135f, 0f, 0f), Quaternion.Euler(-90f, 0f, 0f), Quaternion.Euler(45f, 0f, 0f), Quaternion.Euler(180f, 0f, 0f),
	};

	/// <summary>
	/// 呪文で動く床ボタン: _no is the part, 0 to 3. FloorRFController.SetInitRoom sets the parts
	/// back on each entry, so a turn is kept in the part alone.
	/// </summary>
	public void OnShikakeButton(int _no)
	{
		// A move under way would ignore the screen of the solved lock.
		if (ApplicationController.onMoveLock
			|| ApplicationController.eventInfo[Const.EVENT_INFO.zyumonOpen] == Const.EventInfo.ON) {
			return;
		}

		Transform floor = GameObject.FindWithTag("RoomController").transform.Find("FloorRF");
		floor.Find("RF_wand_daiza_shikake" + (_no + 1)).localRotation *= Quaternion.Euler(45f, 0f, 0f);
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");

		for (int i = 0; i < m_SeikaiKakudo.Length; i++) {
			if (Quaternion.Angle(floor.Find("RF_wand_daiza_shikake" + (i + 1)).localRotation, m_SeikaiKakudo[i]) > 1f) {
				return;
			}
		}
		GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 123);
	}
}
