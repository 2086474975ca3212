/*
 * Handles a torch button in two stages keyed on the TAIMATSU_SET save event. The first stage
 * places the selected MAKI item and the second lights it with fire magic. Each stage saves an
 * event so that it runs only once.
 */
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen401)スクリプト
/// </summary>
public class Screen401 : MonoBehaviour
{
	public void OnTaimatsuButton()
	{
		// Stage one needs MAKI to be the selected item, and any other tap does nothing.
		if (ApplicationController.eventInfo[EventInfo.SAVE_TAIMATSU_SET] == EventInfo.OFF)
		{
			if (ApplicationController.itemInfo[Item.MAKI] == ItemInfo.SELECT_ITEM)
			{
				ApplicationController.SaveEventInfoProc(EventInfo.SAVE_TAIMATSU_SET);
				GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.MAKI);
				GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.DISP_SET_ITEM_MAKI);
			}
		}
		else
		{
			// Stage two acts only while fire magic is selected and the torch is not yet lit.
			if (ApplicationController.selectMagic[Magic.FIRE] == false)
			{
				return;
			}
			if (ApplicationController.eventInfo[EventInfo.SAVE_TAIMATSU_FIRE] == EventInfo.ON)
			{
				return;
			}

			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_TAIMATSU_FIRE);
			// Lighting the torch hides the three darkness overlays on the item background canvas.
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).transform.Find("ItemBGCanvas/DarkImage").gameObject.SetActive(false);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).transform.Find("ItemBGCanvas/DarkSpotImage").gameObject.SetActive(false);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject.SetActive(false);
			GameObject.FindWithTag(Tag.AUDIO_MIXER_CONTROLLER).SendMessage(Message.PLAY_FIRE_MAGIC_SOUND);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.FIRE_TAIMATSU);
		}
	}
}
