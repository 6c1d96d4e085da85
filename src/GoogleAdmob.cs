using GoogleMobileAds.Api;

/// <summary>
/// AdMob for the whole game: one interstitial, loaded on request and shown when ready, and a
/// top and a bottom banner, each made and loaded the first time it is shown.
/// </summary>
public static class GoogleAdmob
{
    // Google's sample ad units, which always serve test ads.
    private const string BannerId = "ca-app-pub-3940256099942544/6300978111";
    private const string InterstitialId = "ca-app-pub-3940256099942544/1033173712";

    private static InterstitialAd interstitial;
    private static BannerView bannerTop, bannerBottom;

    public static void RequestInterstitial()
    {
        // An older ad is released before its replacement loads.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(InterstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public static void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public static void ShowHideBanner(TypeBanner type, StatusBanner status)
    {
        BannerView banner = (type == TypeBanner.TOP) ? bannerTop : bannerBottom;
        if (status == StatusBanner.HIDE)
        {
            // A banner never shown has nothing to hide.
            if (banner != null)
            {
                banner.Hide();
            }
            return;
        }

        if (banner == null)
        {
            banner = new BannerView(BannerId, AdSize.Banner, (type == TypeBanner.TOP) ? AdPosition.Top : AdPosition.Bottom);
            banner.LoadAd(new AdRequest.Builder().Build());
            if (type == TypeBanner.TOP)
            {
                bannerTop = banner;
            }
            else
            {
                bannerBottom = banner;
            }
        }
        banner.Show();
    }
}
