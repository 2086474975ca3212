/*
 * A banner button. Before flag 91, it repairs the feather pen if the repair magic is selected;
 * after flag 91, it opens screen 522.
 */
using UnityEngine;

/// <summary>
/// 2F 垂れ幕
/// </summary>
public class Screen521 : MonoBehaviour
{
    /// <summary>
    /// 修理するボタン。
    /// </summary>
    public void OnRepairButton()
    {
        if (ApplicationController.eventInfo[91] == Const.EventInfo.OFF) {
            // Without SHURI selected, the first press does nothing and flag 91 stays off.
            if (!ApplicationController.selectMagic[Const.Magic.SHURI])
            {
                return;
            }
            
            ApplicationController.SaveEventInfoProc(91);
            
            GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
            floor.SendMessage("RepairHanePen");
            
        } else {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO522);
        }
    }
}
