using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// ICustom Event client
    /// </summary>
    internal interface IBannerClient
    {
        // Occurs when an ad is received and loaded successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request fails to retrieve an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a click opens an intent (for example, an in-app browser).
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when an intent started by a click returns to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an intent started by a click leaves the application (for example, to
        // "Google Play").
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an ICustom Event banner client.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Load an ad into the interstitial ad's banner view asynchronously
        void LoadAd(AdRequest request);

        // Shows the banner view on top of the native UIView containing the Unity game window.
        void ShowBannerView();

        // Hides the banner view from its content view.
        void HideBannerView();

        // Removes the banner view from its super view.
        void DestroyBannerView();
    }
}
