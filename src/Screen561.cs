/*
 * Before flag 71, the button opens screen 562. After it, the first press gives the DRAGON_UROKO
 * item and saves flag 72, and later presses do nothing.
 */
using UnityEngine;

/// <summary>
/// 2F デマド
/// </summary>
public class Screen561 : MonoBehaviour {
    
    /// <summary>
    /// デマドボタン
    /// </summary>
    public void OnDemadoButton()
    {
        if (ApplicationController.eventInfo [71] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO562);
            
        } else {
            
            // Flag 72 on means the scale was already taken.
            if (ApplicationController.eventInfo [72] == Const.EventInfo.ON) {
                return;
            }
            
            // 竜のうろこげっと
            GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.DRAGON_UROKO);
            
            ApplicationController.SaveEventInfoProc(72);
        }
    }
}
