/*
 * After the move ends, opens the nezumi door, triggers the mouse's dish-looking animation, waits,
 * closes the door, and returns to screen 570.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 2F 仕掛け箱
/// </summary>
public class Screen571 : ScreenController {

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();

        StartCoroutine (AnimeProc ());
    }

    private IEnumerator AnimeProc()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenDoorSound");

        GameObject door = GameObject.FindWithTag("RoomController").transform.Find("Floor2F/F2_nezumiDoor").gameObject;
        // A 1.2-second swing to 120 degrees, matched by the wait below.
        door.transform.DORotate(new Vector3(0, 120, 0), 1.2f);

        // Waits for the swing to finish before the mouse animation starts.
        yield return new WaitForSeconds(1.2f);

        Animator nezumiAnime = GameObject.FindWithTag("RoomController").transform.Find("Floor2F/F2_nezumi").GetComponent<Animator>();
        nezumiAnime.SetTrigger("SaraWoMiru");

        // Four seconds for the mouse animation before the door closes.
        yield return new WaitForSeconds(4);

        // The close sound and the return to 570 run in OnComplete, after the 0.5-second close
        // ends.
        door.transform.DORotate(new Vector3(0, 0, 0), 0.5f).OnComplete(()=>{

            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayCloseNezumiDoorSound");

            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO570);
        });
    }
}
