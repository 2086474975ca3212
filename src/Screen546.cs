/*
 * Shows the repair tutorial when arriving with SHINO_HARI_STATUS on and the poster not yet
 * repaired. Its button repairs the poster once with SHURI magic.
 */
using UnityEngine;

/// <summary>
/// 2F 納屋
/// </summary>
public class Screen546 : ScreenController {

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        // Flag 69 is the same flag OnRepairButton saves, so the tutorial stops once the repair is
        // done.
        if (ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.ON
            && ApplicationController.eventInfo[69] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("MagicButton").SendMessage("TutorialRepair");
        }
    }
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------
    
    /// <summary>
    /// 修理するボタン。
    /// </summary>
    public void OnRepairButton()
    {
        if (!ApplicationController.selectMagic [Const.Magic.SHURI]) {
            return;
        }
        
        // Already repaired, so the repair is not run again.
        if (ApplicationController.eventInfo [69] == Const.EventInfo.ON) {
            return;
        }
        
        ApplicationController.SaveEventInfoProc(69);
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
        floor.SendMessage("RepairPoster");
    }
}
