using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for communication with the native CustomNativeTemplateAd.
    internal interface ICustomNativeTemplateClient
    {
		// Gets the custom template ID from the native ad.
		string GetTemplateId();

		// Returns a requested image asset.
		byte[] GetImageByteArray(string key);

        // Returns the list of asset names.
        List<string> GetAvailableAssetNames();

		// Returns a requested string asset.
		string GetText(string key);

		// Informs the native ad of a click on an asset with the given assetName.
		void PerformClick(string assetName);

		// Records an impression with the Google AdMob backend.
		void RecordImpression();
    }
}
