/*
 * Hides the menu button and locks the timeline before the base setup runs, then tells Floor1F to
 * play PlayAnimeUnlockTakarabako when the camera move ends.
 */
using UnityEngine;

public class Screen667 : ScreenController {
    protected override void Start() {
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
        ApplicationController.onTimeLineLock = true;
        base.Start();
    }

    protected override void MoveEndProc() {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("PlayAnimeUnlockTakarabako");
    }
}
