/*
 * Stops the HashiruTansu object while this screen is shown and restarts it when the screen is
 * destroyed. Both steps are skipped in hint mode.
 */
using UnityEngine;

/// <summary>
/// 2F のぞき台
/// </summary>
public class Screen470 : ScreenController {
    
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
            // Stays null if Start ran in hint mode, so the restart is skipped.
            if (m_HashiruTansuObj != null) {
                // DontRequireReceiver keeps this from raising an error if no handler answers.
                m_HashiruTansuObj.SendMessage("StartRunSetPosition", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
