using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Persistent singleton that creates, shows and hides the banner, interstitial, native and rewarded
/// video ads.
/// </summary>
public class AdsManager : MonoBehaviour {

	// singleton
	public static AdsManager instance;

	//count AdFailedToLoad
	[HideInInspector]
	public int failCount=0;
	public int VideoAdsfailCount=0;
	//if testMode is true then no need to change Ad ids. Admob provides dummy ads
	public bool testMode;

	//****************ids*******************//
	// ************banner
	[Space(10)]
	public string bannerAdUnitId;
	const string bannerAdUnitIDConst = "ca-app-pub-3940256099942544/6300978111";
	// *************interstitial
	public string interstitialAdUnitId;
	const string interstitialAdUnitIdConst = "ca-app-pub-3940256099942544/1033173712";
	// *************native
	public string nativeAdUnitId;
	const string nativeAdUnitIdConst = "ca-app-pub-3940256099942544/2247696110";
	// *************video
	public string videoAdUnitId;
	const string videoAdUnitIdConst = "ca-app-pub-3940256099942544/5224354917";
	// ************************

	// if banner ad should be enabled or not
	[Space(10)]
	public bool enableBanner = true;
	// if Interestitial ad should be enabled or not
	public bool enableInterstitial = true;
	// if Native ad should be enabled or not
	public bool enableNative;
	// if Video ad should be enabled or not
	public bool enableVideoAd = true;

	//Banner view
	BannerView bannerViewTop;
	//Interstitial view
	InterstitialAd interstitial;
	//NativeExpressAd view
	NativeExpressAdView nativeExpressAdView;
	//Video view
	RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// The first instance survives scene loads; any later copy destroys its own GameObject, so the
	/// inspector settings of the first one win.
	/// </summary>
	void Awake() {
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start() {
		// set the banner adunitid to const values if testMode is true
		if (testMode) {
			bannerAdUnitId = bannerAdUnitIDConst;
			interstitialAdUnitId = interstitialAdUnitIdConst;
			nativeAdUnitId = nativeAdUnitIdConst;
			videoAdUnitId = videoAdUnitIdConst;
		}

		// set the fail count to 0
		failCount = 0;
		VideoAdsfailCount = 0;

		//Create banner if isBanner is true
		if (enableBanner) {
			CreatBannerAds();
		}

		//Create interstitial request if isInterstitial is true
		if (enableInterstitial) {
			CreatInterestitialAds();
		}

		//Create native request if enableNative is true
		if (enableNative) {
			CreatNativeAds();
		}

		//Create video request if enableVideoAd is true
		if (enableVideoAd) {
			CreateRewardedVideoAds();
		}

		// hide banner
		HideTopBAnner();
		HideNativeAd();

	}

	//Create banner request
	public void CreatBannerAds() {
		//Create
		bannerViewTop = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Top);
		//Build request
		AdRequest request = new AdRequest.Builder().Build();

		//Load
		bannerViewTop.LoadAd(request);
	}

	/// <summary>
	/// Each call replaces the field with a new interstitial and a new request.
	/// </summary>
	public void CreatInterestitialAds() {
		//Create
		interstitial = new InterstitialAd(interstitialAdUnitId);
		//Build requet
		AdRequest request = new AdRequest.Builder().Build();

		//Load
		interstitial.LoadAd(request);
	}

	public void CreatNativeAds() {
		//Create
		nativeExpressAdView = new NativeExpressAdView(nativeAdUnitId, new AdSize(320, 150), AdPosition.Bottom);
		//Build requet
		AdRequest request = new AdRequest.Builder().Build();

		//Load
		nativeExpressAdView.LoadAd(request);
	}


	//####VIDEO
	public void CreateRewardedVideoAds() {
		// Get singleton reward based video ad reference.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Create empty video ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the rewarded video ad with the request.
		rewardBasedVideo.LoadAd(request, videoAdUnitId);
		// RewardBasedVideoAd.Instance is shared, so without this flag every reload would subscribe
		// the handlers again and one reward would invoke the callback several times.
		if (!rewardBasedEventHandlersSet) {
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedEventHandlersSet = true;
		}
	}

	// Called when an ad request failed to load.
	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args) {
		Debug.Log("Failed To Load!");
		// This uses whatever callback the latest ShowVideoAd stored, and does nothing before the
		// first one or after one that showed a video.
		if (rewardFailedAction != null) {
			rewardFailedAction.Invoke();
		}
	}
	// Called when the user should be rewarded for watching a video.
	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
		Debug.Log("Rewarded!");
		if (rewardAction!=null) {
			rewardAction.Invoke();
		}
	}

	//Show Top BAnner
	public void ShowTopBanner() {
		if (enableBanner) {
			//Show
			bannerViewTop.Show();
		}
	}

	//Hide Top BAnner
	public void HideTopBAnner() {
		if (enableBanner) {
			//Hide
			bannerViewTop.Hide();
		}
	}

	//Interstitial
	//Show Interstitial
	public void ShowInterestitial() {
		// A new interstitial is requested after every call, shown or not, so the next call has one
		// loading.
		if (enableInterstitial) {
			if (interstitial.IsLoaded()) {
				interstitial.Show();
			}
			CreatInterestitialAds();
		}
	}

	//Native
	//Show Native
	public void ShowNativeAd() {
		// HideNativeAd destroys the view, so it is rebuilt and reloaded on every show.
		if (enableNative) {
			//Load
			CreatNativeAds();
			//Show
			nativeExpressAdView.Show();
		}
	}

	//Hide Native
	public void HideNativeAd() {
		if (enableNative) {
			//Hide
			nativeExpressAdView.Destroy();
		}
	}

	//Check video available
	public bool IsVideoAvailable() {
		// This returns false whenever video ads are disabled, even if one was loaded earlier.
		if (enableVideoAd) {
			if (rewardBasedVideo.IsLoaded()) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	private System.Action rewardAction = null;
	private System.Action rewardFailedAction = null;
	//Show and load video
	public void ShowVideoAd(System.Action callback,System.Action failedCallback) {
		if (enableVideoAd) {
			rewardAction = callback;
			rewardFailedAction = failedCallback;
			if (rewardBasedVideo.IsLoaded()) {
				rewardBasedVideo.Show();
				rewardFailedAction = null;
				// The next video starts loading right after Show, so a later call can play again.
				CreateRewardedVideoAds();
			}
		}
	}

	private bool rewardBasedEventHandlersSet = false;


}
