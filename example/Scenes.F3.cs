// The host's part: the 3F floor (Floor3F), its screen prefabs, the ingredient prefabs of the
// cauldron, and the rune lock of the running chest that the time stop board shows.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly string[] Floor3FChildren =
    {
        "set_item_maki", "F3_tansu_hint_hikidashi", "F3_kabe_shikake_dialL/set_item_tsuki_partsL",
        "F3_kabe_shikake_dialR/set_item_tsuki_partsR", "anime_item_key_pixie", "F3_pixie_kago_jyomae",
        "F3_pixie_kago_tobira", "F3_tobira/set_item_tobira_medama", "F3_tobira/F3_tobira_shikake_hiraki",
        "F3_tobira/F3_tobira_shikake_dial", "F3_table_hikidashi", "F3_neko_stamp_kumonosu",
        "F3_neko_stamp_hone", "F3_neko_stamp_pixiehane", "F3_neko_stamp_uroko", "F3_neko_stamp_mandrake",
        "F3_neko_stamp_jewel",
    };

    static partial void BuildFloor3F(GameObject floor, RoomController room)
    {
        foreach (string child in Floor3FChildren)
        {
            Path(floor, child);
        }
        for (int i = 1; i <= 7; i++)
        {
            Path(floor, "F3_wallBlock" + i).transform.localPosition = new Vector3(-4f, 0.3f * i, 2f);
        }
        for (int i = 1; i <= 5; i++)
        {
            Path(floor, "F3_medama" + i);
        }

        // The running chest: its model holds the sound, its drawer rests at z 0.4679.
        GameObject tansu = Path(floor, "F3_hashiru_tansu");
        tansu.tag = Const.Tag.HASHIRU_TANSU;
        tansu.transform.localPosition = new Vector3(0f, 0f, -4.18f);
        tansu.AddComponent<Animator>();
        tansu.AddComponent<F3HashiruTansu>();
        GameObject tansuModel = Path(tansu, "F3_hashiru_tansu");
        tansuModel.AddComponent<AudioSource>();
        tansuModel.AddComponent<F3HashiruTansuCheckCamera>();
        Path(tansu, "F3_hashiru_tansu_hikidashi").transform.localPosition = new Vector3(0f, 0.5f, 0.4679f);

        GameObject houki = Path(floor, "F3_houki");
        Path(houki, "houkiArmature/houki/HoukiHintCamera").AddComponent<Camera>();
        houki.AddComponent<Animator>();
        houki.AddComponent<F3Houki>();

        GameObject pixie = Path(floor, "pixie");
        pixie.AddComponent<AudioSource>();
        pixie.AddComponent<Pixie>();

        // The bone and the dagger behind the wall; the fifth eye, set on the table mechanism (83).
        room.m_GetItemObj[Const.Item.HONE] = Path(floor, "get_item_hone");
        room.m_GetItemObj[Const.Item.TANKEN1] = Path(floor, "get_item_tanken1");
        SetItem(room, 83, Path(floor, "F3_medama5"));

        var controller = floor.AddComponent<FloorF3Controller>();
        controller.m_OpenWall = Director(floor, "OpenWall");
        controller.m_UnlockPixieKago = Director(floor, "UnlockPixieKago");
        controller.m_PixieEscape = Director(floor, "PixieEscape");
        Host.SetDuration(controller.m_OpenWall, 2f);
        Host.SetDuration(controller.m_UnlockPixieKago, 1.5f);
        Host.SetDuration(controller.m_PixieEscape, 2f);
    }

    static partial void Register3F()
    {
        foreach (string ingredient in new[] { "kumonosu", "hone", "pixie_hane", "dragon_uroko", "jewel", "mandrake" })
        {
            Host.RegisterAsset("Original/anime_" + ingredient, Host.NewPrefab("anime_" + ingredient));
        }

        // The hall and its torch stay dark until the torch is lit (event 34).
        // From the hall: the torch (401), the corner with the eye stone (405), the stairs up (406).
        ScreenController hall = Screen(400, 410, 440, 0);
        ScreenController torch = Screen(401, 0, 0, 400);
        torch.gameObject.AddComponent<Screen401>();
        Dark(hall, 34);
        Dark(torch, 34);
        foreach (int screenNo in new[] { 401, 405, 406 })
        {
            Button(hall, screenNo);
        }
        Pickup(Screen(405, 0, 0, 400, typeof(Screen405)), Const.Item.TOBIRA_MEDAMA_ISHI);
        // Past the opened door, the donut (418).
        ScreenController door = Screen(410, 460, 400, 0, typeof(Screen410));
        ((Screen410)door).m_ScreenButton418Obj = Button(door, 418).gameObject;
        Pickup(Screen(418, 0, 0, 410), Const.Item.DONUTS);
        Screen(411, 0, 0, 410).gameObject.AddComponent<Screen411>();
        Screen(412, 0, 0, 0, typeof(Screen412));
        // The door's dial turns to one of its four stops at a tap.
        ShikakeButtons(Screen(415, 0, 0, 410, typeof(Screen415)), "DialButton", 4);
        // The door opens once its dial is solved (415 → 416): event 61.
        ScreenController open = Screen(416, 0, 0, 0, typeof(Screen416));
        open.m_OnSaveEvent = true;
        open.m_SaveEventNo = Const.EventInfo.SAVE_KOUSHI_KURUMI;
        Screen(406, 0, 0, 0, typeof(Screen406));
        Screen(417, 0, 0, 0, typeof(Screen417));
        ScreenController cauldronSide = Screen(420, 440, 460, 0);
        Button(cauldronSide, 421);
        Button(cauldronSide, 422);
        Screen(421, 0, 0, 420, typeof(Screen421));
        Screen(422, 0, 0, 420).gameObject.AddComponent<Screen422>();
        Button(Screen(440, 400, 420, 0, typeof(Screen440)), 441);
        // The chest's runes seen up close give the code's order: event 97.
        ScreenController runes = Screen(441, 0, 0, 440, typeof(Screen441));
        runes.m_OnSaveEvent = true;
        runes.m_SaveEventNo = 97;
        Screen(442, 0, 0, 0, typeof(Screen442));
        // The chest's drawer holds the spoon key (event 100).
        Pickup(Screen(443, 0, 0, 440, typeof(Screen443)), Const.Item.KEY_SPOON, 100);
        // The hint chest's face shows the moon dial's setting: event 42.
        ScreenController hintChest = Screen(455, 0, 0, 460, typeof(Screen455));
        hintChest.m_OnSaveEvent = true;
        hintChest.m_SaveEventNo = 42;
        Button(hintChest, 457);
        // From 460: the hint chest (455), the wall dial (461), the wall it opens (463, after
        // event 43) and the pixie's cage (470).
        ScreenController tableSide = Screen(460, 420, 410, 0, typeof(Screen460));
        Button(tableSide, 455);
        Button(tableSide, 461);
        Button(tableSide, 463, 43);
        Button(tableSide, 470);
        ScreenController dial = Screen(461, 0, 0, 460, typeof(Screen461));
        Ui("GrpButtonObj", Ui("ShikakeObj", dial.gameObject));
        Ui("OKButton", dial.transform.Find("ShikakeObj").gameObject);
        Screen(462, 0, 0, 0, typeof(Screen462));
        Screen(463, 0, 0, 460).gameObject.AddComponent<Screen463>();
        // The cage: its lock (471) takes the pixie key; the feather is left in it once the pixie
        // has flown (474, after event 48).
        ScreenController cageSide = Screen(470, 0, 0, 460, typeof(Screen470));
        Button(cageSide, 471);
        Button(cageSide, 474, 48);
        KeyUse(Screen(471, 0, 0, 470, typeof(Screen471)), Const.Item.KEY_PIXIE, 472);
        // The pixie key used on the cage (470 → 472) opens it: event 48.
        ScreenController cage = Screen(472, 0, 0, 0, typeof(Screen472));
        cage.m_OnSaveEvent = true;
        cage.m_SaveEventNo = 48;
        Screen(473, 0, 0, 0, typeof(Screen473));
        Pickup(Screen(474, 0, 0, 470, typeof(Screen474)), Const.Item.PIXIE_HANE);
        Screen(480, 0, 0, 460, typeof(Screen480));
        // The eyes are put in order (event 84), then the table drawer opens; the jewel is in it (85).
        ScreenController eyes = Screen(485, 0, 0, 460, typeof(Screen485));
        Button(eyes, 486, 84);
        ShikakeButtons(eyes, "MedamaButton", 5).AddComponent<ShikakeNarabekae>();
        Pickup(Screen(486, 0, 0, 485, typeof(Screen486)), Const.Item.JEWEL, 85);
    }
}
