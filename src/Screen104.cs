/*
 * Screen that, after the base MoveEndProc, asks floor RF to run PlayAnimeOpenOkujoDoor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen104 : ScreenController
{
    protected override void MoveEndProc()
    {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("FloorRF").SendMessage("PlayAnimeOpenOkujoDoor");
    }
}
