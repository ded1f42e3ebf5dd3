// Stand-in for the ADG (Ad Generation) SDK: there is no ad network here; it prints what it would show.
using System;

public static class ADGUnitySDK
{
    public static string IOSLocationID;
    public static string AndroidLocationID;
    public static string AdType;
    public static float X;
    public static float Y;
    public static bool IsIOSEasyPosition;
    public static string Horizontal;
    public static string Vertical;
    public static string MessageObjName;
    public static string IOSInterLocationID;
    public static string AndroidInterLocationID;
    public static int BackgroundType;
    public static int CloseButtonType;
    public static int Span;
    public static bool IsPercentage;
    public static bool IsPreventAccidentClick;

    public static void initADG()
    {
        Console.WriteLine("[ADG] show a " + AdType + " banner at " + Vertical + " " + Horizontal + " (location " + AndroidLocationID + ")");
    }

    public static void initInterADG()
    {
        Console.WriteLine("[ADG] set up an interstitial (location " + AndroidInterLocationID + ")");
    }

    public static void loadInterADG()
    {
        Console.WriteLine("[ADG] load the interstitial");
    }

    public static void showInterADG()
    {
        Console.WriteLine("[ADG] show the interstitial");
    }
}
