/*
 * Checks VGLib's banner and interstitial handling in scenes from Scene.Load or Scene.Build, by
 * looking for lines in the captured Scene.Log and reading the audio pause flag.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void BannerLoadsAndShowsInGamePlayScene()
    {
        VGLib vg = Scene.Load();
        vg.RequestBanner();
        Engine.Run(0);
        Assert.Contains("banner shown", Scene.Log.ToString());
    }

    [Fact]
    public void BannerStaysHiddenElsewhereIsOffWhenPurchasedAndRetriesBeforeStart()
    {
        VGLib vg = Scene.Load();
        // Level is changed after the scene loaded but before the request, and the banner is
        // expected hidden outside level 3.
        Application.loadedLevel = 0;
        vg.RequestBanner();
        Engine.Run(0);
        Assert.Contains("banner hidden", Scene.Log.ToString());
        Assert.DoesNotContain("banner shown", Scene.Log.ToString());

        vg = Scene.Load();
        // Scene.Build resets Purchased to 0, so this only affects the scene just loaded.
        PlayerPrefs.SetInt("Purchased", 1);
        vg.RequestBanner();
        Engine.Run(0);
        Assert.DoesNotContain("banner shown", Scene.Log.ToString());

        // Build runs no frames, so Start has not run when the banner is requested; nothing is
        // expected after 1 second, and a banner is expected within 5.5 seconds.
        vg = Scene.Build("demo", Scene.Url);
        vg.RequestBanner();
        Engine.Run(1);
        Assert.DoesNotContain("banner shown", Scene.Log.ToString());
        Engine.Run(4.5f);
        Assert.Contains("banner shown", Scene.Log.ToString());
    }

    [Fact]
    public void InterstitialPausesAudioWhileOpen()
    {
        VGLib vg = Scene.Load();
        vg.RequestInterstitial();
        Engine.Run(0);
        vg.ShowInterstitial();
        Assert.True(AudioListener.pause);
        Engine.Run(0);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void FailedInterstitialReloadsOnlineUpToFourTimes()
    {
        VGLib vg = Scene.Load();
        // Five failures in a row: the reload flag is expected on for the first four and off on the
        // fifth.
        for (int failures = 1; failures <= 5; failures++)
        {
            vg.OnInterstitialFailedLoading();
            Engine.Run(0);
            Assert.Equal(failures <= 4, vg._isInterstitialshow);
        }

        vg = Scene.Load();
        // Offline, one failure is expected to leave the request count at 1 with no reload.
        Application.internetReachability = NetworkReachability.NotReachable;
        vg.OnInterstitialFailedLoading();
        Engine.Run(0.1f);
        Assert.Equal(1, vg.countRequestInterstitial);
    }
}
