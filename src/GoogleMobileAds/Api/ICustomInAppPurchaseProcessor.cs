namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Interface to the custom in-app purchase processor registered 
    /// by delegating a CustomInAppPurchaseProcessor in an AdRequest.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase.
        /// </summary>
        /// <param name="purchase">Purchase that represents the completed purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
