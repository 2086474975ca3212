using UnityEngine;
using System.Collections;

public class Screen681 : MonoBehaviour {
    public void OnUseItemButton() {
        // Event 77 means water was already drawn, so the can is filled only once.
        if (ApplicationController.eventInfo[77] == Const.EventInfo.ON) {
            return;
        }
        if (ApplicationController.itemInfo[Const.Item.MIZUSASHI] != Const.ItemInfo.SELECT_ITEM) {
            return;
        }
        // Saved before the coroutine so a repeated tap during the one-second sound cannot start it
        // twice. The coroutine runs on the ItemController, so leaving or hiding this screen during
        // the sound does not stop the can from being filled.
        ApplicationController.SaveEventInfoProc(77);
        GameObject.FindWithTag("ItemController").GetComponent<ItemController>().StartCoroutine(MizuKumu());
    }

    IEnumerator MizuKumu() {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayMizuKumuSound");
        yield return new WaitForSeconds(1f);

        GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.MIZUSASHI_MIZUARI);
    }
}
