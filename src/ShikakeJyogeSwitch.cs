using System.Linq;
using UnityEngine;

/// <summary>
/// 1F 扉の5つのスイッチ (screen 614): each switch moves up or down between its three places
/// (shikakeToggle5Pass 1 to 3, read by FloorF1Controller.SetInitRoom). With the switches where
/// Answer95 puts them the door opens (screen 615).
/// </summary>
public class ShikakeJyogeSwitch : MonoBehaviour {

    private readonly int[] m_Seikai = { 1, 3, 1, 1, 3 };
    // The x that FloorF1Controller gives places 1, 2 and 3.
    private readonly float[] m_PosX = { 0.5739f, 0.6439f, 0.7139f };

    /// <summary>
    /// 上ボタン: switch _no (0 to 4) one place toward 3 (x 0.7139).
    /// </summary>
    public void OnUpButton(int _no)
    {
        ButtonProc(_no, System.Math.Min(ApplicationController.shikakeToggle5Pass[_no] + 1, 3));
    }

    /// <summary>
    /// 下ボタン: switch _no (0 to 4) one place toward 1 (x 0.5739).
    /// </summary>
    public void OnDownButton(int _no)
    {
        ButtonProc(_no, System.Math.Max(ApplicationController.shikakeToggle5Pass[_no] - 1, 1));
    }

    private void ButtonProc(int _no, int _pass)
    {
        // A move under way would ignore the screen of the opened door.
        if (ApplicationController.onMoveLock) {
            return;
        }

        ApplicationController.shikakeToggle5Pass[_no] = _pass;
        ApplicationController.SaveShikakeProc();
        Transform me = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me" + (_no + 1));
        Vector3 pos = me.localPosition;
        pos.x = m_PosX[_pass - 1];
        me.localPosition = pos;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");

        if (ApplicationController.shikakeToggle5Pass.SequenceEqual(m_Seikai)) {
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 615);
        }
    }
}
