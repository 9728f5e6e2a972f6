/*
 * Holds one banner and one interstitial in static fields shared by every scene. CreateBanner and
 * RequestInterstitial each replace the stored ad with a new one and start its load; ShowBanner and
 * HideBanner do nothing before CreateBanner, and ShowInterstitial shows only an ad that reports
 * itself loaded.
 */
using GoogleMobileAds.Api;

/// <summary>
/// Keeps the game's one banner and one interstitial for every scene.
/// </summary>
public static class GoogleMobileAdsScript {
	private const string BANNER_ID = "banner-ad-unit";
	private const string INTERSTITIAL_ID = "interstitial-ad-unit";
	private static BannerView bannerView;
	private static InterstitialAd interstitial;

	public static void CreateBanner() {
		bannerView = new BannerView(BANNER_ID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowBanner() {
		if (bannerView != null) {
			bannerView.Show();
		}
	}

	public static void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public static void RequestInterstitial() {
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowInterstitial() {
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
}
