/*
 * Once the move ends, plays the Floor2F mouse animation for when the dish has food on it.
 */
using UnityEngine;

/// <summary>
/// 2F 仕掛け箱
/// </summary>
public class Screen572 : ScreenController {

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();

        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
        floor.SendMessage("PlayAnimeNezumiCheeseAri");
    }
}
