/*
 * Places the selected TANKEN_STATUS item on this screen once, guarded by event 105. After a
 * one-second delay it plays the laser sound and shows the yellow laser. If events 105, 106 and 108
 * are all on at that point, it saves event 109, hides the menu, locks the timeline and opens
 * screen 642.
 */
using UnityEngine;
using System.Collections;

public class Screen625 : MonoBehaviour {
    public void OnUseItemButton() {
        if (ApplicationController.itemInfo[Const.Item.TANKEN_STATUS] != Const.ItemInfo.SELECT_ITEM) {
            return;
        }
        // Event 105 is saved before the coroutine starts, so a second tap during the delay stops
        // here instead of placing the item again.
        if (ApplicationController.eventInfo[105] == Const.EventInfo.ON) {
            return;
        }
        GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.TANKEN_STATUS);
        ApplicationController.SaveEventInfoProc(105);
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("SetTanken1");
        StartCoroutine(DispLaser());
    }

    IEnumerator DispLaser() {
        ApplicationController.onMoveLock = true;
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayGaikotsuLaserSound");

        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("DispLaserYellow");
        ApplicationController.onMoveLock = false;

        if (ApplicationController.eventInfo[105] == Const.EventInfo.ON && ApplicationController.eventInfo[106] == Const.EventInfo.ON && ApplicationController.eventInfo[108] == Const.EventInfo.ON) {
            ApplicationController.SaveEventInfoProc(109);
            GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");
            ApplicationController.onTimeLineLock = true;
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 642);
        }
    }
}
