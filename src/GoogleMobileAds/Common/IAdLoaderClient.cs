using System;

namespace GoogleMobileAds.Common
{
    // IAdLoaderClient is an interface for receiving ad life cycle notifications from the native
    // ad loader.
    public interface IAdLoaderClient
    {
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad requested through LoadAd has loaded.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads a new custom native ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
