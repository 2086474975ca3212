/*
 * Screen that asks the UI to StartTimeLine before the base Start runs, and after the base
 * MoveEndProc asks floor RF to run PlayAnimeUnlockOkujoTobira.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen103 : ScreenController
{
    protected override void Start()
    {
        GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");

        base.Start();
    }
    protected override void MoveEndProc()
    {
        base.MoveEndProc();
        GameObject.FindWithTag("RoomController").transform.Find("FloorRF").SendMessage("PlayAnimeUnlockOkujoTobira");
    }
}
