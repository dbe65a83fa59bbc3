/*
 * Checks AdsManager against the ad classes here, where a load succeeds with a set ad unit id and
 * fails with an empty one. Each test starts from a fresh scene with the static instance cleared.
 * Ad reads a private ad field by reflection.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests {
	private AdsManager ads;

	public AdsTests() {
		AdsManager.instance = null;
		ads = new GameScene().ads;
	}

	private AdView Ad(string field) => (AdView)GameScene.Get(ads, field);

	[Fact]
	public void TestModeLoadsEachKindAndTheFirstManagerStays() {
		Assert.StartsWith("ca-app-pub-3940256099942544/", ads.videoAdUnitId);
		Assert.True(Ad("bannerViewTop").IsLoaded() && Ad("interstitial").IsLoaded() && ads.IsVideoAvailable());
		ads.ShowNativeAd();
		Assert.True(Ad("nativeExpressAdView").isShown);
		GameScene next = new GameScene();
		// LoadScene destroys every object that DontDestroyOnLoad did not keep. The first manager's
		// object surviving shows it was kept; the later copy's object was destroyed.
		Assert.True(AdsManager.instance == ads && ads.gameObject != null);
		Assert.True(next.ads.gameObject == null);
	}

	[Fact]
	public void BannerAndNativeShowAndHideAndAnInterstitialIsRenewed() {
		ads.ShowTopBanner();
		Assert.True(Ad("bannerViewTop").isShown);
		ads.HideTopBAnner();
		Assert.False(Ad("bannerViewTop").isShown);
		ads.ShowNativeAd();
		AdView native = Ad("nativeExpressAdView");
		ads.HideNativeAd();
		Assert.False(native.isShown);
		AdView interstitial = Ad("interstitial");
		ads.ShowInterestitial();
		Assert.True(interstitial.isShown);
		Assert.True(Ad("interstitial") != interstitial && Ad("interstitial").IsLoaded());
	}

	[Fact]
	public void AKindNotEnabledIsNeverCreatedOrShown() {
		GameObject other = new GameObject("AdsManager");
		ads = other.AddComponent<AdsManager>();
		ads.enableBanner = ads.enableInterstitial = ads.enableVideoAd = false;
		// This object is in no scene list, so only Start is sent, by hand, after the flags are
		// cleared.
		other.SendMessage("Start");
		ads.ShowTopBanner();
		ads.ShowInterestitial();
		ads.ShowNativeAd();
		ads.ShowVideoAd(null, null);
		Assert.False(ads.IsVideoAvailable());
		Assert.All(new[] { "bannerViewTop", "interstitial", "nativeExpressAdView", "rewardBasedVideo" }, field => Assert.Null(GameScene.Get(ads, field)));
	}

	[Fact]
	public void OneRewardCallsTheCallbackOnceAfterReloads() {
		int rewards = 0;
		ads.CreateRewardedVideoAds();
		ads.CreateRewardedVideoAds();
		ads.ShowVideoAd(() => rewards++, null);
		Assert.Equal(1, rewards);
		Assert.True(ads.IsVideoAvailable());
	}

	[Fact]
	public void AFailedVideoLoadCallsTheStoredFailedCallback() {
		int failures = 0;
		// With an empty id every video load fails; after two shows and a reload, the failed
		// callback must have run once.
		ads.videoAdUnitId = "";
		ads.ShowVideoAd(null, () => failures++);
		ads.ShowVideoAd(null, () => failures++);
		ads.CreateRewardedVideoAds();
		Assert.Equal(1, failures);
		Assert.False(ads.IsVideoAvailable());
	}
}
