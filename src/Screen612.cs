/*
 * Hides the menu button and locks the timeline before the base screen setup runs, then asks
 * Floor1F to play PlayAnimeUnlock1FTobira once the camera move ends.
 */
using UnityEngine;

public class Screen612 : ScreenController {
    protected override void Start() {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
        ApplicationController.onTimeLineLock = true;
        base.Start();
    }

    protected override void MoveEndProc() {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("PlayAnimeUnlock1FTobira");
    }
}
