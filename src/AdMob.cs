/*
 * Loads one rewarded video at Awake when useRewardBasedVideo is set, and keeps the component in
 * the static Instance. ShowVideoBanner plays the video only once it has loaded. The ad client
 * reports back through the IAdListener methods. FireAdClosed turns a finished video into the
 * static OnRewardedVideoShown event, then requests the next video.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The game's link to the ad network: loads the rewarded video and tells when it has been shown
/// </summary>

public class AdMob : MonoBehaviour, IAdListener {

    public delegate void RVShownEvent();
    public static event RVShownEvent OnRewardedVideoShown;

    // static instance
    public static AdMob Instance;

    public bool useRewardBasedVideo = true;
    public string videoAdUnitId;

    private IGoogleMobileAdsInterstitialClient videoClient;

    void Awake () {
        Instance = this;
        if (useRewardBasedVideo)
        {
            videoClient = new StandInAdClient(this);
            videoClient.CreateInterstitialAd(videoAdUnitId);
            videoClient.LoadAd(new AdRequest());
        }
    }

    public void ShowVideoBanner()
    {
        // videoClient stays null when the flag was off at Awake, so in that case this path can
        // only log the warning.
        if (videoClient != null && videoClient.IsLoaded())
            videoClient.ShowInterstitial();
        else
            Debug.LogWarning("Rewarded video is not loaded!");
    }

    public void FireAdLoaded()
    {
        Debug.Log("Rewarded video loaded");
    }

    public void FireAdFailedToLoad(string message)
    {
        Debug.LogWarning("Rewarded video failed to load: " + message);
    }

    public void FireAdOpened() { }

    public void FireAdClosing() { }

    public void FireAdClosed()
    {
        if (OnRewardedVideoShown != null)
            OnRewardedVideoShown();
        videoClient.LoadAd(new AdRequest());
    }

    public void FireAdLeftApplication() { }
}
