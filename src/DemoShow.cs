/*
 * Gives UI buttons one public method per ad type, each forwarding to the AdsManagerLhr singleton.
 * The banner and small native calls pass ids that AdInitialization stores statically in its Awake,
 * so that object must have woken first.
 */
using UnityEngine;

public class DemoShow : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }
    public void ShowHeyzap()
    {
        AdsManagerLhr.Instace.ShowHeyzap();
    }
    public void ShowAppLovin()
    {
        AdsManagerLhr.Instace.ShowAppLovin();
    }
    public void ShowRewardAppLovin()
    {
        AdsManagerLhr.Instace.ShowRewardAppLovin();
    }
    public void ShowUnityAd()
    {
        AdsManagerLhr.Instace.ShowUnityAd();
    }
    public void ShowInterstitial()
    {
        AdsManagerLhr.Instace.ShowInterstitial();
    }
    public void ShowBanner()
    {

        AdsManagerLhr.Instace.ShowBannerAtBottom(AdInitialization.bannerId);
    }
    public void ShowNativeSmall()
    {
        AdsManagerLhr.Instace.ShowNativeSmallTopCentre(AdInitialization.smallnativeId);
    }
}
