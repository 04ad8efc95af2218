/*
 * Starts Heyzap, Unity Ads and AppLovin in Start and requests an AdMob banner, interstitial and
 * native ad, keeping the AdMob objects in fields that the public Show methods use later. The
 * Unity, AppLovin and AdMob interstitial Show methods first check their network's readiness and do
 * nothing if it is not ready. The banner, native and Heyzap methods show without a check. AppLovin
 * reports back through onAppLovinEventReceived, which it reaches by this GameObject's name, and
 * that handler reloads the rewarded ad once it is closed.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdTest : MonoBehaviour
{
    /// <summary>
    /// This is created by RequestNativeExpressAdView in Start, so Start must have run before
    /// ShowNativeAd is called.
    /// </summary>
    private NativeExpressAdView nativeExpressAdView;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    // Use this for initialization
    void Start()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        RequestBanner();
        RequestInterstitial();
        RequestNativeExpressAdView();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        // AppLovin callbacks are sent to the GameObject with this name and arrive in
        // onAppLovinEventReceived, so the object's name at this call decides where events go.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    public void ShowRewardAppLovin()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }
    

    public void ShowApplovin()
    {

        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial(); //You can preload ad after you show ad
            
        }
    }

    /// <summary>
    /// Routes AppLovin events by substring. A reward event carries fields split on '|', with the
    /// amount at index 1 and the currency at index 2. For example, "REWARDAPPROVEDINFO|10|coins"
    /// parses to 10.0 and "coins".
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

    public void ShowUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void ShowInterstitial()
    {
        // IsLoaded keeps Show from being called before AdMob has finished loading the
        // interstitial.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }
    public void ShowBanner()
    {
        this.bannerView.Show();
    }
    public void ShowNativeAd()
    {
        this.nativeExpressAdView.Show();
    }

    public void ShowHeyzap()
    {
        Heyzap.HZInterstitialAd.Show();
    }


    private void RequestNativeExpressAdView()
    {
        string adUnitId = "YOUR_ADMOB_NATIVE_AD_UNIT_ID";

        // The native view is 280 wide and 250 high, placed at the top of the screen.
        AdSize adSize = new AdSize(280, 250);
        this.nativeExpressAdView = new NativeExpressAdView(adUnitId,
                                              adSize,
                                              AdPosition.Top);
        // Load a native ad.
        this.nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());

    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        // Create a 320x50 banner at the top of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);
    }


    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }

}
