/*
 * When this screen finishes moving in, it tells the 3F floor to close its table drawer. Its button
 * then opens screen 480 or 485, depending on event flags.
 */
using UnityEngine;

/// <summary>
/// 3F 左扉
/// </summary>
public class Screen460 : ScreenController
{
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F").gameObject;
        floor.SendMessage("CloseTableHikidashi");
    }
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------
    
    /// <summary>
    /// しかけ。
    /// </summary>
    public void OnScreenButton480()
    {
        // The button does nothing until SAVE_TAIMATSU_FIRE is on.
        if (ApplicationController.eventInfo [Const.EventInfo.SAVE_TAIMATSU_FIRE] == Const.EventInfo.OFF) {
            return;
        }
        
        // Once flag 84 is on, the button is inert again.
        if (ApplicationController.eventInfo [84] == Const.EventInfo.ON) {
            return;
        }
        
        // Screen480 saves flag 83 when the eye part is set, so from then on this skips 480 and
        // goes straight to 485.
        if (ApplicationController.eventInfo [83] == Const.EventInfo.ON) {
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO485);
        
        } else {
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO480);
        }
    }
}
