/*
 * Using the selected TOBIRA_MEDAMA item removes it, saves the parts event and shows the parts on
 * Floor3F with a sound. It also hides the menu and move buttons, then moves to screen 412 after
 * one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen411)スクリプト
/// </summary>
public class Screen411 : MonoBehaviour
{
	public void OnUseItemButton()
	{
		// When any other item is selected, the tap has no effect and the coroutine is not started.
		if (ApplicationController.itemInfo[Item.TOBIRA_MEDAMA] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.TOBIRA_MEDAMA);
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_TOBIRA_MEDAMA_PARTS_GET);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.DISP_TOBIRA_MEDAMA_PARTS);
			GameObject.FindWithTag(Tag.AUDIO_MIXER_CONTROLLER).SendMessage(Message.PLAY_PUT_MEDAMA_PARTS_SOUND);
			GameObject.FindWithTag(Tag.UI_CONTROLLER).SendMessage(Message.UN_DISP_MENU_BUTTON);
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			StartCoroutine(MoveScreen());
		}
	}

	private IEnumerator MoveScreen()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.ON_SCREEN_BUTTON, 412);
	}
}
