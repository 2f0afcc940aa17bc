public class UtilityAds {
	/// <summary>
	/// Shows an interstitial through the cross promotion, which picks its own ad or AdMob.
	/// </summary>
	public static void ShowAds () {
		CrossPromotion.cp.ShowInterstitial ();
	}
}
