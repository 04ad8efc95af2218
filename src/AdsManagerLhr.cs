/*
 * Keeps one ad manager that survives scene loads and wraps AdMob, Heyzap, Unity Ads and AppLovin
 * behind load, show and destroy methods. Load methods are called at startup with network ids. The
 * AdMob ones store the created banner, interstitial and native views in fields that the show and
 * destroy methods read, so the matching load must come first. The combined Show methods try
 * networks in a fixed order and fall through to the next one when a network is not ready. AppLovin
 * callbacks come back by GameObject name into onAppLovinEventReceived, which reloads the rewarded
 * ad after it closes.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdsManagerLhr : MonoBehaviour {
    /// <summary>
    /// This is the one shared instance. Awake sets it, or Instace sets it if the property is read
    /// before any Awake has run.
    /// </summary>
    static AdsManagerLhr _instance;
    NativeExpressAdView smallnativeTopLeft;
    NativeExpressAdView smallnativeTopRight;
    NativeExpressAdView smallnativeTopCentre;

    NativeExpressAdView largenativeTopLeft;
    NativeExpressAdView largenativeTopRight;
    NativeExpressAdView largenativeBottomLeft;
    NativeExpressAdView largenativeBottomRight;
    
    BannerView bannerView;
    InterstitialAd interstitial;


    /// <summary>
    /// On first read before any Awake, this finds an AdsManagerLhr in the loaded scene and marks
    /// its GameObject to survive scene changes, so a manager must already be present in the scene.
    /// </summary>
    public static AdsManagerLhr Instace
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AdsManagerLhr)) as AdsManagerLhr;
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    /// <summary>
    /// Enforces a single manager. The first one to wake becomes the instance and persists, and any
    /// later copy, such as one in a scene loaded again, destroys its whole GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Tries Unity Ads first, then Heyzap, then AppLovin rewarded, then the AdMob interstitial. The
    /// last step shows only if the interstitial is loaded, so when nothing is ready no ad appears.
    /// </summary>
    public void ShowUnityHeyzapAppLovinAdmob()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        else if (AppLovin.IsIncentInterstitialReady ()) {
            ShowRewardAppLovin();
        }
        else
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Tries Heyzap, then the AdMob interstitial, then Unity Ads, and finally AppLovin rewarded
    /// without a readiness check. LoadInterstitial must have run first because interstitial is read
    /// directly here.
    /// </summary>
    public void ShowHeyzapAdmobUnityApplovin()
    {
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        else if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    /// <summary>
    /// Tries Unity Ads first, then the AdMob interstitial, then AppLovin rewarded, which shows only
    /// if it is ready.
    /// </summary>
    public void ShowUnityAdmobAppLovin()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            ShowRewardAppLovin();
        }
    }
    public void ShowRewardAppLovin()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    /// <summary>
    /// AdInitialization calls this right after LoadAppLovin, once the SDK key is set.
    /// </summary>
    public void LoadRewardAppLovin()
    {
        AppLovin.LoadRewardedInterstitial();
    }
    public void ShowAppLovin()
    {

        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial(); //You can preload ad after you show ad

        }
    }
    /// <summary>
    /// Sets the key, initializes AppLovin, routes its events to this GameObject by name, and
    /// preloads the first interstitial that ShowAppLovin checks for.
    /// </summary>
    public void LoadAppLovin(string id)
    {
        AppLovin.SetSdkKey(id);
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.PreloadInterstitial();
    }

    /// <summary>
    /// Reward events are split on '|' with the amount at index 1 and the currency at index 2; for
    /// example, "REWARDAPPROVEDINFO|5|gold" parses to 5.0 and "gold". An amount that is not numeric
    /// makes double.Parse throw. Closing a rewarded ad triggers a reload, which keeps a rewarded ad
    /// available for the fallbacks above.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            var parts = ev.Split('|');
            var amountStr = parts[1];
            double amount = double.Parse(amountStr);
            var currency = parts[2];
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            // An ad was preloaded.
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // An incentibized ad request failed.
        }
        else if (ev.Contains("HIDDENREWARDED")) //Ad closed load ad again
            AppLovin.LoadRewardedInterstitial();
    }
    //*****************************Native Ads
    public void ShowNativeSmallTopCentre(string id)
    {
        // Each native method builds a new view, overwrites its field and starts loading. The small
        // views are 280 by 80, the large ones 280 by 250, and they differ only in screen position.
        // Calling a method twice replaces the reference, so its Destroy method can then reach only
        // the newest view.
        AdSize adSize = new AdSize(280, 80);
        this.smallnativeTopCentre = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.Top);
        // Load a native ad.
        this.smallnativeTopCentre.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeSmallTopLeft(string id)
    {
        AdSize adSize = new AdSize(280, 80);
        this.smallnativeTopLeft = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.TopLeft);
        // Load a native ad.
        this.smallnativeTopLeft.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeSmallTopRight(string id)
    {
        AdSize adSize = new AdSize(280, 80);
        this.smallnativeTopRight = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.TopRight);
        // Load a native ad.
        this.smallnativeTopRight.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeLargeBottomLeft(string id)
    {
        AdSize adSize = new AdSize(280, 250);
        this.largenativeBottomLeft = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.BottomLeft);
        // Load a native ad.
        this.largenativeBottomLeft.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeLargeBottomRight(string id)
    {
        AdSize adSize = new AdSize(280, 250);
        this.largenativeBottomRight = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.BottomRight);
        // Load a native ad.
        this.largenativeBottomRight.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeLargeTopRight(string id)
    {
        AdSize adSize = new AdSize(280, 250);
        this.largenativeTopRight = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.TopRight);
        // Load a native ad.
        this.largenativeTopRight.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowNativeLargeTopLeft(string id)
    {
        AdSize adSize = new AdSize(280, 250);
        this.largenativeTopLeft = new NativeExpressAdView(id,
                                              adSize,
                                              AdPosition.TopLeft);
        // Load a native ad.
        this.largenativeTopLeft.LoadAd(new AdRequest.Builder().Build());
    }
    //********************Destroy Native Ads******************
    public void DestroyNativeSmallTopCentre()
    { smallnativeTopCentre.Destroy(); }
    /// <summary>
    /// Each Destroy method needs its matching Show method to have run, because the field stays null
    /// until then.
    /// </summary>
    public void DestroyNativeSmallTopLeft() { smallnativeTopLeft.Destroy(); }
    public void DestroyNativeSmallTopRight() { smallnativeTopRight.Destroy(); }
    public void DestroyNativeLargeTopRight() { largenativeTopRight.Destroy(); }
    public void DestroyNativeLargeTopLeft() { largenativeTopLeft.Destroy(); }
    public void DestroyNativeLargeBottomRight() { largenativeBottomRight.Destroy(); }
    public void DestroyNativeLargeBottomLeft() { largenativeBottomLeft.Destroy(); }
    //*********************Interstitial*************************
    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }
    /// <summary>
    /// Replaces the stored interstitial with a new one and starts loading it. ShowInterstitial
    /// shows it once IsLoaded is true, and the combined show methods read it directly.
    /// </summary>
    public void LoadInterstitial(string id)
    {
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(id);
        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }
    //**********************Banner Ads***************
    public void ShowBannerAtTop(string id)
    {
        // Create a 320x50 banner at the top of the screen.
        this.bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        // Both banner methods share bannerView, so placing a second banner overwrites the
        // reference to the first.
        this.bannerView.LoadAd(request);
    }

    public void ShowBannerAtBottom(string id)
    {
        // Create a 320x50 banner at the bottom of the screen.
        this.bannerView = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);

    }


    //*************Heyzap*****************
    public void LoadHeyzap(string id)
    {
        // Starts Heyzap with no extra options. ShowHeyzap then shows without the IsAvailable check
        // that the combined methods use.
        Heyzap.HeyzapAds.Start(id, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
    }
    public void ShowHeyzap()
    {
        Heyzap.HZInterstitialAd.Show();
    }

    //*************unity*****************
    public void LoadUnityAd(string id)
    {
        // ShowUnityAd and the combined methods check IsReady on this SDK before showing.
        Advertisement.Initialize(id);
    }
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
