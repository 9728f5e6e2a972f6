namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an InApp purchase made from an AdMob Ad. The SKU for the purchase is
    /// obtained with ProductId and <c>RecordResolution</c> should always be invoked by the
    /// implementor when the purchase has been resolved.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID (SKU) of the item purchased.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Must be called by the developer to record the result of the purchase.
        /// </summary>
        /// <param name="resolution">The resolution of the purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
