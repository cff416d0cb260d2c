// Stand-in for the NorvaRix house-ads plug-in: no network; a loaded ad shows once, and each call
// is printed.
using UnityEngine;

public static class NorvaRixAds
{
    public static bool IsLoaded;

    public static void LoadAd(string unitId, MonoBehaviour owner)
    {
        IsLoaded = true;
        Engine.Print("NorvaRix: " + unitId + " loaded");
    }

    public static void Show()
    {
        IsLoaded = false;
        Engine.Print("NorvaRix: shown");
    }
}
