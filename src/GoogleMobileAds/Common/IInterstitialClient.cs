/*
 * Interstitial ad client contract: an ad is created for an ad unit, loaded with a request, checked
 * with IsLoaded, shown and destroyed, while events report loading, failure, opening, closing and
 * leaving the app.
 */
#region

using GoogleMobileAds.Api;
using System;

#endregion

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        #region IInterstitialClient methods

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        #endregion
    }
}
