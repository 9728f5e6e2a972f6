/*
 * Internal contract for a platform ad loader: LoadAd takes a request, and the outcome comes back
 * through either the failure event or the custom native template loaded event.
 */
namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
