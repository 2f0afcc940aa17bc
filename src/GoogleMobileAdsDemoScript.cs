using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The AdMob component on the object named "AdMob": one interstitial, requested again after each
/// show, and a banner. isAdmobIntLoading follows the interstitial's load; isAdMobBannerShowing marks
/// the banner as the one in use, so hiding it while an own interstitial covers the screen leaves it.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript adMob;
	public string interstitialAdUnitId, bannerAdUnitId;
	public InterstitialAd interstitial;
	internal BannerView bannerView;

	void Awake () {
		adMob = this;
		RequestInterstitial ();
	}

	public void RequestInterstitial () {
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (interstitialAdUnitId);
		interstitial.OnAdLoaded += (sender, args) => AppControllerAds.isAdmobIntLoading = false;
		interstitial.OnAdFailedToLoad += (sender, args) => AppControllerAds.isAdmobIntLoading = false;
		AppControllerAds.isAdmobIntLoading = true;
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}

	public void ShowAdmobBanner () {
		if (bannerView == null) {
			bannerView = new BannerView (bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd (new AdRequest.Builder ().Build ());
		}
		bannerView.Show ();
		AppControllerAds.isAdMobBannerShowing = true;
	}

	public void HideAdmobBanner () {
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}
}
