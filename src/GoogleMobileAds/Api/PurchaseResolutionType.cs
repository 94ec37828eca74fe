namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The resolution type of a custom purchase result.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// An error occured with the purchase.
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase is a success.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The purchase was attempted for an invalid product.
        /// </summary>
        InvalidProduct,
    }
}
