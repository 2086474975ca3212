// The host's part: the ad controller, the ad-error, how-to-play and other board prefabs that
// UIController opens, and the canvas scalers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The ad object is built inactive and only activated after all its components are added, so
    /// each one wakes with its siblings already present. It is then handed to
    /// ApplicationController, which is found by tag. The scene must therefore already hold that
    /// object, or this throws.
    /// </summary>
    static partial void BuildAds(UIController ui)
    {
        GameObject ads = Obj("AdController", null, "AdController");
        ads.SetActive(false);
        ads.AddComponent<AdController>();
        ads.AddComponent<AdmobBanner>();
        ads.AddComponent<AdmobInterstitial>();
        ads.AddComponent<AdmobRewardedVideo>();
        ads.AddComponent<AdgeneBanner>().m_OnTest = true;
        Obj("ReviewManager", ads).AddComponent<ReviewManager>();
        ads.SetActive(true);
        GameObject.FindWithTag("ApplicationController").GetComponent<ApplicationController>().m_AdControllerObj = ads;

        foreach (string canvas in new[] { "Canvas", "BoardCanvas" })
        {
            // Both canvases must be direct children of the UIController object, or Find returns
            // null here. matchWidthOrHeight 1 makes the scaler follow screen height alone.
            ui.transform.Find(canvas).gameObject.AddComponent<CanvasScaler>().matchWidthOrHeight = 1f;
            ui.transform.Find(canvas).gameObject.AddComponent<SetCanvasScale>();
        }

        ui.m_MenuBoardPrefab = SimpleBoardPrefab("MenuBoard", false);
        ui.m_SoundBoardPrefab = SimpleBoardPrefab("SoundBoard", false);
        ui.m_LanguageBoardPrefab = SimpleBoardPrefab("LanguageBoard", false);
        // The bool adds a YesButton only to the new-game confirm. For the watch-ads boards it
        // instead sets m_OnAnswer, which is true only for the answer board.
        ui.m_NewGameKakuninBoardPrefab = SimpleBoardPrefab("NewGameKakuninBoard", true);
        ui.m_WatchAdsBoardPrefab = WatchAdsBoardPrefab("WatchAdsBoard", false);
        ui.m_WatchAdsAnswerBoardPrefab = WatchAdsBoardPrefab("WatchAdsAnswerBoard", true);
        // A zoom board: opening another zoom board replaces it.
        ui.m_ZoomBookBoardPrefab = Host.NewPrefab("ZoomBookBoard");
        ui.m_ZoomBookBoardPrefab.tag = "ZoomItemBoard";
        ui.m_HowToPlayBoardPrefab = HowToPlayBoardPrefab();
        ui.m_ErrorAdsBoardPrefab = ErrorAdsBoardPrefab();
    }

    /// <summary>
    /// A board background in the scene's grey, tinted with the theme colour at start.
    /// </summary>
    static void ThemeBackground(GameObject board)
    {
        GameObject background = Ui("BackgroundImage", board);
        background.AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        background.AddComponent<SetThemeColor>();
    }

    static GameObject ErrorAdsBoardPrefab()
    {
        GameObject board = Host.NewPrefab("ErrorMovieAdBoard");
        ThemeBackground(board);
        GameObject close = Ui("CloseButton", board);
        GameObject text1 = Ui("Text1", board);
        GameObject text2 = Ui("Text2", board);
        // Passing false to Ui leaves the two ARTextImage children inactive at first, while the
        // plain texts are active.
        GameObject arText1 = Ui("ARTextImage1", board, false);
        GameObject arText2 = Ui("ARTextImage2", board, false);
        // Every child is created before With, so the setup lambda only wires up objects that
        // already exist.
        With<ErrorMovieAdBoard>(board, c =>
        {
            c.m_CloseButtonObj = close;
            c.m_Text1Obj = text1;
            c.m_Text2Obj = text2;
            c.m_ARTextImage1Obj = arText1;
            c.m_ARTextImage2Obj = arText2;
        });
        return board;
    }

    /// <summary>
    /// A board with its close button alone, and the new-game confirm's yes button.
    /// </summary>
    static GameObject SimpleBoardPrefab(string name, bool onYes)
    {
        GameObject board = Host.NewPrefab(name);
        GameObject close = Ui("CloseButton", board);
        // Boards without a yes button still have the field assigned, so their SimpleBoard gets a
        // null m_YesButtonObj.
        GameObject yes = onYes ? Ui("YesButton", board) : null;
        With<SimpleBoard>(board, c =>
        {
            c.m_CloseButtonObj = close;
            c.m_YesButtonObj = yes;
        });
        return board;
    }

    /// <summary>
    /// The board before the hint video, or before the answer video.
    /// </summary>
    static GameObject WatchAdsBoardPrefab(string name, bool onAnswer)
    {
        GameObject board = Host.NewPrefab(name);
        ThemeBackground(board);
        GameObject watch = Ui("WatchButton", board);
        GameObject close = Ui("CloseButton", board);
        With<WatchAdsBoard>(board, c =>
        {
            c.m_WatchButtonObj = watch;
            c.m_CloseButtonObj = close;
            c.m_OnAnswer = onAnswer;
        });
        return board;
    }

    static GameObject HowToPlayBoardPrefab()
    {
        GameObject board = Host.NewPrefab("HowToPlayBoard");
        ThemeBackground(board);
        // Index i holds page i + 1, and the m_Page1Obj to m_Page5Obj assignments below depend on
        // that order.
        var pages = new GameObject[5];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = HowToPlayPagePrefab(board, i + 1);
        }
        GameObject left = Ui("LeftButton", board);
        GameObject right = Ui("RightButton", board);
        GameObject close = Ui("CloseButton", board);
        // Each of the three navigation buttons gets an Image and a DebugColorForButton before the
        // board's component is added.
        foreach (GameObject button in new[] { left, right, close })
        {
            button.AddComponent<Image>();
            button.AddComponent<DebugColorForButton>();
        }
        With<HowToPlayBoard>(board, c =>
        {
            c.m_Page1Obj = pages[0];
            c.m_Page2Obj = pages[1];
            c.m_Page3Obj = pages[2];
            c.m_Page4Obj = pages[3];
            c.m_Page5Obj = pages[4];
            c.m_LeftButtonObj = left;
            c.m_RightButtonObj = right;
            c.m_LeftButtonImageObj = Ui("Image", left);
            c.m_RightButtonImageObj = Ui("Image", right);
            c.m_CloseImageObj = Ui("Image", close);
        });
        return board;
    }

    /// <summary>
    /// Page N (only page 1 shown at first): its page mark, its text and Arabic text, and the
    /// demo objects pages 1-3 animate.
    /// </summary>
    static GameObject HowToPlayPagePrefab(GameObject board, int no)
    {
        GameObject page = Ui("Page" + no, board, no == 1);
        GameObject mark = Ui("PageMark", page);
        GameObject localize = Ui("Localize", page);
        GameObject localizeAR = Ui("LocalizeAR", page);
        HowToPlayPage script;
        // Pages 1 to 3 each get their own component type, which is assignable to HowToPlayPage,
        // along with their demo objects. Every other page gets the plain HowToPlayPage. Because
        // script has the base type, the shared page mark and localize fields are set once, after
        // the branch.
        if (no == 1)
        {
            Image tap = Ui("TapImage", page).AddComponent<Image>();
            script = With<HowToPlayPage1>(page, c =>
            {
                c.m_TapImage = tap;
                c.m_TapSprite = new Sprite { name = "tap_on" };
                c.m_TapOffSprite = new Sprite { name = "tap_off" };
            });
        }
        else if (no == 2)
        {
            GameObject tap = Ui("TapImage", page);
            // The select image and the open door start inactive, so the page first shows the tap
            // image and the closed door.
            GameObject select = Ui("SelectImage", page, false);
            GameObject door = Ui("Door", page);
            GameObject openDoor = Ui("OpenDoor", page, false);
            script = With<HowToPlayPage2>(page, c =>
            {
                c.m_TapImageObj = tap;
                c.m_SelectImageObj = select;
                c.m_DoorObj = door;
                c.m_OpenDoorObj = openDoor;
            });
        }
        else if (no == 3)
        {
            GameObject tap = Ui("TapImage", page);
            GameObject select = Ui("SelectImage", page, false);
            GameObject scaleUp = Ui("ScaleUpImage", page, false);
            script = With<HowToPlayPage3>(page, c =>
            {
                c.m_TapImageObj = tap;
                c.m_SelectImageObj = select;
                c.m_ScaleUpObj = scaleUp;
            });
        }
        else
        {
            script = With<HowToPlayPage>(page);
        }
        script.m_PageMarkObj = mark;
        script.m_LocalizeObj = localize;
        script.m_LocalizeARObj = localizeAR;
        return page;
    }
}
