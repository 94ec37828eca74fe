namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for processing completed in-app purchases registered
    /// by delegating a DefaultInAppPurchaseProcessor in an AdRequest.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the completed in-app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the result indicates a valid purchase for the given sku.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid purchase the specified sku;
        /// otherwise, <c>false</c>.</returns>
        /// <param name="sku">The Product Id of the In-App Purchase.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key used to check the validity of a purchase.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
