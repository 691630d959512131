using UnityEngine;

/// <summary>
/// The game's ad manager, on the banner prefab that HomeScene creates once per run and keeps
/// across scene loads. Asks the ad service for a banner, an interstitial and a rewarded video,
/// with the unit ids from MostUsedMethod; nothing is asked or shown once ads are removed or off.
/// </summary>
public class Ads_Script : MonoBehaviour {

	public static Ads_Script current;
	/// <summary>
	/// True while a banner is loaded; BannerAdjustment and GemsPanelAdjustment make room for it.
	/// </summary>
	public static bool IsBanner_Loaded;
	/// <summary>
	/// True once the banner is on screen; PaintPanelAnimation moves its panel for it.
	/// </summary>
	public static bool Banner_Shown;

	public GoogleMobileAdsDemoScript ads;

	void Awake () {
		current = this;
		ads = GetComponent<GoogleMobileAdsDemoScript>();
		if (ads == null)
			ads = gameObject.AddComponent<GoogleMobileAdsDemoScript>();
	}

	void Start () {
		if (!AdsAllowed())
			return;
		ads.RequestBanner(MostUsedMethod.Instance.getAdmobBannerId());
		ads.RequestInterstitial(MostUsedMethod.Instance.getAdmobInterId());
		ads.RequestRewardedVideo(MostUsedMethod.Instance.getAdmobVideoId());
	}

	/// <summary>
	/// The banner flags follow the service: the banner shows once it has loaded, and goes away
	/// when ads are removed.
	/// </summary>
	void Update () {
		if (!AdsAllowed()) {
			if (Banner_Shown)
				ads.HideBanner();
			IsBanner_Loaded = false;
			Banner_Shown = false;
			return;
		}
		IsBanner_Loaded = ads.IsBannerLoaded();
		if (IsBanner_Loaded && !Banner_Shown) {
			ads.ShowBanner();
			Banner_Shown = true;
		}
	}

	bool AdsAllowed()
	{
		return GlobalValues.removeAds != 1 && GlobalValues.isAdsOn;
	}

	public bool IsInterReady()
	{
		return AdsAllowed() && ads.IsInterstitialReady();
	}

	/// <summary>
	/// Shows the interstitial when one is ready (the service then loads the next one).
	/// </summary>
	public void ShowFullScreenAd()
	{
		if (IsInterReady())
			ads.ShowInterstitial();
	}

	/// <summary>
	/// Shows the rewarded video; with none loaded, the interstitial instead. The service reports
	/// the reward through GoogleMobileAdsDemoScript.VideoDone: true after a video, false when
	/// there was none.
	/// </summary>
	public void ShowRewardedVideoAd()
	{
		if (!AdsAllowed())
			return;
		if (!ads.checkIsVideoLoaded())
			ShowFullScreenAd();
		ads.ShowRewardedVideo();
	}
}
