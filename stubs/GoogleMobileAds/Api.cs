// Stand-in for the Google Mobile Ads (AdMob) SDK: no network. A load with an ad unit id makes the
// ad ready; banners and native ads show as soon as they load, as the real ones do, and every show
// logs the kind of ad, its id, size and position.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString() => width + "x" + height;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class CustomNativeTemplateAd { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
                Debug.Log("AdMob: interstitial ad " + adUnitId + " shown");
        }
    }

    /// <summary>What banners and native ads share in this stand-in.</summary>
    public abstract class AdView
    {
        readonly string adUnitId, kind;
        readonly AdSize adSize;
        readonly AdPosition position;
        bool loaded;

        protected AdView(string kind, string adUnitId, AdSize adSize, AdPosition position)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            Show();
        }

        public void Show()
        {
            if (loaded)
                Debug.Log("AdMob: " + kind + " " + adUnitId + " " + adSize + " shown at " + position);
        }

        public void Destroy()
        {
            if (loaded)
                Debug.Log("AdMob: " + kind + " " + adUnitId + " at " + position + " destroyed");
            loaded = false;
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId, adSize, position) { }
    }

    public class NativeExpressAdView : AdView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native ad", adUnitId, adSize, position) { }
    }
}
