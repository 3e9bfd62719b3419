// Stand-in for the AdMob plug-in's GoogleMobileAd (the ad service is not here). An interstitial
// loads and answers on the next frame (OnInterstitialLoaded, or OnInterstitialFailedLoading while
// the network has no fill); a shown one is closed by the player on the next frame
// (OnInterstitialClosed). The banner shows, hides and is removed.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    static bool _ready;

    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialFailedLoading;
    public static event Action OnInterstitialClosed;

    // The network has no ad to give: loads fail.
    public static bool noFill;
    public static bool IsInterstitialReady { get { return _ready; } }
    public static bool IsBannerVisible { get; private set; }
    public static bool HasBanner { get; private set; }

    internal static void Reset()
    {
        _ready = noFill = IsBannerVisible = HasBanner = false;
        OnInterstitialLoaded = OnInterstitialFailedLoading = OnInterstitialClosed = null;
    }

    public static void Init() { Debug.Log("GoogleMobileAd: Init"); }

    public static void LoadInterstitialAd()
    {
        EngineHost.NextFrame(() =>
        {
            _ready = !noFill;
            Action answer = _ready ? OnInterstitialLoaded : OnInterstitialFailedLoading;
            if (answer != null) answer();
        });
    }

    public static void ShowInterstitialAd()
    {
        if (!_ready) return;
        _ready = false;
        Debug.Log("GoogleMobileAd: interstitial shown");
        EngineHost.NextFrame(() =>
        {
            if (OnInterstitialClosed != null) OnInterstitialClosed();
        });
    }

    public static void ShowBanner()
    {
        HasBanner = IsBannerVisible = true;
        Debug.Log("GoogleMobileAd: banner shown");
    }

    public static void HideBanner()
    {
        IsBannerVisible = false;
        Debug.Log("GoogleMobileAd: banner hidden");
    }

    public static void DestroyBanner()
    {
        HasBanner = IsBannerVisible = false;
        Debug.Log("GoogleMobileAd: banner removed");
    }
}
