// Stand-in for the ad network's interstitial client, not the ad network: it keeps its state, prints a
// line when the ad appears and goes, and contacts nothing.
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	public class InterstitialClient : IInterstitialClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private bool mLoaded;

		public void CreateInterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			mLoaded = true;
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		/// <summary>The ad opens and is closed at once; it must be loaded again before the next showing.</summary>
		public void ShowInterstitial()
		{
			mLoaded = false;
			Console.WriteLine("[ads] interstitial shown");
			Console.WriteLine("[ads] interstitial closed");
		}

		public void DestroyInterstitial()
		{
		}
	}
}
