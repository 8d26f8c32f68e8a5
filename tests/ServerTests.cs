/*
 * Checks what VGLib reads from the local servers: the full-screen offer and its image sizes, the
 * saved reward time, the more-apps and install lists and the rating URL, and that failed or
 * malformed answers still count toward the 4 finished loads.
 */
using UnityEngine;
using Xunit;

public class ServerTests
{
    [Fact]
    public void FullScreenOfferAndItsImagesAreLoaded()
    {
        VGLib vg = Scene.Load();
        Assert.Equal(Scene.Url + "images/full.png", vg.dataInfo.thumbnailUrl);
        Assert.Equal(Scene.Url + "images/share.png", vg.dataInfo.twiter_share.picture);
        // Texture2D.LoadImage takes these sizes from the PNG header bytes, so they depend on the
        // served image files.
        Assert.Equal(320, vg.FullSceenImage.width);
        Assert.Equal(480, vg.FullSceenImage.height);
        Assert.Equal(200, vg.dataInfo.twiter_share.twitterImage.width);
        Assert.Equal("2026-12-13 08:00", PlayerPrefs.GetString("timereward"));
    }

    [Fact]
    public void MoreAppsInstallOffersAndRateUrlAreRead()
    {
        VGLib vg = Scene.Load();
        Assert.Equal(3, vg.MoreApp.Count);
        Assert.Equal(2, vg.InstallApp.Count);
        Assert.Equal("market://details?id=com.example.puzzle", vg.InstallApp[0].installUrl);
        Assert.Equal(50, vg.InstallApp[0].coin);
        // One null Sprite is expected per install offer.
        Assert.Equal(new Sprite[] { null, null }, vg.IconInstallAppList);
        Assert.Equal("market://details?id=com.example.game", vg.rewardInfo.rate_reward.url);
        Assert.Equal(20, vg.rewardInfo.rate_reward.coin);
        Assert.Equal("market://details?id=com.example.game", vg.RateURL);
    }

    [Fact]
    public void FailedLoadsStillCountAndLeaveNothing()
    {
        // Every request is expected to fail here, leaving dataInfo and InstallApp null while the
        // load count still reaches 4.
        VGLib vg = Scene.Load("demo", "http://127.0.0.1:1/");
        Assert.Equal(4, vg.finishLoadedAds);
        Assert.Null(vg.dataInfo);
        Assert.Null(vg.InstallApp);

        // With this app id, InstallApp is expected empty rather than null, matching
        // Parse.GetInstallApp, which returns a new empty list when parsing throws.
        vg = Scene.Load("notjson", Scene.TestUrl);
        Assert.Equal(4, vg.finishLoadedAds);
        Assert.Null(vg.dataInfo);
        Assert.Empty(vg.InstallApp);

        // The offer is expected to parse but give no image; LoadImage returns false for data that
        // does not start with the PNG signature.
        vg = Scene.Load("jpeg", Scene.TestUrl);
        Assert.Equal(4, vg.finishLoadedAds);
        Assert.NotNull(vg.dataInfo);
        Assert.Null(vg.FullSceenImage);

        // The full-screen image is expected to load even without a share picture.
        vg = Scene.Load("noshare", Scene.TestUrl);
        Assert.Equal(4, vg.finishLoadedAds);
        Assert.NotNull(vg.FullSceenImage);
    }
}
