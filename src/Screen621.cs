/*
 * Sets up buttons from saved event flags: the use button shows while event 78 is off, and the get
 * button shows only when event 84 is on. Using the selected MIZUSASHI_MIZUARI item spends it,
 * saves event 78 and sends BloomMandrake to Floor1F.
 */
using UnityEngine;

public class Screen621 : MonoBehaviour {
    public GameObject m_UseItemButtonObj;
    public GameObject m_GetItemButtonObj;

    void Awake() {
        m_UseItemButtonObj.SetActive(ApplicationController.eventInfo[78] == Const.EventInfo.OFF);
        m_GetItemButtonObj.SetActive(ApplicationController.eventInfo[84] == Const.EventInfo.ON);
    }

    public void OnUseItemButton() {
        if (ApplicationController.itemInfo[Const.Item.MIZUSASHI_MIZUARI] != Const.ItemInfo.SELECT_ITEM) {
            return;
        }
        GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.MIZUSASHI_MIZUARI);

        ApplicationController.SaveEventInfoProc(78);
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("BloomMandrake");
    }
}
