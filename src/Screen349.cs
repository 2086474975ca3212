/*
 * The book button asks the UI controller to show the teleport board's zoomed book.
 */
using UnityEngine;

/// <summary>
/// 画面内配置(Screen349)スクリプト
/// </summary>
public class Screen349 : MonoBehaviour
{
	public void OnBookButton()
	{
		GameObject.FindWithTag(Const.Tag.UI_CONTROLLER).SendMessage(Const.Message.DISP_ZOOM_BOOK_OF_TELEPORT_BOARD);
	}
}
