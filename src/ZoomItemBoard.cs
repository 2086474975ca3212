using UnityEngine;

using DG.Tweening; 

/// <summary>
/// Pop-up that shows one item in the zoom view: the item just picked up, or a held item tapped a
/// second time. It is tagged ZoomItemBoard, so opening another zoom board or the magic menu
/// destroys it from outside.
/// </summary>
public class ZoomItemBoard : MonoBehaviour {

	private GameObject m_CloseImageObj;
	private GameObject m_GetItemTextObj;

	private int m_ItemNo;

	private bool m_OnButton;

	void Awake () {
		m_CloseImageObj = gameObject.transform.Find("CloseButton/Image").gameObject;
		m_GetItemTextObj = gameObject.transform.Find("GetItemText").gameObject;
	}

	/// <summary>
	/// Sent by UIController.DispZoomItemBoard right after the board is created.
	/// </summary>
	private void DispItem(ZoomItemInfo _info){
		m_ItemNo=_info.itemNo;

		GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButtonForZoomBoard");

		// The "got it" caption is shown only for an item that was just picked up.
		m_GetItemTextObj.SetActive(_info.zoomItemType==Const.ZoomItemType.GET_ITEM);

		GameObject.FindWithTag("ItemController").SendMessage("ZoomItemProc",m_ItemNo);
	}

	/// <summary>
	/// The zoomed item tapped: the eye stone with the red potion selected becomes the door's eye
	/// (Hint58), and the spoon key gives up its key part (Hint102). The new item takes the old
	/// one's slot and stays in the zoom view.
	/// </summary>
	public void OnItemButton(){
		if(m_ItemNo==Const.Item.TOBIRA_MEDAMA_ISHI && ApplicationController.itemInfo[Const.Item.POTION_RED]==Const.ItemInfo.SELECT_ITEM){
			GameObject.FindWithTag("ItemController").SendMessage("DeleteItem",Const.Item.POTION_RED);
			ChangeItem(Const.Item.TOBIRA_MEDAMA,58);
		}else if(m_ItemNo==Const.Item.KEY_SPOON){
			ChangeItem(Const.Item.KEY_SPOON_KAGIBUBUN,102);
		}
	}

	private void ChangeItem(int _afterItemNo,int _eventNo){
		ChangeItemInfo info=new ChangeItemInfo();
		info.beforeItemNo=m_ItemNo;
		info.afterItemNo=_afterItemNo;
		GameObject itemController=GameObject.FindWithTag("ItemController");
		itemController.SendMessage("ChangeItem",info);
		itemController.SendMessage("ChangeZoomItemProc",_afterItemNo);
		m_ItemNo=_afterItemNo;

		ApplicationController.SaveEventInfoProc(_eventNo);
	}

	public void OnCloseButton(){
		// Blocks repeat taps while the punch tween runs, so the board is destroyed and the menu
		// restored once.
		if(m_OnButton){
			return;
		}
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

		m_OnButton=true;

		m_CloseImageObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() => 
		{
			GameObject itemController=GameObject.FindWithTag("ItemController");
			itemController.SendMessage("DeleteZoomItemProc");

			// The item goes back to held, as when another board or the magic menu closes this one.
			if(ApplicationController.itemInfo[m_ItemNo]==Const.ItemInfo.ZOOM_ITEM){
				ApplicationController.itemInfo[m_ItemNo]=Const.ItemInfo.GET_ITEM;
				ApplicationController.SaveItemInfoProc();
			}
			itemController.SendMessage("ClearFrameImageItem",m_ItemNo);

			GameObject.FindWithTag("UIController").SendMessage("DispMenuButtonForZoomBoard");
			Destroy(gameObject);
		});
	}
}
