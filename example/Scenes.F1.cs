// The host's part: the 1F floor (Floor1F) with the dragon and its screen prefabs.
using System;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] Floor1FChildren =
    {
        "F1_mandrake_hana1", "F1_mandrake_hana2", "F1_mandrake_hana3", "F1_mandrake_hana4", "F1_mandrake_hana5",
        "Floor1FBake/F1_mandrake_glass_water1", "Floor1FBake/F1_mandrake_glass_water2",
        "Floor1FBake/F1_mandrake_glass_water3", "Floor1FBake/F1_mandrake_glass_water4",
        "Floor1FBake/F1_mandrake_glass_water5", "F1_mandrake3", "get_item_mandrake", "anime_spoon_key_no_key",
        "F1_takarabako_futa", "anime_item_lastkey", "F1_tobira/F1_tobira_hirakiL", "F1_tobira/F1_tobira_hirakiR",
        "F1_tobira/F1_tobira_shikake_me1", "F1_tobira/F1_tobira_shikake_me2", "F1_tobira/F1_tobira_shikake_me3",
        "F1_tobira/F1_tobira_shikake_me4", "F1_tobira/F1_tobira_shikake_me5", "set_item_tanken1",
        "set_item_tanken2", "set_item_tanken3", "F1_gaikotsu_okimono_kowareta", "F1_gaikotsu_okimono3", "F1_crystal",
    };

    static partial void BuildFloor1F(GameObject floor, RoomController room)
    {
        foreach (string child in Floor1FChildren)
        {
            Path(floor, child);
        }
        // The saddle rests where its bob starts, under the crystal.
        GameObject saddle = Path(floor, "get_item_dragonSaddle");
        saddle.transform.localPosition = new Vector3(-0.0175f, 1.5162f, -3.9042f);
        saddle.AddComponent<F1DragonSaddle>();
        GameObject dragon = Path(floor, "F1_dragon");
        dragon.AddComponent<Animator>();
        dragon.AddComponent<F1Dragon>();
        room.m_GetItemObj[Const.Item.MANDRAKE] = floor.transform.Find("get_item_mandrake").gameObject;
        room.m_GetItemObj[Const.Item.DRAGON_KURA] = saddle;

        var controller = floor.AddComponent<FloorF1Controller>();
        controller.m_UnlockTakarabako = Director(floor, "UnlockTakarabako");
        Host.SetDuration(controller.m_UnlockTakarabako, 2f);
        controller.m_UnlockTobira = Director(floor, "UnlockTobira");
        Host.SetDuration(controller.m_UnlockTobira, 2f);
    }

    /// <summary>
    /// A 1F screen: dark until the 1F torch is lit (event 76).
    /// </summary>
    static ScreenController F1Screen(int screenNo, int left, int right, int back, Type type = null)
    {
        return Dark(Screen(screenNo, left, right, back, type), 76);
    }

    static partial void Register1F()
    {
        // The hall: 600 → 610 → 620 → 640 → 660 → 680 → 600 to the right; 606 the stairs up.
        ScreenController entry = F1Screen(600, 680, 610, 0);
        Button(entry, 601);
        Button(entry, 606);
        F1Screen(601, 0, 0, 600).gameObject.AddComponent<Screen601>();
        F1Screen(606, 0, 0, 0, typeof(Screen606));

        // The dragon-room door: 611 its last-key lock, 612/613 unlock it, 614 the sliders, 615 opens it.
        F1Screen(610, 600, 620, 0, typeof(Screen610));
        KeyUse(F1Screen(611, 0, 0, 610), Const.Item.LAST_KEY, 612);
        F1Screen(612, 0, 0, 0, typeof(Screen612));
        ScreenController leaves = F1Screen(613, 0, 0, 0, typeof(Screen613));
        leaves.m_OnSaveEvent = true;
        leaves.m_SaveEventNo = 94;
        ScreenController sliders = F1Screen(614, 0, 0, 610);
        ShikakeButtons(sliders, "UpButton", 5);
        ShikakeButtons(sliders, "DownButton", 5).AddComponent<ShikakeJyogeSwitch>();
        ScreenController door = F1Screen(615, 0, 0, 0, typeof(Screen615));
        door.m_OnSaveEvent = true;
        door.m_SaveEventNo = 95;

        // The mandrake and the first skeleton.
        ScreenController mandrakeSide = F1Screen(620, 610, 640, 0);
        Button(mandrakeSide, 621);
        Button(mandrakeSide, 625);
        GameObject mandrake = F1Screen(621, 0, 0, 620).gameObject;
        var pot = mandrake.AddComponent<Screen621>();
        pot.m_UseItemButtonObj = F1Button(mandrake, "UseItemButton");
        // Pulling the mandrake out takes it: event 86.
        pot.m_GetItemButtonObj = Pickup(mandrake.GetComponent<ScreenController>(), Const.Item.MANDRAKE, 86, "GetItemButton").gameObject;
        F1Screen(625, 0, 0, 620).gameObject.AddComponent<Screen625>();

        // The crystal: 642 is its cut-scene, 643 the saddle after it.
        // Taking the saddle is event 110; it is seen again at 643 once the crystal is gone (109).
        Button(F1Screen(640, 620, 660, 0), 643, 109);
        F1Screen(642, 0, 0, 0, typeof(Screen642));
        Pickup(F1Screen(643, 0, 0, 640), Const.Item.DRAGON_KURA, 110);

        // The second skeleton and the spoon-key chest (666 its lock, 667/668 open it).
        // The chest takes the spoon key's key part; a dagger lies in it (event 104).
        ScreenController chestSide = F1Screen(660, 640, 680, 0);
        Button(chestSide, 661);
        Button(chestSide, 666);
        Button(chestSide, 669, 103);
        F1Screen(661, 0, 0, 660).gameObject.AddComponent<Screen661>();
        KeyUse(F1Screen(666, 0, 0, 660), Const.Item.KEY_SPOON_KAGIBUBUN, 667);
        F1Screen(667, 0, 0, 0, typeof(Screen667));
        ScreenController chest = F1Screen(668, 0, 0, 0, typeof(Screen668));
        chest.m_OnSaveEvent = true;
        chest.m_SaveEventNo = 103;
        Pickup(F1Screen(669, 0, 0, 660), Const.Item.TANKEN2, 104);

        // The well and the skeleton ornament.
        ScreenController wellSide = F1Screen(680, 660, 600, 0);
        Button(wellSide, 681);
        Button(wellSide, 685);
        F1Screen(681, 0, 0, 680).gameObject.AddComponent<Screen681>();
        F1Screen(685, 0, 0, 680).gameObject.AddComponent<Screen685>();
    }

    static GameObject F1Button(GameObject screen, string name)
    {
        var button = new GameObject(name, typeof(RectTransform));
        button.transform.SetParent(screen.transform, false);
        return button;
    }
}
