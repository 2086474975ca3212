/*
 * Stops HashiruTansu while shown, outside hint mode. Once the move ends, it asks the 3F floor to
 * open the table drawer, which Screen460 closes again. HashiruTansu is restarted when the screen
 * is destroyed.
 */
using UnityEngine;

/// <summary>
/// 4F 左奥
/// </summary>
public class Screen486 : ScreenController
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
    
    /// <summary>
    /// 引き出しオープン
    /// </summary>
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F").gameObject;
        floor.SendMessage("OpenTableHikidashi");
    }
    
    private void OnDestroy () {
        if (!ApplicationController.onHint) {
            // Stays null if Start ran in hint mode, so the restart is skipped.
            if (m_HashiruTansuObj != null) {
                m_HashiruTansuObj.SendMessage("StartRunSetPosition", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
