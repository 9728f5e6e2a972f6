namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for processing InApp purchases in-app. Implemented by a class that implements the InApp
    /// purchase system in a game.  Include with an AdLoader via CreateAdLoaderBuilder to make it
    /// the default way of handling InApp purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This method will be invoked in response to a completed purchase from an AdMob Ad.
        /// Use <c>FinishPurchase</c> to complete the payment and make the item available to
        /// your users.
        /// </summary>
        /// <param name="result">Result of the completed In App purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// This method will be called when a user prepares to make a payment with Google, and
        /// it provides a chance to verify a purchase is valid on the client-side.  The check
        /// must execute synchronously and return a boolean. If it returns false, Pay with Google
        /// does not proceed and the user is made aware a purchase is not possible with this ad.
        /// The check is made before each attempt to pay with Google, and the provided sku
        /// is the sku of the item to be purchased, unique to this ad path.
        /// May be left null if no client-side check is desired.
        /// </summary>
        /// <param name="sku">Represents the sku of the potential purchase.</param>
        /// <returns>True if the app should proceed towards purchase the item with Google Ads</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The base64 public key provided by Google for your app. This key is used to verify any InApp
        /// purchases intiated by a user.  It can also be passed with an AdLoaderBuilder when constructing
        /// an ad request.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
