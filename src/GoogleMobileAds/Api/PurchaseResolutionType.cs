namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible outcomes for purchasee
    /// </summary>
	public enum PurchaseResolutionType
	{
        /// <summary>
        /// The purchase was a failure
        /// </summary>
		Failure,

        /// <summary>
        /// The purchase was a success
        /// </summary>
		Success,

        /// <summary>
        /// The purchase was cancelled
        /// </summary>
		Cancelled,

        /// <summary>
        /// The purchase item was invalid
        /// </summary>
		InvalidProduct
	}
}
