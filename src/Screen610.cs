/*
 * The final door. Each press checks event flags in order: it opens screen 611, then screen 614,
 * then ends the game once the DRAGON_KURA item is used.
 */
using UnityEngine;

/// <summary>
/// 1F 竜の部屋、最終
/// </summary>
public class Screen610 : ScreenController {
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------
    
    /// <summary>
    /// 手動式開閉扉
    /// </summary>
    public void OnDoorButton()
    {
        // While onMoveLock is set, presses are ignored.
        if (ApplicationController.onMoveLock) {
            return;
        }
        
        // Flags 94, 95 and 111 are checked in order; the first one still off picks the branch.
        if (ApplicationController.eventInfo [94] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO611);
            
        } else if (ApplicationController.eventInfo [95] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO614);
            
        } else if (ApplicationController.eventInfo [111] == Const.EventInfo.OFF) {
            
            // With the saddle selected, it is consumed, flag 111 is saved, and the clear screen is
            // shown; otherwise nothing happens.
            if (ApplicationController.itemInfo[Const.Item.DRAGON_KURA] == Const.ItemInfo.SELECT_ITEM) {
                
                ApplicationController.SaveEventInfoProc (111);
                
                GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.DRAGON_KURA);
                
                GameObject.FindWithTag("UIController").SendMessage("DispGameClear");
            }
            
        } else {
            
            // Once flag 111 is set, each later press shows the clear screen again.
            GameObject.FindWithTag("UIController").SendMessage("DispGameClear");
        }
    }
}
