using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for `BannerView` client.
    internal interface IBannerClient
    {
        // Occurs when an ad request successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request failed to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad presents a full screen overlay.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs after the ad has be closed and the process that presented the ad has restored
        // rendering.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when the ad is about to close and mark the end of the current app session.
        event EventHandler<EventArgs> OnAdLeavingApplication;


        // Creates an ad with the native code.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Requests the banner ad.
        void LoadAd(AdRequest request);

        // Shows the banner add if hidden.
        void ShowBannerView();

        // Hides the banner ad.
        void HideBannerView();

        // Destroys the native BannerView.
        void DestroyBannerView();
    }
}
