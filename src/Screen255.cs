/*
 * Handles the Sara button and a door that reacts to knocks. Awake shows the SCREEN_259 button only
 * while NEZUMI_ADVICE is on and TAIMATSU_FIRE_ON is off. The Sara button takes the selected CHEESE
 * and sets PUT_CHEESE. Before NEZUMI_ADVICE is on, the door counts knocks and then MoveScreen
 * chooses SCREEN_256 or SCREEN_257 by PUT_CHEESE. Later taps show the BookOfFire board, or open
 * SCREEN_260 once the fire is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screen255 : MonoBehaviour {

	public GameObject m_ScreenButton259Obj;
	public GameObject m_KnockImage1Obj;
	public GameObject m_KnockImage2Obj;
	public GameObject m_KnockImage3Obj;

	/// <summary>
	/// Counts knocks since this component was created. It is not saved anywhere, so it starts at 0
	/// with each new instance.
	/// </summary>
	private int m_KnockCount;

	void Awake () {
		if ((ApplicationController.eventInfo[Const.EventInfo.NEZUMI_ADVICE] == Const.EventInfo.ON)
			&& (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.OFF)) {
			m_ScreenButton259Obj.SetActive(true);
		} else {
			m_ScreenButton259Obj.SetActive(false);
		}
		return;
	}

	public void OnSaraButton() { //チーズをお皿にあげる
		// Only a selected CHEESE is accepted. The item is removed and DispSaraNoCheese is sent
		// before PUT_CHEESE is set.
		if (ApplicationController.itemInfo[Const.Item.CHEESE] != Const.ItemInfo.SELECT_ITEM) {
			return;
		}

		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		itemControllerObj.SendMessage("DeleteItem", Const.Item.CHEESE);

		GameObject floorControllerObj = GameObject.FindWithTag("RoomController").gameObject.transform.Find("Floor5F").gameObject;
		floorControllerObj.SendMessage("DispSaraNoCheese");

		ApplicationController.SaveEventInfoProc(Const.EventInfo.PUT_CHEESE);
	}

	public void OnDoorButton() {

		if (ApplicationController.eventInfo[Const.EventInfo.NEZUMI_ADVICE] == Const.EventInfo.OFF) { //初回
			GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
			audioMixerControllerObj.SendMessage("PlayKnockDoorSound");

			m_KnockCount++;
			DispKnockImage();
			// The third knock starts MoveScreen, and so does any tap after it, because the count
			// keeps rising past 3.
			if (m_KnockCount >= 3) {
				StartCoroutine(MoveScreen());
			}
		} else if (ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.OFF) { //炎の本のメッセージ
			GameObject uiControllerObj = GameObject.FindWithTag("UIController").gameObject;
			uiControllerObj.SendMessage("DispZoomBookOfFireBoard");
		} else { //炎がついていたら
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_260);
		}
	}

	/// <summary>
	/// Shows one image per knock count from 1 to 3. Counts above 3 match no case, so the images
	/// already shown stay visible.
	/// </summary>
	private void DispKnockImage() {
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

	private IEnumerator MoveScreen() {
		yield return new WaitForSeconds(0.5f); //手を動かす時間
		// PUT_CHEESE is read after the 0.5 s wait, so its value at that moment decides between
		// SCREEN_256 and SCREEN_257.
		if (ApplicationController.eventInfo[Const.EventInfo.PUT_CHEESE] == Const.EventInfo.OFF) { //チーズがない場合
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_256);
		} else {
			GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
			panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_257);
		}
	}
}
