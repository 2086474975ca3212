/*
 * Gives the KUMONOSU item on the first tap only: it adds the item, saves the event that makes
 * later taps return early, and activates F4_kumonosu_zangai under Floor4F.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen322)スクリプト
/// </summary>
public class Screen322 : MonoBehaviour
{
	public void OnKumonosuButton()
	{
		if (ApplicationController.eventInfo[Const.EventInfo.SAVE_BUTSUZONKO_KUMONOSU] == Const.EventInfo.ON)
		{
			return;
		}

		GameObject.FindWithTag(Const.Tag.ITEM_CONTROLLER).SendMessage(Const.Message.GET_ITEM, Const.Item.KUMONOSU);
		ApplicationController.SaveEventInfoProc(Const.EventInfo.SAVE_BUTSUZONKO_KUMONOSU);
		GameObject.FindWithTag(Const.Tag.ROOM_CONTROLLER).transform.Find("Floor4F/F4_kumonosu_zangai").gameObject.SetActive(true);
	}
}
