/*
 * Sends OpenTakarabako to Floor1F once the camera move ends.
 */
using UnityEngine;

public class Screen668 : ScreenController {
    protected override void MoveEndProc() {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("OpenTakarabako");
    }
}
