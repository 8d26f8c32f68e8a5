// Stand-in for the mobile-ads plug-in: there is no ad network here. An ad loads on the engine's
// next frame while the device is online, and a viewer closes an interstitial a frame after it opens.
using System;
using UnityEngine;

/// <summary>
/// Ads are simulated through Engine.Later: loading needs Init first and checks only
/// Application.internetReachability, showing an interstitial checks neither Init nor a prior load,
/// and the gender, keyword, birthday and child-directed calls ignore their arguments.
/// </summary>
public static class GoogleMobileAd
{
    public static bool IsInited;

    public static Action OnInterstitialOpened;
    public static Action OnInterstitialClosed;
    public static Action OnInterstitialFailedLoading;
    public static Action OnInterstitialLoaded;

    public static void Init()
    {
        IsInited = true;
    }

    public static void SetGender(GoogleGender gender)
    {
    }

    public static void AddKeyword(string keyword)
    {
    }

    public static void SetBirthday(int year, AndroidMonth month, int day)
    {
    }

    public static void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
    {
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        CheckInited();
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner();
        Engine.Later(0, () =>
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                banner.IsLoaded = true;
                banner.OnLoadedAction?.Invoke(banner);
            }
        });
        return banner;
    }

    public static void LoadInterstitialAd()
    {
        CheckInited();
        Engine.Later(0, () => (Application.internetReachability != NetworkReachability.NotReachable ? OnInterstitialLoaded : OnInterstitialFailedLoading)?.Invoke());
    }

    public static void ShowInterstitialAd()
    {
        OnInterstitialOpened?.Invoke();
        Engine.Later(0, () => OnInterstitialClosed?.Invoke());
    }

    static void CheckInited()
    {
        if (!IsInited)
            throw new InvalidOperationException("GoogleMobileAd is not inited");
    }
}

public class GoogleMobileAdBanner
{
    public Action<GoogleMobileAdBanner> OnLoadedAction;
    public bool IsLoaded;
    public bool IsOnScreen;

    // There is no screen here: the log tells.
    public void Show()
    {
        IsOnScreen = true;
        Debug.Log("banner shown");
    }

    public void Hide()
    {
        IsOnScreen = false;
        Debug.Log("banner hidden");
    }
}

public enum GoogleGender
{
    Male
}

public enum AndroidMonth
{
    MARCH
}

public enum GADBannerSize
{
    BANNER
}
