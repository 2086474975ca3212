/*
 * After the move ends, plays the stair sound, waits one second, then asks RoomController to switch
 * to the 2F floor.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 1F 竜の部屋、上
/// </summary>
public class Screen606 : ScreenController {
    
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        StartCoroutine (MoveFloor());
    }
    
    private IEnumerator MoveFloor()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayKaidanOriruSound");
        
        yield return new WaitForSeconds(1);
        
        GameObject.FindWithTag("RoomController").SendMessage("MoveFloor", Const.Floor.FLOOR_2F);
    }
}
