using UnityEngine;

/// <summary>
/// 4F 猫の置物
/// </summary>
public class Screen340 : MonoBehaviour {

    /// <summary>
    /// 猫の置物ボタン: once the memo read on 3F (event 35) has given its clue, a tap makes the
    /// ornament vanish (screen 342); nothing once it has (event 36).
    /// </summary>
    public void OnNekoOkimonoButton()
    {
        if (ApplicationController.eventInfo[35] == Const.EventInfo.OFF) {
            return;
        }

        if (ApplicationController.eventInfo[36] == Const.EventInfo.ON) {
            return;
        }

        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 342);
    }
}
