namespace GoogleMobileAds.Api
{
    using GoogleMobileAds;

    /// <summary>
    /// Interface for custom processor of InApp purchases, must be implemented
    /// by an <c>IDefaultInAppPurchaseProcessor</c>.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// This method will be executed in response to a custom InApp purchase being triggered
        /// by an AdMob Ad. User actions to make the purchase complete and record the result with
        /// PurchaseOutcomeReport are intended to occur as part of this method, although if the UX
        /// supports it the actual outcome may be reported with a different AdMob Ad loader.
        /// </summary>
        /// <param name="purchase">Custom InApp purchase event.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
