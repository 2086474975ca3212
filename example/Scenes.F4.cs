// The host's part: the 4F floor (Floor4F), its screen prefabs and the flying key and paw print
// prefabs, and the effect pool of the 4F and 3F effects.
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] Floor4FChildren =
    {
        "F4_hondana_hirakiL", "F4_hondana_hirakiR", "F4_eraso_tansu_hirakiL",
        "F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial1", "F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial2",
        "F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3", "anime_key4f", "F4_tobira", "F4_kumonosu_zangai",
    };

    static partial void BuildFloor4F(GameObject floor, RoomController room)
    {
        foreach (string child in Floor4FChildren)
        {
            Path(floor, child);
        }
        // The drawer rests short of its open x (-3.485); the lid rests below its open place.
        Path(floor, "F4_eraso_tansu_hikidashi").transform.localPosition = new Vector3(-3.2f, 0.6f, 2.4f);
        Path(floor, "F4_neko_shikake_futa").transform.localPosition = new Vector3(-3.398f, 1.1f, -3.396f);
        Path(floor, "F4_neko_okimono").AddComponent<MeshRenderer>().material = new Material { name = "neko_okimono" };

        GameObject kumo = Path(floor, "F4_kumo");
        kumo.transform.localPosition = new Vector3(3.982f, 1.869f, 2.145f);
        kumo.AddComponent<Animator>();
        kumo.AddComponent<F4Kumo>();

        // The cobweb is taken on screen 322.
        room.m_GetItemObj[Const.Item.KUMONOSU] = Path(floor, "get_item_kumonosu");

        var controller = floor.AddComponent<FloorF4Controller>();
        controller.m_UnlockTobira = Director(floor, "UnlockTobira");
        Host.SetDuration(controller.m_UnlockTobira, 2f);

    }

    static partial void Register4F()
    {
        // The flying key: the real one gets the gold material on its model.
        GameObject key = Host.NewPrefab("F4_flyingKey");
        key.tag = "FlyingKey";
        GameObject keyModel = new GameObject("F4_flyingKey");
        keyModel.transform.SetParent(key.transform, false);
        keyModel.AddComponent<SkinnedMeshRenderer>().material = new Material { name = "key" };
        key.AddComponent<F4FlyingKey>().m_GoldMaterial = new Material { name = "gold" };
        Host.RegisterAsset("Original/F4_flyingKey", key);
        GameObject ashiato = Host.NewPrefab("F4_neko_ashiato");
        ashiato.tag = "Ashiato";
        Host.RegisterAsset("Original/F4_neko_ashiato", ashiato);

        // The hall and its torch stay dark until the torch is lit (event 17).
        // From the hall: the torch (301), the stairs up (306), the time book (320) and the cat's
        // corner (340).
        ScreenController hall = Screen(300, 355, 330, 0);
        ScreenController torch = Screen(301, 0, 0, 300);
        torch.gameObject.AddComponent<Screen301>();
        Dark(hall, 17);
        Dark(torch, 17);
        foreach (int screenNo in new[] { 301, 306, 320, 340 })
        {
            Button(hall, screenNo);
        }
        // The bookshelf opens (337) once the key stone has unlocked it (event 21); the gear part
        // is inside.
        Button(Screen(330, 300, 310, 0, typeof(Screen330)), 337, Const.EventInfo.SAVE_HONDANA_KAGISEKI_UNLOCK);
        Pickup(Screen(337, 0, 0, 330, typeof(Screen337)), Const.Item.HAGURUMA_PARTS);
        // The cat's corner, where the key stone is found (event 20: no item holds it, 330 reads
        // the event), the teleport book (349), and the lid the paw prints lead to (344, after
        // event 36) with a moon part in it.
        ScreenController corner = Screen(340, 0, 0, 300);
        corner.m_OnSaveEvent = true;
        corner.m_SaveEventNo = Const.EventInfo.SAVE_HONDANA_KAGISEKI_GET;
        Button(corner, 349);
        Button(corner, 344, 36);
        // The cat ornament stands there; once the memo is read (event 35) a tap makes it vanish.
        corner.gameObject.AddComponent<Screen340>();
        Path(corner.gameObject, "NekoOkimonoButton");
        ScreenController door = Screen(310, 330, 321, 0, typeof(Screen310));
        ((Screen310)door).m_ScreenButton316Obj = Button(door, 316, Const.EventInfo.TOBIRA_UNLOCK).gameObject;
        // Past the unlocked door, a moon part (event 32).
        Pickup(Screen(316, 0, 0, 310), Const.Item.TSUKI_PARTS1, 32);
        KeyUse(Screen(311, 0, 0, 310), Const.Item.KEY_4F, 312);
        // Using the 4F key on the lock (311 → 312) unlocks the door: event 31.
        ScreenController unlock = Screen(312, 0, 0, 0, typeof(Screen312));
        unlock.m_OnSaveEvent = true;
        unlock.m_SaveEventNo = Const.EventInfo.TOBIRA_UNLOCK;
        Screen(313, 0, 0, 0, typeof(Screen313));
        Screen(306, 0, 0, 0, typeof(Screen306));
        Screen(315, 0, 0, 0, typeof(Screen315));
        // The cobweb is left at 322 once the spider has fled (event 23).
        Button(Screen(321, 310, 355, 0), 322, 23);
        Screen(322, 0, 0, 321).gameObject.AddComponent<Screen322>();
        // The cat ornament vanishes once: event 36.
        ScreenController neko = Screen(342, 0, 0, 0, typeof(Screen342));
        neko.m_OnSaveEvent = true;
        neko.m_SaveEventNo = 36;
        Screen(343, 0, 0, 0, typeof(Screen343));
        Pickup(Screen(344, 0, 0, 300), Const.Item.TSUKI_PARTS2, 37);
        // The dresser: its doors open at 361 (event 29), where its three dials are set; its drawer
        // at 371 once they are (event 28); the pixie key is in the drawer (event 47).
        Button(Screen(355, 321, 300, 0, typeof(Screen355)), 361);
        ScreenController dresser = Screen(361, 0, 0, 355, typeof(Screen361));
        dresser.m_OnSaveEvent = true;
        dresser.m_SaveEventNo = 29;
        Button(dresser, 371, 28);
        ShikakeButtons(dresser, "DialButton", 3);
        Pickup(Screen(371, 0, 0, 361, typeof(Screen371)), Const.Item.KEY_PIXIE, 47);
    }
}
