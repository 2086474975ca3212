/*
 * Runs the trick box. The dish button takes a selected DONUTS item and saves flag 80. The door
 * button counts knocks, showing one image per knock; from the third knock it opens screen 571 or
 * 572 half a second later. After flag 81, the door gives the MEDAMA_PARTS item once. If that
 * happened during this visit, the nezumi door is closed when the screen is destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 2F 仕掛け箱
/// </summary>
public class Screen570 : MonoBehaviour {
    
    public GameObject m_KnockImage1Obj;
    public GameObject m_KnockImage2Obj;
    public GameObject m_KnockImage3Obj;
    
    /// <summary>
    /// Knocks made on this screen instance; it starts at 0 for each new instance.
    /// </summary>
    private int m_KnockCount;
    /// <summary>
    /// Set when the eye part is taken, so OnDestroy knows to close the door.
    /// </summary>
    private bool m_OnCloseDoor;

    private void Awake()
    {

    }
    
    private void OnDestroy()
    {
        if (m_OnCloseDoor) {
            GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
            floor.SendMessage("CloseNezumiDoor", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// ドーナツをドーナツ皿にセットボタン。
    /// </summary>
    public void OnSaraButton()
    {
        // Only a selected DONUTS item is accepted; otherwise the press is ignored.
        if (ApplicationController.itemInfo[Const.Item.DONUTS] == Const.ItemInfo.SELECT_ITEM) {
            
            GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.DONUTS);
            
            GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
            floor.SendMessage("DispSaraNoDonut");
            
            // Flag 80 decides whether MoveScreen goes to 571 (no donut) or 572 (donut set).
            ApplicationController.SaveEventInfoProc(80);
        }
    }
    
    /// <summary>
    /// 仕掛け箱の扉
    /// </summary>
    public void OnDoorButton()
    {
        // Before flag 81, the door only reacts to knocking.
        if (ApplicationController.eventInfo[81] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayKnockDoorSound");
            
            m_KnockCount++;
            
            DispKnockImage();
            
            // The first two knocks only show images; the third starts the screen change.
            if (m_KnockCount >= 3) {
                
                StartCoroutine(MoveScreen());
            }
            
        } else if (ApplicationController.eventInfo[82] == Const.EventInfo.OFF) {
            
            // 目玉パーツげっと
            GameObject.FindWithTag("ItemController").SendMessage("GetItem", Const.Item.MEDAMA_PARTS);
            // Saving flag 82 makes later presses fall through to the empty final branch.
            ApplicationController.SaveEventInfoProc(82);
            
            m_OnCloseDoor = true;
        } else {
            
            // 何も起こらない
        }
    }
    
    private void DispKnockImage()
    {
        // Counts above 3 match no case, so no further image is shown.
        switch (m_KnockCount) {
        case 1:
            m_KnockImage1Obj.SetActive(true);
            break;
        case 2:
            m_KnockImage2Obj.SetActive(true);
            break;
        case 3:
            m_KnockImage3Obj.SetActive(true);
            break;
        }
    }
    
    private IEnumerator MoveScreen()
    {
        // Half a second after the third knock.
        yield return new WaitForSeconds(0.5f);
        
        if (ApplicationController.eventInfo [80] == Const.EventInfo.OFF) {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO571);
            
        } else {
            
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO572);
        }
    }
}
