// Stand-in for the ads and consent plug-in (WebMediator): no ad network and no consent form, it
// prints what it would do. Whether the phone is in the EEA is the host's setting.
using UnityEngine;

public static class WebMediator
{
    public static bool inEEA;
    static bool noAds;

    public static void Install(bool no_ads)
    {
        noAds = no_ads;
        Debug.Log("ads: installed" + (no_ads ? " without ads" : ""));
    }

    public static bool IsEEA() { return inEEA; }

    public static void LoadInterstitial() { Debug.Log(noAds ? "ads: none to load" : "ads: interstitial loaded"); }

    public static void ShowInterstitial() { Debug.Log(noAds ? "ads: none to show" : "ads: interstitial shown"); }

    public static void ShowBanner() { Debug.Log(noAds ? "ads: no banner" : "ads: banner shown"); }

    /// <summary>Shows the consent form; once answered, the plug-in tells the object "Manager".</summary>
    public static void SetConsentForm()
    {
        Debug.Log("ads: consent form shown and answered");
        GameObject manager = GameObject.Find("Manager");
        if (manager != null) manager.SendMessage("changedConsentState");
    }
}
