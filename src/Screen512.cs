/*
 * On start, hides the menu button. Once the move ends, it tells Floor2F to open the door.
 */
using UnityEngine;

/// <summary>
/// 2F 扉
/// </summary>
public class Screen512 : ScreenController {

	protected override void Start ()
	{
		GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButton");

		base.Start ();
	}

    /// <summary>
    /// 扉が開く
    /// </summary>
	protected override void MoveEndProc()
	{
		base.MoveEndProc ();
		
		GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
		floor.SendMessage("OpenDoor");
	}
}
