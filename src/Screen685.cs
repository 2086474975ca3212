/*
 * One use button drives two steps keyed on event 107. While 107 is off, having SHURI selected
 * saves 107 and sends RepairGaikotsuOkimono to Floor1F. After that, the selected TANKEN_STATUS
 * item is placed once under event 108, followed a second later by the laser sound and the blue
 * laser. When events 105, 106 and 108 are then all on, event 109 is saved and screen 642 opens
 * with the menu hidden and the timeline locked.
 */
using UnityEngine;
using System.Collections;

public class Screen685 : MonoBehaviour {
    public void OnUseItemButton() {
        if (ApplicationController.eventInfo[107] == Const.EventInfo.OFF) {
            if (!ApplicationController.selectMagic[Const.Magic.SHURI]) {
                return;
            }
            if (ApplicationController.eventInfo[107] == Const.EventInfo.ON) {
                return;
            }
            // Only one step runs per tap: placing TANKEN_STATUS needs another tap after 107 has
            // been saved.
            ApplicationController.SaveEventInfoProc(107);
            GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("RepairGaikotsuOkimono");
        } else {
            if (ApplicationController.itemInfo[Const.Item.TANKEN_STATUS] != Const.ItemInfo.SELECT_ITEM) {
                return;
            }
            if (ApplicationController.eventInfo[108] == Const.EventInfo.ON) {
                return;
            }
            GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.TANKEN_STATUS);
            ApplicationController.SaveEventInfoProc(108);
            GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("SetTanken3");
            StartCoroutine(DispLaser());
        }
    }

    IEnumerator DispLaser() {
        ApplicationController.onMoveLock = true;
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayGaikotsuLaserSound");

        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("DispLaserBlue");
        ApplicationController.onMoveLock = false;

        // This check runs after the one-second wait, so it reads the event flags as they stand
        // when this laser appears.
        if (ApplicationController.eventInfo[105] == Const.EventInfo.ON && ApplicationController.eventInfo[106] == Const.EventInfo.ON && ApplicationController.eventInfo[108] == Const.EventInfo.ON) {
            ApplicationController.SaveEventInfoProc(109);
            GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
            ApplicationController.onTimeLineLock = true;
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 642);
        }
    }
}
