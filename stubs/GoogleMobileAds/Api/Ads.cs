// Stand-in for the ad plugin's AdSize, AdRequest, BannerView and InterstitialAd, with only the members
// the game calls; each hands on to a platform client, here the ad network's stand-in.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);

		public int Width { get; }
		public int Height { get; }

		public AdSize (int width, int height)
		{
			Width = width;
			Height = height;
		}

		public override string ToString () => Width + "x" + Height;
	}

	public class AdRequest
	{
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new AdNetworkStandIn ();

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) => client.CreateBannerView (adUnitId, adSize, position);

		public void LoadAd (AdRequest request) => client.LoadAd (request);

		public void Show () => client.ShowBannerView ();

		public void Hide () => client.HideBannerView ();
	}

	public class InterstitialAd
	{
		readonly IGoogleMobileAdsInterstitialClient client = new AdNetworkStandIn ();

		public InterstitialAd (string adUnitId) => client.CreateInterstitialAd (adUnitId);

		public void LoadAd (AdRequest request) => client.LoadAd (request);

		public bool IsLoaded () => client.IsLoaded ();

		public void Show () => client.ShowInterstitial ();
	}
}
