/*
 * On start, hides the menu button and sets onTimeLineLock. Once the move ends, it asks the 3F
 * floor to play the wall-opening animation.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 3F 扉開く
/// </summary>
public class Screen462 : ScreenController {
    
    protected override void Start()
    {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
        ApplicationController.onTimeLineLock = true;
        
        base.Start ();
    }

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor3F").gameObject;
        floor.SendMessage("PlayAnimeOpenWall");
    }
}
