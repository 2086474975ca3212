// The host's part: the rooftop floor (FloorRF), its screen prefabs and the effect pool.
using PathologicalGames;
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
        Path(floor, "RF_dragon_sippo").AddComponent<Animator>();
        Path(floor, "RF_wand_daiza_lock_L").transform.localPosition = new Vector3(0.05f, 0.1f, 0f);
        Path(floor, "RF_wand_daiza_lock_R").transform.localPosition = new Vector3(-0.05f, 0.1f, 0f);
        Path(floor, "get_item_lastkey").transform.localPosition = new Vector3(-0.0027f, 0.2f, -4.0634f);
        room.m_GetItemObj[Const.Item.MAGIC_WAND] = Path(floor, "get_item_magicWand");
        room.m_GetItemObj[Const.Item.TARU] = Path(floor, "get_item_taru");
        room.m_GetItemObj[Const.Item.KEY_OKUJO] = Path(floor, "get_item_okujoKey");
        room.m_GetItemObj[Const.Item.LAST_KEY] = Path(floor, "get_item_lastkey");

        var controller = floor.AddComponent<FloorRFController>();
        controller.m_UnlockShikake2 = Director(floor, "UnlockShikake2");
        controller.m_UnlockShikake2iPhoneX = Director(floor, "UnlockShikake2iPhoneX");
        controller.m_UnlockOkujoTobira = Director(floor, "UnlockOkujoTobira");
        controller.m_OpenOkujoDoor = Director(floor, "OpenOkujoDoor");
        Host.SetDuration(controller.m_UnlockShikake2, 3f);
        Host.SetDuration(controller.m_UnlockShikake2iPhoneX, 3f);
        Host.SetDuration(controller.m_UnlockOkujoTobira, 2f);
        Host.SetDuration(controller.m_OpenOkujoDoor, 2.5f);

    }

    static partial void RegisterRF()
    {
        // Three views around the roof; zooms go back to the view they belong to. The door on 100
        // takes the roof key (103) and, once unlocked, leads down the ladder (105); the barrel
        // lies there and the chest (136) stands there too.
        var door = Screen(100, 110, 120, 0);
        KeyUse(door, Const.Item.KEY_OKUJO, 103);
        Button(door, 105, Const.EventInfo.DOOR_UNLOCK);
        Button(door, 136);
        Pickup(door, Const.Item.TARU);
        Screen(105, 0, 0, 0, typeof(Screen105));
        Screen(110, 120, 100, 0).gameObject.AddComponent<Screen110>();
        // The pedestal (121) holds the wand once the spell lock is open; 127 is where the blue
        // potion shows the last key (128).
        var roofCentre = Screen(120, 100, 110, 0);
        roofCentre.m_IgnoreMoveCameraScreen = new[] { 150 };
        Button(roofCentre, 121, Const.EVENT_INFO.zyumonOpen);
        // The four parts of the spell floor turn there.
        roofCentre.gameObject.AddComponent<Screen120>();
        ShikakeButtons(roofCentre, "ShikakeButton", 4);
        Button(roofCentre, 127);
        // The key seen in either barrel is taken there: event 9.
        Pickup(Screen(111, 0, 0, 110), Const.Item.KEY_OKUJO, Const.EventInfo.TARU_NO_KAGI_GET);
        Pickup(Screen(112, 0, 0, 110), Const.Item.KEY_OKUJO, Const.EventInfo.TARU_NO_KAGI_GET);
        Screen(113, 0, 0, 110);
        // The spell floor's last step moves to 123: its arrival saves the open spell lock.
        var unlock = Screen(123, 0, 0, 0, typeof(Screen123));
        unlock.m_OnSaveEvent = true;
        unlock.m_SaveEventNo = Const.EVENT_INFO.zyumonOpen;
        // Taking the wand makes it usable: event 3.
        Pickup(Screen(121, 0, 0, 120), Const.Item.MAGIC_WAND, Const.EVENT_INFO.wandHikaru);
        ScreenController potion = Screen(127, 0, 0, 120);
        potion.gameObject.AddComponent<Screen127>();
        Button(potion, 128, Const.EventInfo.USED_POTION_BLUE);
        Pickup(Screen(128, 0, 0, 127), Const.Item.LAST_KEY);
        // The roof key used on the door moves to 103: its arrival saves the unlocked door.
        var doorUnlock = Screen(103, 0, 0, 0, typeof(Screen103));
        doorUnlock.m_OnSaveEvent = true;
        doorUnlock.m_SaveEventNo = Const.EventInfo.DOOR_UNLOCK;
        Screen(104, 0, 0, 0, typeof(Screen104));
        Screen(136, 0, 0, 0, typeof(Screen136));
        var chest = Screen(137, 0, 0, 100);
        chest.m_OnSaveEvent = true;
        chest.m_SaveEventNo = Const.EventInfo.OPEN_BOX_BLUE;
    }
}
