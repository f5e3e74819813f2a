/*
 * Sets up app-wide services for the session. Awake seeds the sound preference and a per-install
 * random identifier, then reports one startup app view to analytics with a platform-specific app
 * name. AdCtr is reached by name through SendMessage (DataMng's Awake sends it), and configures
 * the Aid, Zucks, ADG banner, rectangle and interstitial ad units, and Unity Ads, in that order.
 * Static fields let other classes show and hide the Zucks interstitial without a reference to this
 * component. On quit, cached screenshots are deleted and the three ADG units are finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.IO;

public class CmnMng : MonoBehaviour
{
    /// <summary>
    /// Its CGoogleAnalytics component receives appversion and appname, while the tracking calls
    /// themselves go through ga.
    /// </summary>
    public GameObject GoogleAnalyticsManager;
    public CGoogleAnalytics ga;
    public AidManager aidManager;
    bool AidAdFlag;
    /// <summary>
    /// Inspector prefab, copied into the static zucksAdInter by ZucksAd so that the static show and
    /// hide methods can use it.
    /// </summary>
    public GameObject ZucksAdInter;
    public static GameObject zucksAdInter;
    /// <summary>
    /// Holds only the most recent instance made by ZucksShowInst, which is the one ZucksHideInst
    /// destroys.
    /// </summary>
    public static GameObject zucksAdInterObj;
    /// <summary>
    /// All three are reset to false by AdGen.
    /// </summary>
    public static bool BanaShow, RectShow, InstShow;
    public static int InstCnt;

    void Awake()
    {
        // 0 is the value that GmMenu and GmMng treat as sound on, so a new install starts with
        // sound enabled.
        if (!PlayerPrefs.HasKey("setSoundFlag"))
        {
            PlayerPrefs.SetInt("setSoundFlag", 0);
        }

        // The identifier is made only once and then persists across launches through PlayerPrefs.
        if (!PlayerPrefs.HasKey("setUUIDmock"))
        {
            makeUUIDmock();
        }

        Analytics();
    }

    void makeUUIDmock()
    {
        // Builds five random lowercase letters followed by an 8-digit number. Random.Range with
        // int arguments excludes its upper bound, so indices fall in 0..25 and the number falls in
        // 10000000..99999999, which always gives exactly 8 digits and a 13-character result.
        var moji = new String[] { "q", "w", "e", "r", "t", "y", "u", "i", "o", "p", "a", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };

        string mojix5 = moji[UnityEngine.Random.Range(0, 26)];
        string mojix4 = moji[UnityEngine.Random.Range(0, 26)];
        string mojix3 = moji[UnityEngine.Random.Range(0, 26)];
        string mojix2 = moji[UnityEngine.Random.Range(0, 26)];
        string mojix1 = moji[UnityEngine.Random.Range(0, 26)];
        int rand8 = UnityEngine.Random.Range(10000000, 100000000);

        PlayerPrefs.SetString("setUUIDmock", mojix5 + mojix4 + mojix3 + mojix2 + mojix1 + rand8);
        // Saves right away so the identifier is written to storage even if the app stops before
        // PlayerPrefs would save on its own.
        PlayerPrefs.Save();
    }

    void Analytics()
    {
        // The version and name are set on the component before any tracking call below is made.
        GoogleAnalyticsManager.GetComponent<CGoogleAnalytics>().appversion = DataMng.AppVer;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GoogleAnalyticsManager.GetComponent<CGoogleAnalytics>().appname = "どこチェン_iOS";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            GoogleAnalyticsManager.GetComponent<CGoogleAnalytics>().appname = "どこチェン_And";
        }
        else
        {
            GoogleAnalyticsManager.GetComponent<CGoogleAnalytics>().appname = "どこチェン_PC";
        }

        // Opens a session, sends a single StartUp app view labelled by platform, and closes the
        // session again.
        ga.analytics.TrackSession(true);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ga.analytics.TrackAppview("どこチェン_iOS | StartUp");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            ga.analytics.TrackAppview("どこチェン_And | StartUp");
        }
        else
        {
            ga.analytics.TrackAppview("どこチェン_PC | StartUp");
        }

        ga.analytics.TrackSession(false);
    }

    /// <summary>
    /// The steps are independent of one another: IDs first, then the Zucks prefab, then the ADG
    /// units, and finally Unity Ads.
    /// </summary>
    void AdCtr()
    {
        AidAd();
        ZucksAd();
        AdGen();
        UnityAds();
    }

    /// <summary>
    /// Picks the Aid ID for the running platform; every platform other than iOS and Android gets
    /// the fixed fallback ID.
    /// </summary>
    void AidAd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            aidManager.AidID = "AID_IOS_APP_ID";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            aidManager.AidID = "AID_ANDROID_APP_ID";
        }
        else
        {
            aidManager.AidID = "id000000000";
        }
    }

    /// <summary>
    /// Until AidManager reports that its init is done, this starts the startAID coroutine on
    /// aidManager by name instead of showing the dialog.
    /// </summary>
    void AidAdDisp()
    {
        if (!AidManager.AIDInitDone)
        {
            aidManager.StartCoroutine("startAID");
        }
        else
        {
            Aid.showDialog();
        }
    }

    /// <summary>
    /// The media ID is written onto the prefab's component, so each copy made later by
    /// ZucksShowInst carries it. Only iOS also passes the ID to the plugin, and other platforms
    /// leave the prefab unchanged.
    /// </summary>
    void ZucksAd()
    {
        zucksAdInter = ZucksAdInter;

        Debug.Log(zucksAdInter);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ZucksAdNetworkPlugin.SetMediaId("ZUCKS_IOS_MEDIA_ID");
            zucksAdInter.GetComponent<ZucksAdStartShowInterstitial>().MediaId = "ZUCKS_IOS_MEDIA_ID";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            zucksAdInter.GetComponent<ZucksAdStartShowInterstitial>().MediaId = "ZUCKS_ANDROID_MEDIA_ID";
        }
    }

    /// <summary>
    /// Requires ZucksAd to have run first, because zucksAdInter is assigned only there.
    /// </summary>
    public static void ZucksShowInst()
    {
        zucksAdInterObj = (GameObject)Instantiate(zucksAdInter);
    }

    public static void ZucksHideInst()
    {
        Destroy(zucksAdInterObj);
    }

    /// <summary>
    /// The width w is only used for the iOS rectangle X. iPad screens and screens taller than 320
    /// use half the pixel width, computed with integer division. Screens 1080 or taller use a fixed
    /// 736, and screens 320 or shorter keep 0.
    /// </summary>
    void AdGen()
    {
        float w = 0f, h = 0f;

        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            w = Screen.width / 2;
            h = Screen.height / 2;
        }
        else if (Screen.height >= 1080)
        {
            w = 736f;
            h = 414f;
        }
        else if (Screen.height > 320)
        {
            w = Screen.width / 2;
            h = Screen.height / 2;
        }

        BanaShow = false;
        RectShow = false;
        InstShow = false;

        // iPads get the tablet banner with an empty Android ID; all other devices get the phone
        // banner. Both are placed bottom-centre with size 0.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            //バナー
            ADGUnitySDK_BN.AndroidLocationID = string.Empty;
            ADGUnitySDK_BN.IOSLocationID = "ADG_IOS_TABLET_BANNER_ID";
            ADGUnitySDK_BN.AdType = "TABLET";
            ADGUnitySDK_BN.IsIOSEasyPosition = true;
            ADGUnitySDK_BN.Horizontal = "CENTER";
            ADGUnitySDK_BN.Vertical = "BOTTOM";
            ADGUnitySDK_BN.Width = 0;
            ADGUnitySDK_BN.Height = 0;
        }
        else
        {
            //バナー
            ADGUnitySDK_BN.AndroidLocationID = "ADG_ANDROID_BANNER_ID";
            ADGUnitySDK_BN.IOSLocationID = "ADG_IOS_BANNER_ID";
            ADGUnitySDK_BN.AdType = "SP";
            ADGUnitySDK_BN.IsIOSEasyPosition = true;
            ADGUnitySDK_BN.Horizontal = "CENTER";
            ADGUnitySDK_BN.Vertical = "BOTTOM";
            ADGUnitySDK_BN.Width = 0;
            ADGUnitySDK_BN.Height = 0;
        }

        // The banner is initialised only after every banner field above has been set.
        ADGUnitySDK_BN.initADG();

        //レクタングル
        ADGUnitySDK_RC.AndroidLocationID = "ADG_ANDROID_RECT_ID";
        ADGUnitySDK_RC.IOSLocationID = "ADG_IOS_RECT_ID";
        ADGUnitySDK_RC.AdType = "RECT";
        ADGUnitySDK_RC.IsIOSEasyPosition = false;

        // Centres a 300-wide rectangle within w. Example: a 1242x2208 screen hits the 1080 branch,
        // so w = 736 and X = (736 - 300) / 2 = 218. Y is 98 on iPad and 66 on other iOS devices.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ADGUnitySDK_RC.X = (w - 300) / 2;

            if (SystemInfo.deviceModel.Contains("iPad"))
            {
                ADGUnitySDK_RC.Y = 98;
            }
            else
            {
                ADGUnitySDK_RC.Y = 66;
            }
        }

        ADGUnitySDK_RC.Horizontal = "CENTER";

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ADGUnitySDK_RC.Vertical = "CENTER";
        }
        else
        {
            ADGUnitySDK_RC.Vertical = "TOP";
        }

        ADGUnitySDK_RC.Width = 0;
        ADGUnitySDK_RC.Height = 0;


        // Converts a top margin of 66 density-independent units to pixels. Example: at 320 dpi
        // this gives 66 * 320 / 160 = 132. If Unity reports a dpi of 0, the margin is 0.
        if (Application.platform == RuntimePlatform.Android)
        {
            int topMargin = (int)(66 * Screen.dpi / 160);
            ADGUnitySDK_RC.Margin = new int[] { 0, topMargin, 0, 0 };
        }

        InstCnt=0;

        //インタースティシャル
        ADGUnitySDK_IS.AndroidInterLocationID = "ADG_ANDROID_INTERSTITIAL_ID";
        ADGUnitySDK_IS.IOSInterLocationID = "ADG_IOS_INTERSTITIAL_ID";
        ADGUnitySDK_IS.BackgroundType = 1;
        ADGUnitySDK_IS.CloseButtonType = 0;
        ADGUnitySDK_IS.Span = 100;
        ADGUnitySDK_IS.IsPercentage = true;
        ADGUnitySDK_IS.IsPreventAccidentClick = false;
        // Names this object as the receiver of interstitial messages; ADGReceiveAd and
        // ADGFailedToReceiveAd below are the handlers that those messages reach by name.
        ADGUnitySDK_IS.MessageObjName = this.name;
        ADGUnitySDK_IS.initInterADG();
        // The interstitial is loaded only after it has been initialised with the settings above.
        ADGUnitySDK_IS.loadInterADG();
    }

    /// <summary>
    /// Only logs; the ad's show and hide state is not changed here.
    /// </summary>
    private void ADGReceiveAd(string msg)
    {
        //succeeded to load ad
        Debug.Log("ADGReceiveAd: " + msg);
    }

    private void ADGFailedToReceiveAd(string msg)
    {
        //failed to load ad
        Debug.Log("ADGFailedToReceiveAd: " + msg);
    }

    /// <summary>
    /// Precaching is enabled before Initialize is called. The false argument turns test mode off.
    /// Platforms other than iOS and Android, such as the editor, reuse the Android game ID, and
    /// unsupported platforms only log.
    /// </summary>
    void UnityAds()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;

            if (Application.platform == RuntimePlatform.Android)
            {
                Advertisement.Initialize("UNITY_ADS_ANDROID_GAME_ID", false);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Advertisement.Initialize("UNITY_ADS_IOS_GAME_ID", false);
            }
            else
            {
                Advertisement.Initialize("UNITY_ADS_ANDROID_GAME_ID", false);
            }
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    /// <summary>
    /// File.Delete does not throw when a screenshot file is absent, so quitting without ever having
    /// saved one still proceeds to finish all three ADG units.
    /// </summary>
    void OnApplicationQuit()
    {
        string pathr = Application.temporaryCachePath + "/screenshotR.png";
        File.Delete(pathr);

        string paths = Application.temporaryCachePath + "/screenshotS.png";
        File.Delete(paths);

        ADGUnitySDK_BN.finishADG();
        ADGUnitySDK_RC.finishADG();
        ADGUnitySDK_IS.finishADG();
    }
}
