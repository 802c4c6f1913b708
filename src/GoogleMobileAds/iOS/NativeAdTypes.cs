using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// The types of native ads to request.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Custom template native ad.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// App install native ad.
        /// </summary>
        public bool AppInstallAd;
		
        /// <summary>
        /// Content native ad.
        /// </summary>
        public bool ContentAd;
    }
}
