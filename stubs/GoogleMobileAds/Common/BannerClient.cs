// Stand-in for the ad network's banner client, not the ad network: it keeps its state, prints a line
// when the banner appears or goes, and contacts nothing.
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

		private bool mLoaded, mShown;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y)
		{
		}

		public void LoadAd(AdRequest request)
		{
			mLoaded = true;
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
		}
	}
}
