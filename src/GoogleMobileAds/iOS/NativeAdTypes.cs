using System;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// The custom iOS data class for native app ads.
    /// Includes the types of formats of native ads that should be included in an
    /// AdLoader.Builder.
    /// </summary>
    public struct NativeAdTypes
    {
        // Specifies a request for custom template ads;
        public Boolean CustomTemplateAd;

        // Specifies a request for app install ads.
        public Boolean AppInstallAd;

        // Specifies a request for content ads.
        public Boolean ContentAd;
    }
}
