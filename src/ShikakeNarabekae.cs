using System.Linq;
using UnityEngine;

/// <summary>
/// 3F テーブルの目玉の並べ替え (screen 485): a tap lifts the eye in one slot, a second tap swaps
/// it with the eye in the tapped slot. With the eyes in Answer84's order the table drawer unlocks:
/// event 84.
/// </summary>
public class ShikakeNarabekae : MonoBehaviour {

    private const int NASHI = 9;                // 持ち上げた目玉なし
    private int m_PickUpPos = NASHI;
    /// <summary>
    /// shikakeNarabikae5Pass as Answer84 leaves it: F3_medama4, 1, 5, 3, 2 from slot 0 to 4.
    /// </summary>
    private readonly int[] m_Seikai = { 3, 0, 4, 2, 1 };

    /// <summary>
    /// 目玉ボタン: _pos is the slot, 0 to 4 (Const.MedamaPos.POS).
    /// </summary>
    public void OnMedamaButton(int _pos)
    {
        if (ApplicationController.eventInfo[84] == Const.EventInfo.ON) {
            return;
        }

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");
        Transform floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F");
        int[] pass = ApplicationController.shikakeNarabikae5Pass;

        if (m_PickUpPos == NASHI) {
            // Lifted above the row; Hint84 puts every eye back at the row's y.
            m_PickUpPos = _pos;
            floor.Find("F3_medama" + (pass[_pos] + 1)).localPosition = Const.MedamaPos.POS[_pos] + new Vector3(0f, 0.05f, 0f);
            return;
        }

        // Tapping the lifted eye again puts it back.
        int medama = pass[m_PickUpPos];
        pass[m_PickUpPos] = pass[_pos];
        pass[_pos] = medama;
        ApplicationController.SaveShikakeProc();
        floor.Find("F3_medama" + (pass[m_PickUpPos] + 1)).localPosition = Const.MedamaPos.POS[m_PickUpPos];
        floor.Find("F3_medama" + (pass[_pos] + 1)).localPosition = Const.MedamaPos.POS[_pos];
        m_PickUpPos = NASHI;

        if (pass.SequenceEqual(m_Seikai)) {
            ApplicationController.SaveEventInfoProc(84);
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayUnlockKeySound");
        }
    }
}
