/*
 * Screen that, once the base MoveEndProc finishes, plays PlayHashigoOriruSound, waits one second
 * of scaled time, and then asks RoomController to move to 5F, which opens screen 200.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen105 : ScreenController
{
    protected override void MoveEndProc()
    {
        base.MoveEndProc();
        StartCoroutine(MoveFloor());
    }

    private IEnumerator MoveFloor()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayHashigoOriruSound");
        yield return new WaitForSeconds(1f);

        GameObject.FindWithTag("RoomController").SendMessage("MoveFloor", Const.Floor.FLOOR_5F);
    }
}
