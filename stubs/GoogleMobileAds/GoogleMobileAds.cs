// Stand-in for the Google Mobile Ads plugin's request types and platform client. No ad network is
// reached: a loaded video plays at once, as a console line, and is reported to the listener.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

namespace GoogleMobileAds.Common
{
	internal class StandInAdClient : IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string adUnitId;
		bool loaded;

		public StandInAdClient(IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			listener.FireAdLoaded();
		}

		public bool IsLoaded() { return loaded; }

		public void ShowInterstitial()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("Ad video " + adUnitId + " is shown");
			listener.FireAdOpened();
			listener.FireAdClosing();
			listener.FireAdClosed();
		}

		public void DestroyInterstitial() { loaded = false; }
	}
}
