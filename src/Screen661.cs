/*
 * Places the selected TANKEN_STATUS item here once, guarded by event 106. Movement is locked for
 * one second, then the laser sound plays and the red laser appears. If events 105, 106 and 108 are
 * all on at that point, it saves event 109, hides the menu, locks the timeline and opens screen
 * 642.
 */
using UnityEngine;
using System.Collections;

public class Screen661 : MonoBehaviour {
    public void OnUseItemButton() {
        if (ApplicationController.itemInfo[Const.Item.TANKEN_STATUS] != Const.ItemInfo.SELECT_ITEM) {
            return;
        }
        if (ApplicationController.eventInfo[106] == Const.EventInfo.ON) {
            return;
        }
        GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.TANKEN_STATUS);
        // Saving 106 before the delayed coroutine means a repeated tap hits the guard above. It
        // also means the final check in DispLaser already counts this placement.
        ApplicationController.SaveEventInfoProc(106);
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("SetTanken2");
        StartCoroutine(DispLaser());
    }

    IEnumerator DispLaser() {
        ApplicationController.onMoveLock = true;
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayGaikotsuLaserSound");

        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("DispLaserRed");
        ApplicationController.onMoveLock = false;

        if (ApplicationController.eventInfo[105] == Const.EventInfo.ON && ApplicationController.eventInfo[106] == Const.EventInfo.ON && ApplicationController.eventInfo[108] == Const.EventInfo.ON) {
            ApplicationController.SaveEventInfoProc(109);
            GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
            ApplicationController.onTimeLineLock = true;
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 642);
        }
    }
}
