/*
 * Once the move ends, tells Floor2F to open the window shutter.
 */
using UnityEngine;

/// <summary>
/// 2F デマド
/// </summary>
public class Screen563 : ScreenController {

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
        floor.SendMessage("OpenDemado");
    }
}
