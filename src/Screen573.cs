using UnityEngine;

/// <summary>
/// 2F 仕掛け箱
/// </summary>
public class Screen573 : ScreenController
{
    /// <summary>
    /// Raises the move end proc event.
    /// </summary>
    protected override void MoveEndProc()
    {
        base.MoveEndProc ();

        GameObject floor = GameObject.FindWithTag("RoomController").transform.Find("Floor2F").gameObject;
        // The donut is hidden before the animation in which the mouse offers the eye part.
        floor.SendMessage("UnDispDonut");
        floor.SendMessage("PlayAnimeNezumiMedamaDozo");
    }
}
