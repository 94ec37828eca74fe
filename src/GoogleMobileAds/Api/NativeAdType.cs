namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of native ad to be loaded by an AdLoader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// NSMutableDictionary formatted ad with Image/String keys and UIImage/NSString/NSDecimalNumber values.
        /// </summary>
        CustomTemplate
    }
}
