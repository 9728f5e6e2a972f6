namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System.Collections.Generic;

    /// <summary>
    /// ICustomNativeTemplateAdClient for CustomNativeTemplateAds.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template ID of the CustomNativeTemplateAd.
        /// </summary>
        /// <returns>The template ID.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array.
        /// </summary>
        /// <returns>The image at the key as a byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click on the specified asset name.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression.
        /// </summary>
        void RecordImpression();
    }
}
