/*
 * Checks coin storage and the animated coin label, the free-coin condition under network, install
 * and rating state, and that Rate and SendEvent reach the analytics log and OpenURL.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
    [Fact]
    public void AddCoinStoresTotalAndCountsLabelUp()
    {
        VGLib vg = Scene.Load();
        // PlayerPrefs live in memory for the whole run and Scene.Build does not reset "coin", so
        // the expected total starts from the current value, not from 0.
        int total = PlayerPrefs.GetInt("coin", 0) + 5;
        vg.AddCoin(5);
        Assert.Equal(total, PlayerPrefs.GetInt("coin", 0));
        Engine.Run(1.2f);
        Assert.Equal(total.ToString(), CartController.cartcontroller.coinNumbers[0].text);
    }

    [Fact]
    public void FreeCoinsNeedNetworkAndAnUninstalledOfferOrUnratedGame()
    {
        VGLib vg = Scene.Load();
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(vg.CheckFreeCoinAvailable());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(vg.CheckFreeCoinAvailable());

        // The first offer is marked installed through a key of "installed-" plus its install URL.
        string installed = "installed-" + vg.InstallApp[0].installUrl;
        PlayerPrefs.SetInt(installed, 1);
        Assert.True(vg.CheckFreeCoinAvailable());
        // Once rated, no free coins are expected, even though the second offer is not marked
        // installed.
        PlayerPrefs.SetInt("Rated", 1);
        Assert.False(vg.CheckFreeCoinAvailable());
        // The key is cleared because prefs outlive this test and Scene.Build leaves it set.
        PlayerPrefs.SetInt(installed, 0);
    }

    [Fact]
    public void RateAndSendEventReachTheirPlugins()
    {
        VGLib vg = Scene.Load();
        vg.Rate();
        vg.SendEvent("share");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Scene.Log.ToString());
        Assert.Contains("GA event category=Social action=Click label=share value=1", Scene.Log.ToString());
    }
}
