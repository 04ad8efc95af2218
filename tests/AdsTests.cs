/*
 * Checks the ad scripts against stubbed ad networks. Each test builds scene 2 through Host.Load
 * with LevelScene.Ads, optionally blanking some ids, then captures what a show call writes through
 * Debug.Log with Host.Log. An empty log means no ad was shown. Host.Load resets the engine, so a
 * test can call Started again to get a fresh manager with a different set of blanked ids. The
 * expected strings pin down the network order of each fallback method and the size and placement
 * text of banners and native ads.
 */
using System;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Host;

public class AdsTests
{
    /// <summary>A scene with the ad manager and AdInitialization, the named ids left blank.</summary>
    static AdsManagerLhr Started(params string[] blank)
    {
        Load(2, () => LevelScene.Ads(blank));
        return AdsManagerLhr.Instace;
    }

    [Fact]
    public void StartUpCopiesTheIdsStartsEveryNetworkAndKeepsOneManager()
    {
        // Time is stopped inside the build, before the first frame, so the assertion below shows
        // that start-up sets the scale back to 1.
        Load(2, () => { LevelScene.Ads(); Time.timeScale = 0; });
        Assert.Equal(new[] { "YOUR_BANNERID", "YOUR_NATIVESMALLID", "YOUR_NATIVELARGE1", "YOUR_NATIVELARGE2" },
            new[] { AdInitialization.bannerId, AdInitialization.smallnativeId, AdInitialization.largenativeId1, AdInitialization.largenatuveId2 });
        Assert.Equal(1, Time.timeScale);
        Assert.True(HZInterstitialAd.IsAvailable() && Advertisement.IsReady());
        Assert.True(AppLovin.HasPreloadedInterstitial() && AppLovin.IsIncentInterstitialReady());
        AdsManagerLhr first = AdsManagerLhr.Instace;
        // No id is blank in this scene, so AdMob is expected to have its interstitial ready.
        Assert.Equal("AdMob: interstitial ad YOUR_INTERSTITIALID shown", Log(first.ShowInterstitial));

        AdsManagerLhr second = null;
        // Scene 3 is registered without Engine.Reset, so the first manager is still alive when
        // LoadLevel clears the scene for it.
        Engine.Scenes[3] = () => second = LevelScene.Add<AdsManagerLhr>("AdsManager");
        Application.LoadLevel(3);
        // LoadLevel only acts at the start of the next frame, so a frame must run before the
        // checks.
        Engine.Frame();
        // The bool conversion is false for a destroyed object: the second manager is gone, while
        // the first was kept on load and is still Instace.
        Assert.False(second);
        Assert.True(first);
        Assert.Same(first, AdsManagerLhr.Instace);
    }

    [Fact]
    public void FallbacksShowTheFirstNetworkInTheirOrder()
    {
        // With every network ready, each fallback method shows the first network its name lists.
        AdsManagerLhr ads = Started();
        Assert.Equal("Unity Ads: video ad shown", Log(ads.ShowUnityHeyzapAppLovinAdmob));
        Assert.Equal("Heyzap: interstitial ad shown", Log(ads.ShowHeyzapAdmobUnityApplovin));
        Assert.Equal("Unity Ads: video ad shown", Log(ads.ShowUnityAdmobAppLovin));
    }

    [Fact]
    public void FallbacksPassOverAFirstNetworkWithNothingReady()
    {
        // A blank Unity id leaves Unity Ads with nothing ready, so each method moves on to the
        // next network in its order.
        AdsManagerLhr ads = Started("UnityId");
        Assert.Equal("Heyzap: interstitial ad shown", Log(ads.ShowUnityHeyzapAppLovinAdmob));
        Assert.Equal("AdMob: interstitial ad YOUR_INTERSTITIALID shown", Log(ads.ShowUnityAdmobAppLovin));
        // Started resets the scene, so only the Heyzap id is blank from here on.
        ads = Started("HeyzapId");
        Assert.Equal("AdMob: interstitial ad YOUR_INTERSTITIALID shown", Log(ads.ShowHeyzapAdmobUnityApplovin));
    }

    [Fact]
    public void EachNetworkShowsItsOwnAdAndNothingWhenNothingIsReady()
    {
        AdsManagerLhr ads = Started();
        Assert.Equal("Unity Ads: video ad shown", Log(ads.ShowUnityAd));
        Assert.Equal("Heyzap: interstitial ad shown", Log(ads.ShowHeyzap));
        Assert.Equal("AdMob: interstitial ad YOUR_INTERSTITIALID shown", Log(ads.ShowInterstitial));
        Assert.Equal("AppLovin: interstitial ad shown", Log(ads.ShowAppLovin));
        // A second call still shows an ad, so one interstitial show leaves AppLovin ready again.
        Assert.Equal("AppLovin: interstitial ad shown", Log(ads.ShowAppLovin));
        Assert.Equal("AppLovin: rewarded ad shown", Log(ads.ShowRewardAppLovin));

        // With all four ids blank, every single-network show writes nothing.
        ads = Started("HeyzapId", "UnityId", "InterstitialId", "AppLovinSdkKey");
        foreach (Action show in new Action[] { ads.ShowUnityAd, ads.ShowHeyzap, ads.ShowInterstitial, ads.ShowAppLovin, ads.ShowRewardAppLovin })
            Assert.Equal("", Log(show));
    }

    [Fact]
    public void BannersShowAtTopAndBottom()
    {
        AdsManagerLhr ads = Started();
        // The string argument is the banner id, and it is logged with the fixed 320x50 size.
        Assert.Equal("AdMob: banner b1 320x50 shown at Top", Log(() => ads.ShowBannerAtTop("b1")));
        Assert.Equal("AdMob: banner b2 320x50 shown at Bottom", Log(() => ads.ShowBannerAtBottom("b2")));
    }

    [Fact]
    public void NativeAdsShowAtTheirPlaceAndGo()
    {
        AdsManagerLhr ads = Started();
        // Each row pairs a show with its destroy, plus the size and position text both log lines
        // must carry.
        var natives = new (Action<string> show, Action destroy, string size, string at)[]
        {
            (ads.ShowNativeSmallTopCentre, ads.DestroyNativeSmallTopCentre, "280x80", "Top"),
            (ads.ShowNativeSmallTopLeft, ads.DestroyNativeSmallTopLeft, "280x80", "TopLeft"),
            (ads.ShowNativeSmallTopRight, ads.DestroyNativeSmallTopRight, "280x80", "TopRight"),
            (ads.ShowNativeLargeTopLeft, ads.DestroyNativeLargeTopLeft, "280x250", "TopLeft"),
            (ads.ShowNativeLargeTopRight, ads.DestroyNativeLargeTopRight, "280x250", "TopRight"),
            (ads.ShowNativeLargeBottomLeft, ads.DestroyNativeLargeBottomLeft, "280x250", "BottomLeft"),
            (ads.ShowNativeLargeBottomRight, ads.DestroyNativeLargeBottomRight, "280x250", "BottomRight"),
        };
        foreach (var native in natives)
        {
            Assert.Equal("AdMob: native ad n " + native.size + " shown at " + native.at, Log(() => native.show("n")));
            Assert.Equal("AdMob: native ad n at " + native.at + " destroyed", Log(native.destroy));
        }
    }

    [Fact]
    public void AppLovinEventsLoadTheNextRewardedAdAndReadTheReward()
    {
        AdsManagerLhr ads = Started();
        ads.ShowRewardAppLovin();
        // After a rewarded ad is shown, another rewarded ad is reported ready.
        Assert.True(AppLovin.IsIncentInterstitialReady());

        // The amount between the bars must parse as a number. A non-numeric amount throws
        // FormatException, and SendMessage passes it on.
        ads.gameObject.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO|10|coins");
        Assert.Throws<FormatException>(() => ads.gameObject.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO|ten|coins"));
    }

    [Fact]
    public void DemoShowButtonsShowEachAd()
    {
        DemoShow demo = null;
        // DemoShow runs beside the ad scene, and its actions go through the same networks with the
        // scene's ids.
        Load(2, () => { LevelScene.Ads(); demo = LevelScene.Add<DemoShow>("DemoShow"); });
        Assert.Equal("Heyzap: interstitial ad shown", Log(demo.ShowHeyzap));
        Assert.Equal("AppLovin: interstitial ad shown", Log(demo.ShowAppLovin));
        Assert.Equal("AppLovin: rewarded ad shown", Log(demo.ShowRewardAppLovin));
        Assert.Equal("Unity Ads: video ad shown", Log(demo.ShowUnityAd));
        Assert.Equal("AdMob: interstitial ad YOUR_INTERSTITIALID shown", Log(demo.ShowInterstitial));
        Assert.Equal("AdMob: banner YOUR_BANNERID 320x50 shown at Bottom", Log(demo.ShowBanner));
        Assert.Equal("AdMob: native ad YOUR_NATIVESMALLID 280x80 shown at Top", Log(demo.ShowNativeSmall));
    }

    [Fact]
    public void AdTestStartsEveryNetworkAndShowsEach()
    {
        AdTest test = null;
        // AdTest runs without LevelScene.Ads. Its start-up output is captured because Host.Load
        // runs the first frame inside the logged action.
        string started = Log(() => Load(2, () => test = LevelScene.Add<AdTest>("AdTest")));
        Assert.Equal("AdMob: banner YOUR_ADMOB_BANNER_AD_UNIT_ID 320x50 shown at Top" + Environment.NewLine
            + "AdMob: native ad YOUR_ADMOB_NATIVE_AD_UNIT_ID 280x250 shown at Top", started);
        Assert.Equal("Unity Ads: video ad shown", Log(test.ShowUnity));
        Assert.Equal("Heyzap: interstitial ad shown", Log(test.ShowHeyzap));
        Assert.Equal("AppLovin: interstitial ad shown", Log(test.ShowApplovin));
        Assert.Equal("AppLovin: rewarded ad shown", Log(test.ShowRewardAppLovin));
        // As with the manager, a rewarded show leaves another rewarded ad ready.
        Assert.True(AppLovin.IsIncentInterstitialReady());
        Assert.Equal("AdMob: interstitial ad YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown", Log(test.ShowInterstitial));
        Assert.Equal("AdMob: banner YOUR_ADMOB_BANNER_AD_UNIT_ID 320x50 shown at Top", Log(test.ShowBanner));
        Assert.Equal("AdMob: native ad YOUR_ADMOB_NATIVE_AD_UNIT_ID 280x250 shown at Top", Log(test.ShowNativeAd));
    }
}
