/*
 * Internal contract for a platform banner. A view is created from an ad unit id and size, filled
 * by LoadAd, then shown, hidden or destroyed. The five events report loading, failure, opening,
 * closing and leaving the app.
 */
namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Same as the overload above, but the banner is placed at explicit x and y coordinates
        /// instead of a preset AdPosition anchor.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
