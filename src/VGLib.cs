/*
 * Runs a single scene-persistent service that fetches promotion data from a server, drives Google
 * Mobile Ads banners and interstitials, logs analytics, and manages coin rewards. Awake keeps the
 * first instance in the static vgLib and destroys later copies. Start must run PlatformDependent
 * before the request coroutines, because each request form and URL uses appId. Responses are
 * turned into objects by Parse and stored in public fields. The full-screen and more-app requests,
 * plus their image loads, bump finishLoadedAds so other code can tell when loading is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VGLib : MonoBehaviour
{
    private string appId;

    /// <summary>
    /// Each template takes ServerURL as {0} and appId as {1}; with ServerURL "base/" and appId
    /// "abc" this gives "base/AddEditFree/abc.json".
    /// </summary>
    private const string urlFreeScreen = "{0}AddEditFree/{1}.json";
    private const string urlMoreApp = "{0}AddEditAlreadySale/{1}.json";
    private const string urlRate = "{0}AddEditInstallRate/{1}.json";
    private const string urlGetFreeCoin = "{0}AddEditInstall/{1}.json";

    public GoogleAnalyticsV4 GA;
    public DataInfo dataInfo;
    public RewardInfo rewardInfo;

    public string packageName;
    public static VGLib vgLib;

    public string APPID_ANDROID;
    public string APPID_IOS;
    public string APPID_WP;

    /// <summary>
    /// Loading counter. The full-screen request path adds three in every branch (response,
    /// thumbnail, share picture) and the more-app request adds one, so it reaches four once both
    /// finish.
    /// </summary>
    public int finishLoadedAds = 0;

    public string RateURL;
    // The promotion server's base address, ending in '/'.
    public string ServerURL;

    public List<MoreVo> MoreApp;
    public List<InstallItem> InstallApp;


    public List<Sprite> IconInstallAppList;

    private GoogleMobileAdBanner banner;
    public VungleController VideoAds;

    public Texture2D FullSceenImage;
    /// <summary>
    /// Set when an interstitial has loaded and cleared when a load fails; ShowInterstitial shows an
    /// ad only while it is true.
    /// </summary>
    public bool _isInterstitialshow = false;

    private void Awake()
    {
        if (vgLib == null)
        {
            DontDestroyOnLoad(gameObject);
            vgLib = this;
        }
        else if (vgLib != this)
        {
            Destroy(gameObject);
            return;
        }

        // Only the instance that survives the singleton check gets here, because duplicates return
        // after Destroy.
        Vungle.init(APPid, "vungleTest", "vungleTest");
    }

    void Start()
    {
        Application.targetFrameRate = 60;

        PlatformDependent();
        StartCoroutine(GetFullScreen());
        StartCoroutine(GetMoreApp());
        StartCoroutine(GetFreeCoin());
        StartCoroutine(GetRateUrl());

        packageName = Application.bundleIdentifier;

        InitAdmob();

        VideoAds.InitVungle();

        try
        {
            // Any exception from starting the analytics session is swallowed, so startup continues
            // without analytics.
            GA.StartSession();
        }
        catch
        {
        }
    }


    /// <summary>
    /// get environmental variables based on platform
    /// </summary>
    private void PlatformDependent()
    {
        // Only APPID_ANDROID is used; the iOS and WP ids are not read here.
        appId = APPID_ANDROID;
    }

    public string VERSION_CODE = "1";
    public string VERSION_NAME = "1.0";

    public string UUID = string.Empty;
    /// <summary>
    /// UUID and MERCHANTID are sent as form fields with the full-screen request.
    /// </summary>
    public string MERCHANTID = "1";

    public List<AdShow> lstBanner = new List<AdShow>();
    public List<AdShow> lstFullScreen = new List<AdShow>();
    public List<SmartMoreApp> smartMoreApps = new List<SmartMoreApp>();

    private IEnumerator GetFullScreen()
    {
        WWWForm form = new WWWForm();
        form.AddField("appId", appId);
        form.AddField("uuid", UUID);
        form.AddField("merchantId", MERCHANTID);
        form.AddField("versionCode", VERSION_CODE);
        form.AddField("versionName", VERSION_NAME);
        form.AddField("screenWidth", Screen.width.ToString());
        form.AddField("screenHigh", Screen.height.ToString());
        // Sends the reward time saved from the previous response; on first run the key is missing
        // and PlayerPrefs returns an empty string.
        form.AddField("time", PlayerPrefs.GetString("timereward"));

        Debug.Log(PlayerPrefs.GetString("timereward"));

        WWW www = new WWW(string.Format(urlFreeScreen, ServerURL, appId), form);
        yield return www;

        // Counted as soon as the response arrives, whether or not it failed.
        finishLoadedAds++;
        if (www.error == null)
        {
            Parse parse = new Parse();

            dataInfo = parse.GetFullScreen(www.text);
            if (dataInfo != null && !string.IsNullOrEmpty(dataInfo.thumbnailUrl))
            {
                try
                {
                    // load image
                    StartCoroutine(IELoadImageFullScreen(dataInfo.thumbnailUrl));
                }
                catch
                {
                    // Keeps the thumbnail's share of the count when its load cannot be started.
                    finishLoadedAds++;
                }
            }
            else
            {
                finishLoadedAds++;
            }

            if (dataInfo != null)
            {
                if (dataInfo.twiter_share != null && !string.IsNullOrEmpty(dataInfo.twiter_share.picture))
                {

                    string[] urls = dataInfo.twiter_share.picture.Split(';');
                    dataInfo.twiter_share.twitterImage = new Texture2D(1, 1, TextureFormat.RGB24, false);
                    // Random.Range with ints excludes the upper bound, so any one of the
                    // ';'-separated URLs can be picked.
                    string url = urls[UnityEngine.Random.Range(0, urls.Length)];
                    StartCoroutine(IELoadImageAndAddToList(url, dataInfo.twiter_share.twitterImage));

                }
                else
                {
                    // With no share picture its load never runs, so its count is added here.
                    finishLoadedAds++;
                }

                // Saved so the next launch sends it back in the "time" field.
                PlayerPrefs.SetString("timereward", dataInfo.daily_reward.time);
            }
            else
            {
                finishLoadedAds++;
            }
        }
        else
        {
            // On a failed request, the two image loads never run, so both of their counts are
            // added here.
            finishLoadedAds++;
            finishLoadedAds++;
        }
    }

    private IEnumerator IELoadImageFullScreen(string URL)
    {
        // Only URLs whose last '.' sits four characters from the end are loaded. For example,
        // "x/a.png" (length 7, '.' at index 3) passes, but "x/a.jpeg" is only counted.
        if (URL.LastIndexOf('.') != URL.Length - 4)
        {
            finishLoadedAds++;
            yield break;
        }

        WWW imgurl = new WWW(URL);
        yield return imgurl;
        // Counted before the error check, so a failed download still completes the count.
        finishLoadedAds++;
        if (imgurl.error == null)
        {
            FullSceenImage = new Texture2D(1, 1, TextureFormat.RGB24, false);
            FullSceenImage.LoadImage(imgurl.bytes);
            imgurl.Dispose();
        }
        else
        {
            Debug.Log(imgurl.error);
        }
    }

    private IEnumerator IELoadImageAndAddToList(string URL, Texture2D destination)
    {
        // Same extension-length rule as the full-screen loader; a rejected URL still adds its
        // count.
        if (URL.LastIndexOf('.') != URL.Length - 4)
        {
            finishLoadedAds++;
            yield break;
        }

        WWW imgurl = new WWW(URL);
        yield return imgurl;

        if (imgurl.error == null)
        {
            // Fills the texture passed in, which is the object already stored on
            // dataInfo.twiter_share, so no reassignment is needed.
            destination.LoadImage(imgurl.bytes);
            imgurl.Dispose();
            finishLoadedAds++;
        }
        else
        {
            Debug.Log(imgurl.error);
            finishLoadedAds++;
        }

    }

    private IEnumerator GetMoreApp()
    {
        WWWForm form = new WWWForm();

        form.AddField("appId", appId);
        form.AddField("screenWidth", Screen.width.ToString());
        form.AddField("screenHigh", Screen.height.ToString());

        WWW www = new WWW(string.Format(urlMoreApp, ServerURL, appId), form);
        yield return www;

        // Adds the fourth count to finishLoadedAds; a failed request leaves MoreApp unchanged.
        finishLoadedAds++;
        if (www.error == null)
        {
            Parse parse = new Parse();
            MoreApp = parse.GetMoreApp(www.text);
        }
    }

    private IEnumerator GetRateUrl()
    {
        WWWForm form = new WWWForm();

        form.AddField("appId", appId);

        WWW www = new WWW(string.Format(urlRate, ServerURL, appId), form);
        yield return www;

        // The rate and free-coin requests do not touch finishLoadedAds.
        if (www.error == null)
        {
            Parse parse = new Parse();
            RateURL = parse.GetRateUrl(www.text);
        }
    }

    private IEnumerator GetFreeCoin()
    {
        WWWForm form = new WWWForm();

        form.AddField("appId", appId);

        WWW www = new WWW(string.Format(urlGetFreeCoin, ServerURL, appId), form);
        yield return www;

        if (www.error == null)
        {
            Parse parse = new Parse();
            string db = String.Empty;
            // The parser also fills rewardInfo through ref, and writes a text into db that is only
            // logged.
            InstallApp = parse.GetInstallApp(www.text, ref rewardInfo, ref db);
            for (int i = 0; i < InstallApp.Count; i++)
            {
                // Adds one null entry per install item, so IconInstallAppList grows by
                // InstallApp.Count.
                IconInstallAppList.Add(null);
            }
            Debug.Log(db);

        }
    }

    /// <summary>
    /// Interstitial reloads stop after this many failures: the counter rises before the &lt;=
    /// check, so failures 1 to 4 retry and the fifth does not.
    /// </summary>
    private int maxRequestFail = 4;

    #region Rate
    public void Rate()
    {
        // Relies on packageName, which Start sets from the bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageName);
    }

    #endregion
    #region request admob

    private void InitAdmob()
    {
        try
        {
            // Init runs only once; event handlers are still added on each call to InitAdmob.
            if (!GoogleMobileAd.IsInited)
            {
                GoogleMobileAd.Init();
            }

            // set gender
            GoogleMobileAd.SetGender(GoogleGender.Male);

            //add keyword
            GoogleMobileAd.AddKeyword("game");

            //set bird day
            GoogleMobileAd.SetBirthday(1989, AndroidMonth.MARCH, 18);

            //tag for children
            GoogleMobileAd.TagForChildDirectedTreatment(false);

            // add events
            GoogleMobileAd.OnInterstitialOpened += OnInterstitialOpened;
            GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
            GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
            GoogleMobileAd.OnInterstitialLoaded += OnInterstitialLoaded;
        }
        catch (Exception ex)
        {
            Debug.Log("vg InitAdmob : " + ex.Message);
        }
    }

    public void RequestBanner()
    {

        int a = PlayerPrefs.GetInt("Purchased", 0);
        // A stored "Purchased" value of 1 turns banners off.
        if (a == 1)
        {
            return;
        }

        try
        {
            banner = GoogleMobileAd.CreateAdBanner(textAnchor, bannerSize);

            banner.OnLoadedAction += OnLoadedAction;
        }
        catch (Exception ex)
        {
            Debug.Log("vg RequestBanner " + ex.Message);
            // Retries after 5 seconds; Invoke finds the method by its name string, so renaming
            // RequestBanner would silently stop the retry.
            Invoke("RequestBanner", 5);
        }
    }

    void OnLoadedAction(GoogleMobileAdBanner banner)
    {
        // Unsubscribes first, so only the banner's first load is handled here.
        banner.OnLoadedAction -= OnLoadedAction;
        try
        {

            // Only scene index 3 shows the banner at load time; any other scene hides it.
            if (Application.loadedLevel == 3)    //game play scene
            {
                banner.Show();
            }
            else
            {
                banner.Hide();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("vg OnLoadedAction : " + ex.Message);
        }
    }

    public void ShowBanner()
    {
        int a = PlayerPrefs.GetInt("Purchased", 0);
        if (a == 1)
        {
            return;
        }
        try
        {
            if (banner != null)
            {
                // Shows the banner only when it has loaded and is not already on screen, so
                // repeated calls do nothing.
                if (banner.IsLoaded && !banner.IsOnScreen)
                {
                    banner.Show();
                    Debug.Log("Show Banner !!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("vg ShowBanner : " + ex.Message);
        }
    }

    public void HideBanner()
    {
        Debug.Log("Hide Banner !!!!!!!!!!!!!!!!!!!!!!!!!!");
        try
        {
            if (banner != null)
            {
                banner.Hide();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("vg HideBanner " + ex.Message);
        }
    }

    public int countRequestBanner = 0;
    public int countRequestInterstitial = 0;
    public string APPid;

    public void RequestInterstitial()
    {
        try
        {
            GoogleMobileAd.LoadInterstitialAd();
        }
        catch (Exception ex)
        {
            Debug.Log("vg RequestInterstitial " + ex.Message);
        }
    }

    public void OnInterstitialClosed()
    {
        // Audio is paused while an interstitial is open and resumed when it closes.
        AudioClipManager.instance.Play();
    }

    public void OnInterstitialOpened()
    {
        AudioClipManager.instance.Pause();
    }

    public void OnInterstitialFailedLoading()
    {
        countRequestInterstitial++;
        indexFullScreen++;
        _isInterstitialshow = false;
        try
        {
            // A retry also needs a carrier or LAN connection; offline failures still raise the
            // counter.
            if (IsInternetConnection() && countRequestInterstitial <= maxRequestFail)
            {
                RequestInterstitial();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("vg OnInterstitialFailedLoading : " + ex.Message);
        }
    }

    public void OnInterstitialLoaded()
    {
        _isInterstitialshow = true;
    }

    public int indexBanner = 0;
    public int indexFullScreen = 0;

    public void ShowInterstitial()
    {
        try
        {
            // The banner is hidden even when no interstitial is ready.
            HideBanner();
            if (_isInterstitialshow)
            {
                GoogleMobileAd.ShowInterstitialAd();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("vg ShowInterstitial : " + ex.Message);
        }
    }


    #endregion request admob


    #region 
    /// <summary>
    /// Placement and size passed to CreateAdBanner in RequestBanner.
    /// </summary>
    public TextAnchor textAnchor = TextAnchor.LowerCenter;
    public GADBannerSize bannerSize = GADBannerSize.BANNER;
    #endregion


    #region sendEvent

    public void SendEvent(string label, string category = "Social", string action = "Click")
    {
        try
        {
            // Every event is sent with value 1; logging failures are swallowed.
            GA.LogEvent(new EventHitBuilder()
                    .SetEventAction(action)
                    .SetEventCategory(category)
                    .SetEventLabel(label)
                    .SetEventValue(1)
                    .Validate());
        }
        catch
        {
        }
    }

    #endregion

    #region Check INTERNET

    public bool IsInternetConnection()
    {
        // True only for carrier data or local network reachability, not for NotReachable.
        return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) || (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    #endregion

    #region FREE COIN

    /// <summary>
    /// Returns true if any install item is not yet marked installed under "installed-" plus its
    /// installUrl and pays more than zero coins; an empty list returns false.
    /// </summary>
    public bool checkAllAppInstall()
    {
        for (int i = 0; i < vgLib.InstallApp.Count; i++)
        {
            if (PlayerPrefs.GetInt("installed-" + vgLib.InstallApp[i].installUrl, 0) == 0 && vgLib.InstallApp[i].coin > 0)
                return true;
        }
        return false;
    }

    public bool CheckFreeCoinAvailable()
    {

        if (!IsInternetConnection())
        {
            return false;
        }

        if (vgLib.checkAllAppInstall())
        {
            return true;

        }
        // Offers the rate reward only if the player has not rated, a rate URL exists, and it pays
        // coins.
        if (!Utilities.PlayerPrefs.GetBool("Rated", false) && !string.IsNullOrEmpty(vgLib.rewardInfo.rate_reward.url) && vgLib.rewardInfo.rate_reward.coin > 0)
        {
            return true;
        }

        return false;
    }

    public void AddCoin(int coin)
    {
        int coins = PlayerPrefs.GetInt("coin", 0);
        // The new total is saved right away; only the on-screen number is animated.
        PlayerPrefs.SetInt("coin", coins + coin);
        StartCoroutine(IEIncCoins(coin, coins));
    }

    /// <summary>
    /// Counts the display up by one every 0.1 s after a 0.5 s delay, e.g. start 100 and coins 3
    /// shows 101, 102, 103. For zero or negative coins nothing is shown.
    /// </summary>
    IEnumerator IEIncCoins(int coins, int start)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < coins; i++)
        {
            start++;
            for (int j = 0; j < CartController.cartcontroller.coinNumbers.Length; j++)
            {
                // Writes the same value into every coin label on the cart controller.
                CartController.cartcontroller.coinNumbers[j].text = start.ToString();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion FREE COIN

    #region GA

    public void LogScreen(string name)
    {
        try
        {
            // Exceptions from analytics are ignored so screen logging never interrupts play.
            GA.LogScreen(name);
        }
        catch
        {
        }
    }

    #endregion
}
