/*
 * Hides the menu button and sets the timeline lock before the base setup runs, then sends OpenDoor
 * to Floor1F when the camera move ends.
 */
using UnityEngine;

public class Screen615 : ScreenController {
    protected override void Start() {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
        ApplicationController.onTimeLineLock = true;
        base.Start();
    }

    protected override void MoveEndProc() {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("OpenDoor");
    }
}
