// Stands in for the Google Mobile Ads Unity plugin's request and event types
// (GoogleMobileAds.Api): AdRequest with its Builder, AdSize, AdPosition and the event args
// named by the game's ad loader interface. Nothing is sent anywhere.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Top, Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
