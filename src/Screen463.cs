/*
 * Gives out two items in turn from one button. The first press gives HONE and saves flag 44, a
 * later press gives TANKEN1 and saves flag 96, and any press after that does nothing.
 */
using UnityEngine;

/// <summary>
/// 3F 扉開く
/// </summary>
public class Screen463 : MonoBehaviour
{
    /// <summary>
    /// アイテム取得ボタン。
    /// </summary>
    public void OnGetItemButton()
    {
        if (ApplicationController.eventInfo [44] == Const.EventInfo.OFF) {
            
            ApplicationController.SaveEventInfoProc(44);
            
            GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.HONE);
        
        } else if (ApplicationController.eventInfo [96] == Const.EventInfo.OFF) {
        
            ApplicationController.SaveEventInfoProc(96);
            
            GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.TANKEN1);
        }
    }
}
