/*
 * Hides the menu button on start and, outside hint mode, stops HashiruTansu, which is restarted
 * when the screen is destroyed. Once the move ends, it asks the 3F floor to play the pixie cage
 * unlock animation.
 */
using UnityEngine;

/// <summary>
/// ピクシー鳥かご
/// </summary>
public class Screen472 : ScreenController {
    
    private GameObject m_HashiruTansuObj;

    protected override void Start()
    {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");

        if (!ApplicationController.onHint) {
            m_HashiruTansuObj = GameObject.FindWithTag("HashiruTansu").gameObject;
            m_HashiruTansuObj.SendMessage("StopRunSetPosition");
        }
        
        base.Start ();
    }

    /// <summary>
    /// 鳥かごから飛び立つ
    /// </summary>
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();

        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F").gameObject;
        floor.SendMessage("PlayAnimeUnlockPixieKago");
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
