/*
 * A door whose button goes to screen 511 before flag 75 is set and to 517 after it. The screen-518
 * button is visible only once flag 75 is on.
 */
using UnityEngine;

/// <summary>
/// 2F 扉
/// </summary>
public class Screen510 : ScreenController {
    
    public GameObject m_ScreenButton518Obj;

	protected override void Start ()
	{
        // Visibility is decided once, at Start, from flag 75.
        m_ScreenButton518Obj.SetActive(ApplicationController.eventInfo [75] == Const.EventInfo.ON);

        base.Start ();
	}

    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------

    /// <summary>
    /// 扉ボタン
    /// </summary>
	public void OnDoorButton()
	{
        // While onMoveLock is set, presses are ignored.
        if (ApplicationController.onMoveLock) {
            return;
        }
        
        if (ApplicationController.eventInfo [75] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO511);
            
        } else {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO517);
        }
	}
}
