// The host's part: the 2F floor (Floor2F), its screen prefabs, and the effect pool of 2F and 1F.
using System;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] Floor2FChildren =
    {
        "F2_poster", "F2_poster_yabureta", "F2_demado_madoL", "F2_demado_madoR", "F2_dragon_uroko", "F2_tobira",
        "set_item_donut", "F2_nezumiDoor", "get_item_medama5", "F2_hanepen", "F2_hanepen_kowareta",
        "get_item_dragonUroko", "F2_nezumi/Armature/Root/Body",
    };

    static partial void BuildFloor2F(GameObject floor, RoomController room)
    {
        foreach (string child in Floor2FChildren)
        {
            Path(floor, child);
        }
        Path(floor, "F2_scroll_hint").AddComponent<MeshRenderer>();
        Path(floor, "F2_nezumi").AddComponent<Animator>();
        room.m_GetItemObj[Const.Item.MEDAMA_PARTS] = floor.transform.Find("get_item_medama5").gameObject;
        room.m_GetItemObj[Const.Item.DRAGON_UROKO] = floor.transform.Find("get_item_dragonUroko").gameObject;

        var controller = floor.AddComponent<FloorF2Controller>();
        controller.m_NezumiDonutAri = Director(floor, "NezumiDonutAri");
        controller.m_NezumiDonutAri.playableAsset = new AnimeNezumiDonutAsset { name = "AnimeNezumiDonut" };
        Host.SetDuration(controller.m_NezumiDonutAri, 3f);
        controller.m_NezumiMedamaDozo = Director(floor, "NezumiMedamaDozo");
        Host.SetDuration(controller.m_NezumiMedamaDozo, 4f);
        controller.m_HanepenAnime = Director(floor, "HanepenAnime");
        Host.SetDuration(controller.m_HanepenAnime, 3f);
    }

    /// <summary>
    /// A 2F screen: dark until the 2F torch is lit (event 62).
    /// </summary>
    static ScreenController F2Screen(int screenNo, int left, int right, int back, Type type = null)
    {
        return Dark(Screen(screenNo, left, right, back, type), 62);
    }

    static partial void Register2F()
    {
        // The hall: 500 → 510 → 520 → 540 → 560 → 500 to the right.
        // The torch (501) and the stairs up (506) are by 500.
        ScreenController entry = F2Screen(500, 560, 510, 0);
        Button(entry, 501);
        Button(entry, 506);
        F2Screen(501, 0, 0, 500).gameObject.AddComponent<Screen501>();
        F2Screen(506, 0, 0, 0, typeof(Screen506));

        // The big door; 511 is its lock, 512 opens it, 517 the stairs down. No item opens it:
        // the lock answers once the barrel hint on the roof has been brought out (event 74).
        // Past the open door, 518 holds a dagger (event 101).
        var door = (Screen510)F2Screen(510, 500, 520, 0, typeof(Screen510));
        door.m_ScreenButton518Obj = Button(door, 518).gameObject;
        Button(F2Screen(511, 0, 0, 510), 512, Const.EventInfo.TARU_HIDARI_SHURI_ON);
        ScreenController open = F2Screen(512, 0, 0, 0, typeof(Screen512));
        open.m_OnSaveEvent = true;
        open.m_SaveEventNo = 75;
        F2Screen(517, 0, 0, 0, typeof(Screen517));
        Pickup(F2Screen(518, 0, 0, 510), Const.Item.TANKEN3, 101);

        // The quill and its scroll.
        Button(F2Screen(520, 510, 540, 0), 521);
        F2Screen(521, 0, 0, 520).gameObject.AddComponent<Screen521>();
        F2Screen(522, 0, 0, 521);

        // The barn: the repair book, the cat's paw prints (their left and right steps are the
        // book's code, event 63), the poster.
        ScreenController barn = F2Screen(540, 520, 560, 0);
        barn.gameObject.AddComponent<Screen540>();
        foreach (int screenNo in new[] { 541, 545, 546 })
        {
            Button(barn, screenNo);
        }
        F2Screen(541, 0, 0, 540).gameObject.AddComponent<Screen541>();
        ScreenController prints = F2Screen(545, 0, 0, 540);
        prints.m_OnSaveEvent = true;
        prints.m_SaveEventNo = Const.EventInfo.CLASSIC_HARI_STATUS;
        F2Screen(546, 0, 0, 540, typeof(Screen546));

        // The window (563 opens it) and the mouse's box.
        ScreenController windowSide = F2Screen(560, 540, 500, 0);
        Button(windowSide, 561);
        Button(windowSide, 570);
        F2Screen(561, 0, 0, 560).gameObject.AddComponent<Screen561>();
        // The window seen up close opens at a tap (563).
        Button(F2Screen(562, 0, 0, 561), 563);
        ScreenController window = F2Screen(563, 0, 0, 0, typeof(Screen563));
        window.m_OnSaveEvent = true;
        window.m_SaveEventNo = 71;
        GameObject box = F2Screen(570, 0, 0, 560).gameObject;
        var knock = box.AddComponent<Screen570>();
        knock.m_KnockImage1Obj = F2Knock(box, 1);
        knock.m_KnockImage2Obj = F2Knock(box, 2);
        knock.m_KnockImage3Obj = F2Knock(box, 3);
        F2Screen(571, 0, 0, 0, typeof(Screen571));
        F2Screen(572, 0, 0, 0, typeof(Screen572));
        F2Screen(573, 0, 0, 0, typeof(Screen573));
    }

    static GameObject F2Knock(GameObject screen, int no)
    {
        var image = new GameObject("KnockImage" + no, typeof(RectTransform));
        image.transform.SetParent(screen.transform, false);
        image.SetActive(false);
        return image;
    }
}
