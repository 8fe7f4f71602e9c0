using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// One in every scene; instance is set in Awake, before any Start. Every ad goes through the
/// Advertisement service.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public string rateUsUrl;
    public string moreAppsUrl;

    void Awake()
    {
        instance = this;
    }

    void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void ShowChartBoost()
    {
        ShowAd();
    }

    public void ShowAppLovin()
    {
        ShowAd();
    }

    public void ShowInterstitial()
    {
        ShowAd();
    }

    // No banner is ever shown, so there is none to hide.
    public void HideBanner()
    {
    }

    public void ShowRewardedVideo()
    {
        ShowAd();
    }

    public bool CheckRewardedVideoIsAvailable()
    {
        return Advertisement.IsReady();
    }

    public void RateUs()
    {
        Application.OpenURL(rateUsUrl);
    }

    public void MoreApps()
    {
        Application.OpenURL(moreAppsUrl);
    }
}
