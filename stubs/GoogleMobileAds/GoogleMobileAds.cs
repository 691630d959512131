// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api) and the GoogleMobileAdsDemoScript glue:
// requests fill at once unless Offline; each show prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // One filled ad request for an ad unit.
    public class AdRequest
    {
        public readonly string AdUnitId;

        public AdRequest(string adUnitId)
        {
            AdUnitId = adUnitId;
        }
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    // While true, requests do not fill (no network).
    public static bool Offline;

    // The reward result of a shown rewarded video.
    public static event Action<bool> VideoDone;

    private GoogleMobileAds.Api.AdRequest banner;
    private GoogleMobileAds.Api.AdRequest interstitial;
    private GoogleMobileAds.Api.AdRequest rewardedVideo;

    private static GoogleMobileAds.Api.AdRequest Request(string adUnitId)
    {
        return Offline ? null : new GoogleMobileAds.Api.AdRequest(adUnitId);
    }

    public void RequestBanner(string adUnitId)
    {
        banner = Request(adUnitId);
    }

    public bool IsBannerLoaded()
    {
        return banner != null;
    }

    public void ShowBanner()
    {
        if (banner != null)
            Debug.Log("Ad: banner " + banner.AdUnitId + " shown");
    }

    public void HideBanner()
    {
        if (banner != null)
            Debug.Log("Ad: banner " + banner.AdUnitId + " hidden");
    }

    public void RequestInterstitial(string adUnitId)
    {
        interstitial = Request(adUnitId);
    }

    public bool IsInterstitialReady()
    {
        return interstitial != null;
    }

    // Shows the loaded interstitial, which uses it up, then requests the next one for the same ad unit.
    public void ShowInterstitial()
    {
        if (interstitial == null)
        {
            Debug.Log("Ad: no interstitial to show");
            return;
        }
        string adUnitId = interstitial.AdUnitId;
        interstitial = null;
        Debug.Log("Ad: interstitial " + adUnitId + " shown");
        RequestInterstitial(adUnitId);
    }

    public void RequestRewardedVideo(string adUnitId)
    {
        rewardedVideo = Request(adUnitId);
    }

    public bool checkIsVideoLoaded()
    {
        return rewardedVideo != null;
    }

    // Shows the loaded rewarded video to its end: VideoDone(true), then the next one is requested.
    // With none loaded there is no reward: VideoDone(false).
    public void ShowRewardedVideo()
    {
        if (rewardedVideo == null)
        {
            Debug.Log("Ad: no rewarded video to show");
            if (VideoDone != null)
                VideoDone(false);
            return;
        }
        string adUnitId = rewardedVideo.AdUnitId;
        rewardedVideo = null;
        Debug.Log("Ad: rewarded video " + adUnitId + " shown");
        if (VideoDone != null)
            VideoDone(true);
        RequestRewardedVideo(adUnitId);
    }
}
