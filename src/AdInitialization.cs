/*
 * Copies the inspector-set ad ids into static fields in Awake so other scripts can read them. In
 * Start it resets the time scale and passes the network ids to the AdsManagerLhr singleton, which
 * starts each network and preloads an interstitial and a rewarded ad.
 */
using UnityEngine;

public class AdInitialization : MonoBehaviour
{
    [SerializeField]
    private string HeyzapId;
    [SerializeField]
    private string UnityId;
    [SerializeField]
    private string InterstitialId;
    [SerializeField]
    private string BannerId;
    [SerializeField]
    private string NativeSmallId;
    [SerializeField]
    private string NativeLarge1;
    [SerializeField]
    private string NativeLarge2;
    [SerializeField]
    private string AppLovinSdkKey;
    public static string bannerId;
    public static string smallnativeId;
    public static string largenativeId1;
    public static string largenatuveId2;

    /// <summary>
    /// Awake runs before any Start in the scene, so scripts that read the static ids later, such as
    /// DemoShow, get the inspector values.
    /// </summary>
    void Awake()
    {
        bannerId = BannerId;
        smallnativeId = NativeSmallId;
        largenativeId1 = NativeLarge1;
        largenatuveId2 = NativeLarge2;
    }
    void Start()
    {
        Time.timeScale = 1;
        AdsManagerLhr.Instace.LoadHeyzap(HeyzapId);
        AdsManagerLhr.Instace.LoadUnityAd(UnityId);
        AdsManagerLhr.Instace.LoadInterstitial(InterstitialId);
        AdsManagerLhr.Instace.LoadAppLovin(AppLovinSdkKey);
        AdsManagerLhr.Instace.LoadRewardAppLovin();
    }
}
