// Stand-in for the Ad Generation (ADG) Unity SDK's static facade: a plain stand-in with no network
// and no banner. It keeps the settings written to it and whether the banner would be shown.
public static class ADGUnitySDK
{
    public static string AndroidLocationID;
    public static string IOSLocationID;
    public static string AdType;
    public static string Horizontal;
    public static string Vertical;
    public static string MessageObjName;
    public static float X;
    public static float Y;
    public static bool IsIOSEasyPosition;
    public static bool IsEnableTest;

    private static bool s_Initialized;

    /// <summary>Stand-in only (not in the SDK): true from initADG or showADG until hideADG.</summary>
    public static bool IsShown { get; private set; }

    /// <summary>Takes the settings written above and shows the banner.</summary>
    public static void initADG()
    {
        s_Initialized = true;
        IsShown = true;
    }

    public static void hideADG()
    {
        IsShown = false;
    }

    /// <summary>Shows the banner again; nothing before initADG.</summary>
    public static void showADG()
    {
        IsShown = s_Initialized;
    }
}
