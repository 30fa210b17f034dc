// Stand-in for the ad network's interstitial client, not the ad network: it keeps its state, raises its
// events, prints a line when the ad appears and goes, and contacts nothing.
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

		private bool mCreated, mLoaded;

		public void CreateInterstitialAd(string adUnitId)
		{
			mCreated = true;
		}

		public void LoadAd(AdRequest request)
		{
			if (mCreated)
			{
				mLoaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		/// <summary>The ad opens and is closed at once; it must be loaded again before the next showing.</summary>
		public void ShowInterstitial()
		{
			if (mLoaded)
			{
				mLoaded = false;
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				Console.WriteLine("[ads] interstitial shown");
				Console.WriteLine("[ads] interstitial closed");
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			}
		}

		public void DestroyInterstitial()
		{
			mCreated = mLoaded = false;
		}
	}
}
