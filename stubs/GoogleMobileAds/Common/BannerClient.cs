// Stand-in for the ad network's banner client, not the ad network: it keeps its state, raises its
// events, prints a line when the banner appears or goes, and contacts nothing.
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	public class BannerClient : IBannerClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private bool mCreated, mLoaded, mShown;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			mCreated = true;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y)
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

		public void ShowBannerView()
		{
			if (mLoaded && !mShown)
			{
				mShown = true;
				Console.WriteLine("[ads] banner shown");
			}
		}

		public void HideBannerView()
		{
			if (mShown)
			{
				mShown = false;
				Console.WriteLine("[ads] banner hidden");
			}
		}

		public void DestroyBannerView()
		{
			HideBannerView();
			mCreated = mLoaded = false;
		}
	}
}
