/*
 * Builds one scene as the game's inspector would, runs frames until VGLib reports its server loads
 * done, prints what it loaded, then drives the banner, interstitial, coin, analytics and rating
 * calls. The server and the Application values must be set before the first Engine.Run, because
 * AddComponent only queues components and their Awake and Start run on that frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the game's first scene as its inspector would, runs frames
/// against the stand-in promotion server and prints what VGLib holds.
/// </summary>
class Program
{
    static void Main()
    {
        const string serverUrl = "http://127.0.0.1:8765/";
        // The path climbs four folders up from the build output to serve the stubs/adserver files,
        // and the listener thread is a background one, so it ends with the process.
        new AdServer(AppContext.BaseDirectory + "../../../../stubs/adserver", serverUrl);
        Application.bundleIdentifier = "com.example.game";
        // The tests expect the banner to show in level 3 and stay hidden in level 0.
        Application.loadedLevel = 3;

        GameObject lib = new GameObject();
        VGLib vg = lib.AddComponent<VGLib>();
        vg.APPID_ANDROID = "demo";
        vg.APPid = "vungle-demo";
        vg.ServerURL = serverUrl;
        vg.GA = lib.AddComponent<GoogleAnalyticsV4>();
        vg.VideoAds = lib.AddComponent<VungleController>();
        vg.IconInstallAppList = new List<Sprite>();
        vg.rewardInfo = new RewardInfo();
        new GameObject().AddComponent<AudioClipManager>();
        GameObject cart = new GameObject();
        // CartController.cartcontroller, read for the coin label below, is only set once this
        // component's Awake runs on the first frame.
        cart.AddComponent<CartController>().coinNumbers = new Text[] { cart.AddComponent<Text>() };

        // Each Engine.Run(0) is one frame plus a 10 ms sleep, so this gives up after about three
        // seconds even if fewer than the 4 loads the tests expect have finished.
        for (int i = 0; i < 300 && vg.finishLoadedAds < 4; i++)
            Engine.Run(0);

        Console.WriteLine("finishLoadedAds: " + vg.finishLoadedAds);
        Console.WriteLine("full-screen image: " + vg.FullSceenImage.width + "x" + vg.FullSceenImage.height);
        Console.WriteLine("share picture: " + vg.dataInfo.twiter_share.twitterImage.width + "x" + vg.dataInfo.twiter_share.twitterImage.height);
        Console.WriteLine("timereward: " + PlayerPrefs.GetString("timereward"));
        Console.WriteLine("more apps: " + vg.MoreApp.Count);
        foreach (InstallItem app in vg.InstallApp)
            Console.WriteLine("install offer: " + app.installUrl + " pays " + app.coin);
        Console.WriteLine("rating reward: " + vg.rewardInfo.rate_reward.url + " pays " + vg.rewardInfo.rate_reward.coin);
        Console.WriteLine("RateURL: " + vg.RateURL);
        Console.WriteLine("CheckFreeCoinAvailable: " + vg.CheckFreeCoinAvailable());

        vg.RequestBanner();
        vg.RequestInterstitial();
        // One frame between the requests and ShowInterstitial, as in AdsTests; audio is expected
        // paused while the interstitial is open and resumed after the next frame.
        Engine.Run(0);
        vg.ShowInterstitial();
        Console.WriteLine("audio paused while the interstitial is open: " + AudioListener.pause);
        Engine.Run(0);
        Console.WriteLine("audio paused after it closed: " + AudioListener.pause);

        vg.AddCoin(5);
        // AddCoin stores the total at once, but the label is only expected to show it after 1.2
        // seconds of frames, as in CoinTests.
        Engine.Run(1.2f);
        Console.WriteLine("coin label: " + CartController.cartcontroller.coinNumbers[0].text);
        vg.SendEvent("share");
        vg.LogScreen("Shop");
        vg.Rate();
    }
}
