// Stand-in for the AppLovin SDK: no network. Once started with a key, each preload or load makes
// one ad ready and each show uses it up. A shown rewarded ad is closed at once, and the SDK tells
// its listener object so by Unity's SendMessage, as the real one does.
using UnityEngine;

public static class AppLovin
{
    internal static string key, listener;
    internal static bool initialized, interstitial, rewarded;

    public static void SetSdkKey(string sdkKey) => key = sdkKey;
    public static void InitializeSdk() => initialized = !string.IsNullOrEmpty(key);
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void PreloadInterstitial() => interstitial = initialized;
    public static bool HasPreloadedInterstitial() => interstitial;

    public static void ShowInterstitial()
    {
        if (!interstitial)
            return;
        interstitial = false;
        Debug.Log("AppLovin: interstitial ad shown");
    }

    public static void LoadRewardedInterstitial() => rewarded = initialized;
    public static bool IsIncentInterstitialReady() => rewarded;

    public static void ShowRewardedInterstitial()
    {
        if (!rewarded)
            return;
        rewarded = false;
        Debug.Log("AppLovin: rewarded ad shown");
        GameObject listenerObject = listener == null ? null : GameObject.Find(listener);
        if (listenerObject)
            listenerObject.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
    }
}
