/*
 * Stops HashiruTansu while shown and restarts it when destroyed, outside hint mode. Its button
 * places the selected MEDAMA_PARTS item exactly once and then jumps to screen 485.
 */
using UnityEngine;

/// <summary>
/// 4F 扉
/// </summary>
public class Screen480 : ScreenController
{
    
    private GameObject m_HashiruTansuObj;
    
    protected override void Start()
    {
        if (!ApplicationController.onHint) {
            m_HashiruTansuObj = GameObject.FindWithTag("HashiruTansu").gameObject;
            m_HashiruTansuObj.SendMessage("StopRunSetPosition");
        }
        
        base.Start ();
    }
    
    private void OnDestroy () {
        if (!ApplicationController.onHint) {
            if (m_HashiruTansuObj != null) {
                m_HashiruTansuObj.SendMessage("StartRunSetPosition", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------

    /// <summary>
    /// 目玉パーツをセットボタン。
    /// </summary>
    public void OnSetItemButton()
    {
        // Flag 83 marks the part as already placed, so a second placement is refused.
        if (ApplicationController.eventInfo[83] == Const.EventInfo.ON) {
            return;
        }
        
        // The item must be the one currently selected, not merely held.
        if (ApplicationController.itemInfo[Const.Item.MEDAMA_PARTS] != Const.ItemInfo.SELECT_ITEM) {
            return;
        }
        
        GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.MEDAMA_PARTS);
        
        // Saving flag 83 is what makes Screen460 route to 485 from now on.
        ApplicationController.SaveEventInfoProc(83);
        
        GameObject.FindWithTag("RoomController").SendMessage("DispSetItemObj", 83);
        
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayUnlockKeySound");
        
        // The move buttons are hidden before the jump to 485.
        GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");
        
        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO485);
    }
}
