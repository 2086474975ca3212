// The host's part: the hint and answer boards, the Hint/HintN and Answer/AnswerN prefabs (the
// class with its pages and buttons), and the room objects those hints and answers stage.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Events the hint search passes over: side flags of the barrel steps that Hint7 and Hint9
    /// explain (the barrels broken, the firewood, the key shown), and 6, whose hint is 32.
    /// </summary>
    public static readonly int[] HintSkipNo = { 1, 4, 5, 6, 8 };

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

    static partial void RegisterHints()
    {
        // The rooftop: the barrel, the barrel key and the door.
        HintPrefab<Hint7>(7, new[] { 110 }, "Page1/TapImage", "Page1/ArrowImage");
        Hint9 hint9 = HintPrefab<Hint9>(9, new[] { 110, 111 }, "Page1/TapImage");
        hint9.m_OnAnswer = true;
        HintTapIcon(hint9.transform.Find("Page1/TapImage").gameObject);
        HintPrefab<Hint10>(10, new[] { 120, 103 }).m_OnAnswer = true;
        // 5F: reading the mouse's advice on page 2 counts as having heard it.
        Hint11 hint11 = HintPrefab<Hint11>(11, new[] { 200, 201 });
        hint11.m_UseDarkSpotImage = true;
        hint11.m_OnEvent = true;
        hint11.m_EventNo = 11;
        hint11.m_SaveEventPageNo = 2;
        // 4F: the bookshelf doors.
        HintPrefab<Hint21>(21, new[] { 310, 311 });
        // Hints without a class of their own, and the one after the game is cleared.
        foreach (int no in new[] { 0, 2, 32, 97 })
        {
            HintPrefab<HintBase>(no, new[] { 120 });
        }

        // Answer10's first page carries a Japanese-only text.
        AnswerBase answer10 = AnswerPrefab<AnswerBase>(10, new[] { 103 }, "Page1/TextJPN");
        answer10.transform.Find("Page1/TextJPN").gameObject.AddComponent<AnswerJPN>();
        AnswerPrefab<Answer67>(67, new[] { 545, 540 });
    }

    /// <summary>
    /// Registers Hint/HintN: the class on a root with one page per screen number, the board's
    /// arrow, answer and close buttons, and any other children named.
    /// </summary>
    static T HintPrefab<T>(int no, int[] screens, params string[] children) where T : MonoBehaviour
    {
        GameObject prefab = HintPages("Hint" + no, screens.Length, children);
        HintUiPath(prefab, "HintAnswerButton/AnswerImageObj");
        T hint = prefab.AddComponent<T>();
        typeof(T).GetField("m_ScreenNo").SetValue(hint, screens);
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
    }
}
