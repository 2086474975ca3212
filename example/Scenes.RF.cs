// The host's part: the rooftop floor (FloorRF) and its screen prefabs.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] FloorRFChildren =
    {
        "RF_break_taruHidari", "RF_break_taruMigi", "RF_chest_futa", "RF_door", "RF_taruHidari", "RF_taruMigi",
        "RF_taru_hint", "RF_wand_daiza_lock_L", "RF_wand_daiza_lock_R", "RF_wand_daiza_shikake1",
        "RF_wand_daiza_shikake2", "RF_wand_daiza_shikake3", "RF_wand_daiza_shikake4", "anim_okujoKey",
        "get_item_lastkey", "get_item_okujoKey",
    };

    static partial void BuildFloorRF(GameObject floor, RoomController room)
    {
        foreach (string child in FloorRFChildren)
        {
            Path(floor, child);
        }
        var controller = floor.AddComponent<FloorRFController>();
        controller.m_UnlockShikake2 = Director(floor, "UnlockShikake2");
        controller.m_UnlockShikake2iPhoneX = Director(floor, "UnlockShikake2iPhoneX");
        controller.m_UnlockOkujoTobira = Director(floor, "UnlockOkujoTobira");
        controller.m_OpenOkujoDoor = Director(floor, "OpenOkujoDoor");
    }
}
