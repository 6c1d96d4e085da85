// Stands in for the Google Mobile Ads Unity plugin's InterstitialAd (GoogleMobileAds.Api): a
// load succeeds at once, and a loaded ad can be shown once.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Host.Say("[ads] interstitial load");
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Host.Say(loaded ? "[ads] interstitial show" : "[ads] interstitial show skipped: not loaded");
            loaded = false;
        }

        public void Destroy()
        {
            Host.Say("[ads] interstitial destroy");
            loaded = false;
        }
    }
}
