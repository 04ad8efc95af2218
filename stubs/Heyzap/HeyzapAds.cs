// Stand-in for the Heyzap SDK: no network. Starting with a publisher id makes an interstitial
// available, and a show logs it and leaves the next one available.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options) => started = !string.IsNullOrEmpty(publisherId);
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable() => HeyzapAds.started;

        public static void Show()
        {
            if (IsAvailable())
                Debug.Log("Heyzap: interstitial ad shown");
        }
    }
}
