/*
 * Uses the selected POTION_BLUE, but only once OPEN_BOX_BLUE is on. It removes the item, sets
 * USED_POTION_BLUE, hides the menu button and has FloorRF show the last key, in that order.
 */
using UnityEngine;

public class Screen127 : MonoBehaviour {
	public void OnUseItemButton() {
		// Both guards return silently, so a tap while the box flag is off or while another item is
		// selected has no effect.
		if (ApplicationController.eventInfo[Const.EventInfo.OPEN_BOX_BLUE] == Const.EventInfo.OFF) {
			return;
		}
		if (ApplicationController.itemInfo[Const.Item.POTION_BLUE] != Const.ItemInfo.SELECT_ITEM) {
			return;
		}
		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		itemControllerObj.SendMessage("DeleteItem", Const.Item.POTION_BLUE);
		ApplicationController.SaveEventInfoProc(Const.EventInfo.USED_POTION_BLUE);

		GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
		uiControllerObj.SendMessage("UnDispMenuButton");

		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		roomControllerObj.transform.Find("FloorRF").SendMessage("DispLastKey");
	}
}
