// Stands in for the Google Mobile Ads Unity plugin's BannerView (GoogleMobileAds.Api): it
// prints what it is asked to load, show or hide, naming its position.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string name;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            name = "[ads] banner " + (position == AdPosition.Top ? "top" : "bottom");
        }

        public void LoadAd(AdRequest request)
        {
            Host.Say(name + " load");
        }

        public void Show()
        {
            Host.Say(name + " show");
        }

        public void Hide()
        {
            Host.Say(name + " hide");
        }
    }
}
