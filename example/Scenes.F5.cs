// The host's part: the fifth floor (Floor5F) and its screen prefabs.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] Floor5FChildren =
    {
        "F5_kowareta_tansu", "F5_kowareta_tansu_naotta", "F5_kowareta_tansu_hikidashi",
        "Floor5FBake/F5_kowareta_tansu_BAKE", "set_item_cheese", "F5_nezumiDoor", "get_item_bookOfFire",
        "F5_cheese_kakera", "nezumi_hanaChotin", "F5_tobira",
    };

    static partial void BuildFloor5F(GameObject floor, RoomController room)
    {
        foreach (string child in Floor5FChildren)
        {
            Path(floor, child);
        }
        Path(floor, "F5_kowareta_tansu_hikidashi").transform.localPosition = new Vector3(0f, 0.3f, -2.8f);
        Path(floor, "set_item_cheese").transform.localPosition = new Vector3(-3.6f, 0.05f, -3.1f);
        GameObject mouse = Path(floor, "F5_nezumi");
        mouse.AddComponent<Animator>();
        Path(mouse, "Nezumi").AddComponent<SkinnedMeshRenderer>();
        Path(mouse, "Armature/Root/Body");
        Path(floor, "F5_ibara").AddComponent<MeshRenderer>();

        var controller = floor.AddComponent<FloorF5Controller>();
        controller.m_NezumiCheeseAri = Director(floor, "NezumiCheeseAri");
        controller.m_NezumiCheeseAri.playableAsset = new AnimeNezumiCheeseAsset { name = "AnimeNezumiCheese" };
        controller.m_NezumiHonDozo = Director(floor, "NezumiHonDozo");
        controller.m_NezumiNeru = Director(floor, "NezumiNeru");
        Host.SetDuration(controller.m_NezumiCheeseAri, 3f);
        Host.SetDuration(controller.m_NezumiHonDozo, 4f);
        Host.SetDuration(controller.m_NezumiNeru, 2f);
    }

    static partial void Register5F()
    {
        Host.RegisterAsset("Original/Nezumi", new Texture { name = "Nezumi" });
        Host.RegisterAsset("Original/Nezumi_sleep", new Texture { name = "Nezumi_sleep" });

        // Four views around the dark room; the darkness lifts once the torch burns. Zooms go back
        // to the view they belong to.
        // The torch (201) and the ladder up (206) are by 200; the chest (230) by 220; the mouse
        // door (255) by 250, where the cheese lies. Past the burnt thorns, 216 holds the net.
        ScreenController entry = Dark(Screen(200, 250, 210, 0));
        Button(entry, 201);
        Button(entry, 206);
        var thorns = (Screen210)Dark(Screen(210, 200, 220, 0, typeof(Screen210)));
        thorns.m_ScreenButton216Obj = Button(thorns, 216).gameObject;
        Pickup(Dark(Screen(216, 0, 0, 210)), Const.Item.MUSHI_AMI);
        Button(Dark(Screen(220, 210, 250, 0, typeof(Screen220))), 230);
        ScreenController mouseSide = Dark(Screen(250, 220, 200, 0, typeof(Screen250)));
        Button(mouseSide, 255);
        Pickup(mouseSide, Const.Item.CHEESE);
        Dark(Screen(201, 0, 0, 200, typeof(Screen201)));
        Screen(211, 0, 0, 0, typeof(Screen211));
        Screen(206, 0, 0, 0, typeof(Screen206));
        Screen(215, 0, 0, 0, typeof(Screen215));
        Dark(Screen(230, 0, 0, 220, typeof(Screen230)));

        // The chest: repaired at 230, looked into at 231, its drawer pulled at 232 (saving the end
        // of the repair), open at 233.
        Button(Screen(231, 0, 0, 230), 232);
        var pull = Screen(232, 0, 0, 0, typeof(Screen232));
        pull.m_OnSaveEvent = true;
        pull.m_SaveEventNo = Const.EventInfo.KOWARETA_TANSU_SHURI_END;
        // The drawer holds the watering can.
        Pickup(Screen(233, 0, 0, 230, typeof(Screen233)), Const.Item.MIZUSASHI);

        // The mouse door: 255 is the close-up with the plate; 256-258 are its cut-scenes; the
        // mouse's advice is heard on 258.
        var door = Dark(Screen(255, 0, 0, 250));
        GameObject prefab = door.gameObject;
        var knock = prefab.AddComponent<Screen255>();
        knock.m_ScreenButton259Obj = Button(door, 259).gameObject;
        knock.m_KnockImage1Obj = Ui("KnockImage1", prefab, false);
        knock.m_KnockImage2Obj = Ui("KnockImage2", prefab, false);
        knock.m_KnockImage3Obj = Ui("KnockImage3", prefab, false);
        Screen(256, 0, 0, 0, typeof(Screen256));
        Screen(257, 0, 0, 0, typeof(Screen257));
        var offer = Screen(258, 0, 0, 0, typeof(Screen258));
        offer.m_OnSaveEvent = true;
        offer.m_SaveEventNo = Const.EventInfo.NEZUMI_ADVICE;
        // The book the mouse offers, seen through its open door, and what the door shows (event
        // 26, Hint26); 259 is the mouse's nook, seen between its advice and the torch.
        ScreenController open = Screen(260, 0, 0, 255, typeof(Screen260));
        open.m_OnSaveEvent = true;
        open.m_SaveEventNo = 26;
        Dark(Screen(259, 0, 0, 255));
    }

    static ScreenController Dark(ScreenController screen)
    {
        return Dark(screen, Const.EventInfo.TAIMATSU_FIRE_ON);
    }
}
