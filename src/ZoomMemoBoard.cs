/*
 * Memo zoom board. On start it hides the game buttons through UIController, plays the open sound,
 * saves its event once when enabled and sends ZoomItemProc for MEMO_HINT_NEKO. Closing reverses
 * the zoom state and destroys the board.
 */
using UnityEngine;

using DG.Tweening; 

public class ZoomMemoBoard : MonoBehaviour {

	public bool m_OnEvent;
	public int m_EventNo;
	private GameObject m_CloseImageObj;

	private bool m_OnButton;

	// Use this for initialization
	void Awake () {
		m_CloseImageObj = gameObject.transform.Find("CloseButton/Image").gameObject;
	}

	void Start(){
		GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButtonForZoomBoard");
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenMemoSound");

		if(m_OnEvent){
			// Saved only while the event is still OFF, so reopening the memo does not save it
			// again.
			if(ApplicationController.eventInfo[m_EventNo]==Const.EventInfo.OFF){
				ApplicationController.SaveEventInfoProc(m_EventNo);
			}
		}

		GameObject.FindWithTag("ItemController").SendMessage("ZoomItemProc",Const.Item.MEMO_HINT_NEKO);
	}
	
	public void OnCloseButton(){
		// m_OnButton is never cleared because the board is destroyed after the punch, so taps
		// during the 0.2 s animation are ignored.
		if(m_OnButton){
			return;
		}
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

		m_OnButton=true;

		m_CloseImageObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() => 
		{
			GameObject.FindWithTag("ItemController").SendMessage("DeleteZoomItemProc");
			// The memo leaves the zoom state, as a zoomed item does, so a later zoom is the one
			// the wand button closes.
			if(ApplicationController.itemInfo[Const.Item.MEMO_HINT_NEKO]==Const.ItemInfo.ZOOM_ITEM){
				ApplicationController.itemInfo[Const.Item.MEMO_HINT_NEKO]=Const.ItemInfo.GET_ITEM;
				ApplicationController.SaveItemInfoProc();
			}
			GameObject.FindWithTag("UIController").SendMessage("DispMenuButtonForZoomBoard");
			Destroy(gameObject);
		});
	}
}
