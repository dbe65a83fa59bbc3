// Stand-in for the Google Mobile Ads plug-in, which no registry serves, with no ad server: a load
// succeeds when the ad unit id is set and fails when it is empty. Only the members that src/ calls.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height) {}
	}

	public enum AdPosition { Top, Bottom }

	// What the banner, interstitial and native views share: only a loaded ad is shown.
	public class AdView {
		private readonly string adUnitId;
		private bool loaded;
		public bool isShown { get; private set; }

		public AdView(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

		public bool IsLoaded() => loaded;

		public void Show() => isShown |= loaded;

		public void Hide() => isShown = false;

		public void Destroy() => isShown = loaded = false;
	}

	public class BannerView : AdView {
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) {}
	}

	public class InterstitialAd : AdView {
		public InterstitialAd(string adUnitId) : base(adUnitId) {}
	}

	public class NativeExpressAdView : AdView {
		public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) {}
	}

	public class Reward {}

	// One for the app: a shown video rewards at once and must be loaded again before the next show.
	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		private bool loaded;

		public void LoadAd(AdRequest request, string adUnitId) {
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (!loaded) OnAdFailedToLoad?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show() {
			if (!loaded) return;
			loaded = false;
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}
}
