using System;

namespace GoogleMobileAds.Common
{
    // Interface for communication with the native AdLoader.
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a LoadAd request fails; the failure details are in the event args.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;


        // Make a request to load an ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
