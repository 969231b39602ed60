// Stand-in for the ad network behind the plugin: it keeps what was created and loaded, makes no
// connection, and prints one line where an ad would be shown or hidden.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class AdNetworkStandIn : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		string unit, size, position;
		bool loaded;

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			unit = adUnitId;
			size = adSize.ToString ();
			this.position = position.ToString ();
		}

		public void CreateInterstitialAd (string adUnitId) => unit = adUnitId;

		public void LoadAd (AdRequest request) => loaded = true;

		public bool IsLoaded () => loaded;

		public void ShowBannerView () => Console.WriteLine ($"ad: banner {unit} {size} {position} shown");

		public void HideBannerView () => Console.WriteLine ($"ad: banner {unit} {size} {position} hidden");

		public void DestroyBannerView () => unit = null;

		public void ShowInterstitial () => Console.WriteLine ($"ad: interstitial {unit} shown");

		public void DestroyInterstitial () => unit = null;
	}
}
