/*
 * On start, saves flag 66 once, but only after flag 62 is on.
 */
using UnityEngine;

/// <summary>
/// 2F 納屋掃除
/// </summary>
public class Screen540 : MonoBehaviour
{
    private void Start()
    {
        if (ApplicationController.eventInfo [62] == Const.EventInfo.ON
            && ApplicationController.eventInfo [66] == Const.EventInfo.OFF) {

            ApplicationController.SaveEventInfoProc(66);
        }
    }
}
