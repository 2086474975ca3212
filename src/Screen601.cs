/*
 * With the FIRE magic selected, lights the torch once: it saves flag 76, hides the three dark
 * overlays on the item canvas, plays the fire sound, and tells Floor1F to light its torch.
 */
using UnityEngine;

/// <summary>
/// 1F 太松明
/// </summary>
public class Screen601 : MonoBehaviour {
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------
    
    /// <summary>
    /// 太松明
    /// </summary>
    public void OnTaimatsuButton () {
        // Without FIRE selected, the press is ignored.
        if (!ApplicationController.selectMagic [Const.Magic.FIRE]) {
            return;
        }
        
        // Flag 76 already on means the torch is lit, so the effects are not repeated.
        if (ApplicationController.eventInfo [76] == Const.EventInfo.ON) {
            return;
        }
        
        ApplicationController.SaveEventInfoProc (76);
        
        GameObject itemCont = GameObject.FindWithTag("ItemController");
        // Turns off the darkness overlays for the lit state.
        itemCont.transform.Find("ItemBGCanvas/DarkImage").gameObject.SetActive(false);
        itemCont.transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
        itemCont.transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);
        
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayFireMagicSound");
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").gameObject.SendMessage("FireTaimatsu");
    }
}
