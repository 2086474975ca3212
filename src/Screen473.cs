/*
 * On start, hides the menu button, sets onTimeLineLock and, outside hint mode, stops HashiruTansu.
 * After the move, it plays the door sound, swings the cage door open, and then triggers the pixie
 * escape animation. HashiruTansu is restarted when the screen is destroyed.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// ピクシー鳥かご
/// </summary>
public class Screen473 : ScreenController {
    
    private GameObject m_HashiruTansuObj;

    protected override void Start()
    {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
        ApplicationController.onTimeLineLock = true;
        
        if (!ApplicationController.onHint) {
            m_HashiruTansuObj = GameObject.FindWithTag("HashiruTansu").gameObject;
            m_HashiruTansuObj.SendMessage("StopRunSetPosition");
        }
        
        base.Start ();
    }

    /// <summary>
    /// 鳥かごの扉を開けて出口へ進む
    /// </summary>
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F").gameObject;
        GameObject door = floor.transform.Find("F3_pixie_kago_tobira").gameObject;

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenPixieDoorSound");
        
        // The door turns to -110 degrees over 0.8 seconds. The escape animation is started from
        // OnComplete, so it begins only after the swing finishes.
        door.transform.DORotate (new Vector3 (0, -110, 0f), 0.8f).OnComplete (() => {
            
            floor.SendMessage("PlayAnimePixieEscape");
        });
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
