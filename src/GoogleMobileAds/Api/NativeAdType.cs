namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum representing the supported native templates that can be
    /// requested.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The custom native ad template type.
        /// </summary>
        CustomTemplate,
    }
}
