namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for describing the result of an InApp purchase from an AdMob
    /// Ad. Use the ProductId property to get the SKU of the item that was purchased.
    /// Record the details of the result and mark it fulfilled with Finish.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID (SKU) of the completed purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// The user's payment is complete and the item should be delivered to them
        /// using the platform's InApp purchase system before calling <c>FinishPurchase</c>.
        /// Where possible a <c>PurchaseOutcomeReport</c> should be recorded alongside the
        /// Ad loaded data, calling FinishPurchase also completes the purchase for
        /// the user on the client side and enables them to make purchases of the same item
        /// again as required, including multiple purchases without restarting the app.
        /// </summary>
        void FinishPurchase();
    }
}
