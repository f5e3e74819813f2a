// Plain stand-in for the ADG ad SDK's three units (banner, rectangle, interstitial): nothing is shown;
// each call is logged with the location id the current platform would use, and the interstitial's
// load is answered with ADGReceiveAd to the object named MessageObjName, as the SDK does.
using UnityEngine;

static class ADGLog
{
    public static void Log(string unit, string what, string androidId, string iosId)
    {
        Debug.Log("ADG " + unit + " " + what + ": " + (Application.platform == RuntimePlatform.IPhonePlayer ? iosId : androidId));
    }
}

public static class ADGUnitySDK_BN
{
    public static string AndroidLocationID, IOSLocationID, AdType, Horizontal, Vertical;
    public static bool IsIOSEasyPosition;
    public static int Width, Height;

    public static void initADG() { ADGLog.Log("banner", "init " + AdType + " " + Horizontal + " " + Vertical, AndroidLocationID, IOSLocationID); }
    public static void showADG() { ADGLog.Log("banner", "show", AndroidLocationID, IOSLocationID); }
    public static void hideADG() { ADGLog.Log("banner", "hide", AndroidLocationID, IOSLocationID); }
    public static void finishADG() { ADGLog.Log("banner", "finish", AndroidLocationID, IOSLocationID); }
}

public static class ADGUnitySDK_RC
{
    public static string AndroidLocationID, IOSLocationID, AdType, Horizontal, Vertical;
    public static bool IsIOSEasyPosition;
    public static int Width, Height;
    public static float X, Y;
    public static int[] Margin;
    static bool initialised;

    public static void initADG()
    {
        initialised = true;
        ADGLog.Log("rectangle", "init " + AdType + " " + Horizontal + " " + Vertical, AndroidLocationID, IOSLocationID);
    }

    public static bool canCallADG() { return initialised; }
    public static void showADG() { ADGLog.Log("rectangle", "show", AndroidLocationID, IOSLocationID); }
    public static void hideADG() { ADGLog.Log("rectangle", "hide", AndroidLocationID, IOSLocationID); }
    public static void finishADG() { ADGLog.Log("rectangle", "finish", AndroidLocationID, IOSLocationID); }
}

public static class ADGUnitySDK_IS
{
    public static string AndroidInterLocationID, IOSInterLocationID, MessageObjName;
    public static int BackgroundType, CloseButtonType, Span;
    public static bool IsPercentage, IsPreventAccidentClick;

    public static void initInterADG() { ADGLog.Log("interstitial", "init", AndroidInterLocationID, IOSInterLocationID); }

    public static void loadInterADG()
    {
        ADGLog.Log("interstitial", "load", AndroidInterLocationID, IOSInterLocationID);
        Engine.Later(() => GameObject.Find(MessageObjName)?.SendMessage("ADGReceiveAd", "interstitial"));
    }

    public static void finishADG() { ADGLog.Log("interstitial", "finish", AndroidInterLocationID, IOSInterLocationID); }
}
