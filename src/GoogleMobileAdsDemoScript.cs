using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the banner and interstitial ads on pause and on the result screens; the ads are made and
/// loaded on first use, since the callers may come before this script's Start.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	private BannerView banner;
	private InterstitialAd interstitial;

	void Request_ads () {
		if (banner == null) {
			banner = new BannerView ("banner_ad_unit", AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd (new AdRequest ());
			interstitial = new InterstitialAd ("interstitial_ad_unit");
			interstitial.LoadAd (new AdRequest ());
		}
	}

	public void Methods_outside () {
		Request_ads ();
		banner.Show ();
		if (interstitial.IsLoaded ())
			interstitial.Show ();
	}

	public void Methods_hide () {
		Request_ads ();
		banner.Hide ();
	}
}
