using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // ICustomNativeTemplateClient is an interface for interacting with a custom native template
    // ad.
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID for this ad.
        string GetTemplateId();

        /// <summary>
        /// Returns the raw bytes of the image asset under key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Lists the names usable as keys for GetText, GetImageByteArray and PerformClick.
        /// </summary>
        List<string> GetAvailableAssetNames();

        // Returns the string mapped to the key.
        string GetText(string key);

        // Programmatically triggers a click event on a specified asset in the template.
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
