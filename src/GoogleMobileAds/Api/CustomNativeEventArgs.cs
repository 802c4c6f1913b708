/*
 * Event data handing a custom native template ad to event handlers.
 */
namespace GoogleMobileAds.Api
{
    using System;

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
