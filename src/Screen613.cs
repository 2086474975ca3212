/*
 * When the camera move ends, sends OpenDoorShikakeHiraki to the Floor1F object under the room
 * controller.
 */
using UnityEngine;

public class Screen613 : ScreenController {
    protected override void MoveEndProc() {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("OpenDoorShikakeHiraki");
    }
}
