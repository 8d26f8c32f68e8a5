using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the game's scene in the stand-in engine as example/Program.cs does, against the stand-in
/// server (and one for the tests' own answers), with the log captured.
/// </summary>
public static class Scene
{
    public const string Url = "http://127.0.0.1:8765/";
    public const string TestUrl = "http://127.0.0.1:8766/";
    public static readonly StringWriter Log = new StringWriter();
    static GameObject last;

    static Scene()
    {
        new AdServer(AppContext.BaseDirectory + "../../../../stubs/adserver", Url);
        new AdServer(AppContext.BaseDirectory + "../../../adserver", TestUrl);
        Console.SetOut(Log);
        Application.bundleIdentifier = "com.example.game";
    }

    // A new scene, not yet started; the previous one is destroyed and the plug-ins reset.
    public static VGLib Build(string appId, string serverUrl)
    {
        if (last != null)
            UnityEngine.Object.Destroy(last);
        VGLib.vgLib = null;
        GoogleMobileAd.IsInited = false;
        GoogleMobileAd.OnInterstitialOpened = GoogleMobileAd.OnInterstitialClosed = null;
        GoogleMobileAd.OnInterstitialFailedLoading = GoogleMobileAd.OnInterstitialLoaded = null;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.loadedLevel = 3;
        PlayerPrefs.SetInt("Purchased", 0);
        PlayerPrefs.SetInt("Rated", 0);
        Log.GetStringBuilder().Clear();

        last = new GameObject();
        VGLib vg = last.AddComponent<VGLib>();
        vg.APPID_ANDROID = appId;
        vg.ServerURL = serverUrl;
        vg.GA = last.AddComponent<GoogleAnalyticsV4>();
        vg.VideoAds = last.AddComponent<VungleController>();
        vg.IconInstallAppList = new List<Sprite>();
        vg.rewardInfo = new RewardInfo();
        last.AddComponent<AudioClipManager>();
        last.AddComponent<CartController>().coinNumbers = new Text[] { last.AddComponent<Text>() };
        return vg;
    }

    // Starts a new scene and runs frames until its loads are done, or three seconds pass.
    public static VGLib Load(string appId = "demo", string serverUrl = Url)
    {
        VGLib vg = Build(appId, serverUrl);
        for (int i = 0; i < 300 && vg.finishLoadedAds < 4; i++)
            Engine.Run(0);
        return vg;
    }
}
