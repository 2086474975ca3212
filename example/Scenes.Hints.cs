// The host's part: the hint and answer boards, the Hint/HintN and Answer/AnswerN prefabs (the
// class with its pages and buttons), and the room objects those hints and answers stage.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Events the hint search passes over: side flags of the barrel steps that Hint7 and Hint9
    /// explain (the barrels broken, the firewood, the key shown), 6, whose hint is 32, and the
    /// events no step of the game saves (a hint on them would never move on).
    /// </summary>
    public static readonly int[] HintSkipNo = { 1, 4, 5, 6, 8, 19, 25, 27, 39, 46, 49, 57, 60, 79, 98 };

    static partial void BuildHints(UIController ui)
    {
        ui.m_HintBoardPrefab = HintBoardPrefab("HintBoard", typeof(HintBoard));
        ui.m_HintBoardPrefab.GetComponent<HintBoard>().m_SkipNo = HintSkipNo;
        ui.m_AnswerBoardPrefab = HintBoardPrefab("AnswerBoard", typeof(AnswerBoard));
    }

    static GameObject HintBoardPrefab(string name, Type type)
    {
        GameObject prefab = Host.NewPrefab(name);
        prefab.tag = name;
        HintUiPath(prefab, "FloorGuide/Text").AddComponent<Text>();
        prefab.AddComponent(type);
        return prefab;
    }

    /// <summary>
    /// Events whose hint has no class of their own, and 0 after the game is cleared: one page on a
    /// screen of the floor where the event is saved or read (its neighbours' floor when nothing
    /// names it).
    /// </summary>
    static readonly (int no, int screen)[] PlainHints =
    {
        (0, 610), (2, 121), (3, 121), (73, 110), (74, 110), (93, 137),
        (15, 201), (16, 210), (45, 220), (65, 230),
        (17, 301), (18, 349), (20, 340), (22, 320), (23, 321), (24, 322), (32, 316), (37, 344),
        (34, 401), (38, 440), (42, 455), (44, 463), (50, 421), (54, 422),
        (90, 422), (96, 463), (97, 441), (101, 518),
        (62, 501), (63, 541), (66, 540), (69, 546), (70, 546), (71, 563), (72, 561),
        (75, 512), (81, 570), (82, 570), (91, 521),
        (76, 601), (86, 621), (95, 615), (104, 669), (107, 685), (109, 642), (110, 643),
    };

    static partial void RegisterHints()
    {
        // Hint_flyingKey: the key Hint30 shows in place of the flying ones.
        GameObject flyingKey = Host.NewPrefab("Hint_flyingKey");
        flyingKey.tag = "FlyingKey";
        flyingKey.AddComponent<Animator>();
        Host.RegisterAsset("Original/Hint_flyingKey", flyingKey);

        // Answers first: a hint shows its answer button when its answer is registered.
        AnswerPrefab<Answer2>(2, Pages(8, 121));
        AnswerPrefab<AnswerBase>(9, new[] { 111 });
        // Answer10's first page carries a Japanese-only text.
        AnswerBase answer10 = AnswerPrefab<AnswerBase>(10, new[] { 103 }, "Page1/TextJPN");
        answer10.transform.Find("Page1/TextJPN").gameObject.AddComponent<AnswerJPN>();
        AnswerPrefab<Answer22>(22, Pages(7, 320));
        AnswerPrefab<Answer28>(28, new[] { 361, 361, 361, 361, 255, 361 });
        AnswerPrefab<Answer36>(36, new[] { 344 });
        AnswerPrefab<Answer43>(43, Pages(4, 461));
        AnswerPrefab<Answer56>(56, new[] { 420, 422, 420, 422, 420, 422, 420 });
        AnswerPrefab<Answer61>(61, Pages(8, 415));
        AnswerPrefab<Answer64>(64, Pages(10, 541));
        AnswerPrefab<Answer67>(67, new[] { 545, 540 });
        AnswerPrefab<Answer84>(84, new[] { 485, 485 });
        AnswerPrefab<Answer95>(95, Pages(10, 614));
        AnswerPrefab<Answer99>(99, new[] { 440, 440, 441 });

        // The rooftop: the barrel, the barrel key, the door and the blue chest.
        HintPrefab<Hint7>(7, new[] { 110 }, "Page1/TapImage", "Page1/ArrowImage");
        Hint9 hint9 = HintPrefab<Hint9>(9, new[] { 110, 111 }, "Page1/TapImage");
        HintTapIcon(hint9.transform.Find("Page1/TapImage").gameObject);
        HintPrefab<Hint10>(10, new[] { 120, 103 });
        HintPrefab<Hint92>(92, new[] { 120, 127 });
        // 5F: reading the mouse's advice on page 2 counts as having heard it.
        Hint11 hint11 = HintPrefab<Hint11>(11, new[] { 200, 201 });
        hint11.m_UseDarkSpotImage = true;
        hint11.m_OnEvent = true;
        hint11.m_EventNo = 11;
        hint11.m_SaveEventPageNo = 2;
        HintPrefab<Hint12>(12, new[] { 250, 255 });
        HintPrefab<Hint13>(13, new[] { 255, 258 });
        HintPrefab<Hint14>(14, new[] { 255, 260 });
        HintPrefab<Hint26>(26, new[] { 250, 255, 260 });
        HintPrefab<Hint68>(68, new[] { 230, 232 });
        // 4F; Hint28's last page opens the 5F mouse door.
        HintPrefab<Hint21>(21, new[] { 330, 337 });
        HintPrefab<Hint28>(28, new[] { 355, 361, 361, 361, 255 });
        HintPrefab<Hint29>(29, new[] { 355, 361 });
        HintPrefab<Hint30>(30, new[] { 300, 300 });
        HintPrefab<Hint31>(31, new[] { 310, 311 });
        HintPrefab<Hint36>(36, new[] { 300, 342, 344 });
        HintPrefab<Hint47>(47, new[] { 361, 371 });
        // 3F
        HintPrefab<Hint33>(33, new[] { 400, 401 });
        HintPrefab<Hint35>(35, new[] { 460, 455, 455 });
        HintPrefab<Hint40>(40, new[] { 460, 461 });
        HintPrefab<Hint41>(41, new[] { 460, 461 });
        HintPrefab<Hint43>(43, new[] { 460, 461 });
        HintPrefab<Hint48>(48, new[] { 470, 471, 470 });
        HintPrefab<Hint51>(51, new[] { 420, 422 });
        HintPrefab<Hint52>(52, new[] { 420, 422 });
        HintPrefab<Hint53>(53, new[] { 420, 422 });
        HintPrefab<Hint55>(55, new[] { 420, 420 });
        // What the broom sees (page 3) is no step's to save: its page counts as seen.
        Hint56 hint56 = HintPrefab<Hint56>(56, new[] { 420, 422, 420 });
        hint56.m_OnEvent = true;
        hint56.m_EventNo = 56;
        hint56.m_SaveEventPageNo = 3;
        HintPrefab<Hint58>(58, new[] { 410 });
        HintPrefab<Hint59>(59, new[] { 410, 411 });
        HintPrefab<Hint61>(61, new[] { 410, 415 });
        HintPrefab<Hint83>(83, new[] { 460, 480 });
        HintPrefab<Hint84>(84, new[] { 460, 485 });
        HintPrefab<Hint85>(85, new[] { 485, 486 });
        HintPrefab<Hint87>(87, new[] { 420, 422 });
        HintPrefab<Hint88>(88, new[] { 420, 422 });
        HintPrefab<Hint89>(89, new[] { 420, 422 });
        HintPrefab<Hint99>(99, new[] { 440, 440, 441, 442 });
        HintPrefab<Hint100>(100, new[] { 440, 443 });
        // 2F
        HintPrefab<Hint64>(64, new[] { 540, 541, 541 });
        HintPrefab<Hint80>(80, new[] { 560, 570 });
        // 1F
        HintPrefab<Hint77>(77, new[] { 680, 681 });
        HintPrefab<Hint78>(78, new[] { 620, 621 });
        HintPrefab<Hint94>(94, new[] { 610, 611 });
        HintPrefab<Hint102>(102, new[] { 660 });
        HintPrefab<Hint103>(103, new[] { 660, 666, 666 });
        HintPrefab<Hint105>(105, new[] { 620, 625 });
        HintPrefab<Hint106>(106, new[] { 660, 661 });
        HintPrefab<Hint108>(108, new[] { 680, 685 });
        HintPrefab<Hint111>(111, new[] { 643, 610 });
        // On 3F (4xx) the running chest stands still on the page.
        foreach (var (no, screen) in PlainHints)
        {
            if (screen / 100 == 4)
            {
                HintPrefab<HintBaseTansu>(no, new[] { screen });
            }
            else
            {
                HintPrefab<HintBase>(no, new[] { screen });
            }
        }
        // Nor is the paw prints' trail (67), which its answer shows: its page counts as seen.
        HintBase hint67 = HintPrefab<HintBase>(67, new[] { 545 });
        hint67.m_OnEvent = true;
        hint67.m_EventNo = 67;
        hint67.m_SaveEventPageNo = 1;
    }

    static int[] Pages(int count, int screen) => Enumerable.Repeat(screen, count).ToArray();

    /// <summary>
    /// Registers Hint/HintN: the class on a root with one page per screen number, the board's
    /// arrow, answer and close buttons, and any other children named; the answer button is on
    /// when Answer/AnswerN is registered.
    /// </summary>
    static T HintPrefab<T>(int no, int[] screens, params string[] children) where T : MonoBehaviour
    {
        GameObject prefab = HintPages("Hint" + no, screens.Length, children);
        HintUiPath(prefab, "HintAnswerButton/AnswerImageObj");
        T hint = prefab.AddComponent<T>();
        typeof(T).GetField("m_ScreenNo").SetValue(hint, screens);
        typeof(T).GetField("m_OnAnswer").SetValue(hint, Resources.Load("Answer/Answer" + no) != null);
        Host.RegisterAsset("Hint/Hint" + no, prefab);
        return hint;
    }

    static T AnswerPrefab<T>(int no, int[] screens, params string[] children) where T : AnswerBase
    {
        GameObject prefab = HintPages("Answer" + no, screens.Length, children);
        T answer = prefab.AddComponent<T>();
        answer.m_ScreenNo = screens;
        Host.RegisterAsset("Answer/Answer" + no, prefab);
        return answer;
    }

    static GameObject HintPages(string name, int pages, string[] children)
    {
        GameObject prefab = Host.NewPrefab(name);
        for (int i = 1; i <= pages; i++)
        {
            HintUiPath(prefab, "Page" + i);
        }
        HintUiPath(prefab, "HintRightButton/RightImageObj");
        HintUiPath(prefab, "HintLeftButton/LeftImageObj");
        HintUiPath(prefab, "HintCloseButton/CloseImage");
        foreach (string child in children)
        {
            HintUiPath(prefab, child);
        }
        return prefab;
    }

    static void HintTapIcon(GameObject tap)
    {
        Image image = tap.AddComponent<Image>();
        HintTapImage blink = tap.AddComponent<HintTapImage>();
        blink.m_TapImage = image;
        blink.m_TapSprite = new Sprite { name = "tap_on" };
        blink.m_TapOffSprite = new Sprite { name = "tap_off" };
    }

    /// <summary>
    /// Makes each missing UI object along a slash path under root, and returns the last one.
    /// </summary>
    static GameObject HintUiPath(GameObject root, string path)
    {
        GameObject current = root;
        foreach (string part in path.Split('/'))
        {
            Transform child = current.transform.Find(part);
            current = child != null ? child.gameObject : Ui(part, current);
        }
        return current;
    }

    static partial void BuildHintRoom(GameObject room, RoomController roomController)
    {
        // Hint21 poses the bookshelf doors.
        Path(room, "Floor4F/F4_hondana_hirakiL");
        Path(room, "Floor4F/F4_hondana_hirakiR");
        // The broom's hint camera is a main camera too (F3Houki turns it off before it reads
        // Camera.main): while it shows (Hint56, Answer56), the next page places it.
        Path(room, "Floor3F/F3_houki/houkiArmature/houki/HoukiHintCamera").tag = "MainCamera";
    }
}
