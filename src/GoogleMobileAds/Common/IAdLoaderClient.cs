/*
 * Native ad loader contract: LoadAd takes a request, and the outcome arrives as a failure event or
 * a custom-template-loaded event.
 */
#region
using GoogleMobileAds.Api;
using System;

#endregion

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        #region IAdLoaderClient methods

        void LoadAd(AdRequest request);

        #endregion
    }
}
