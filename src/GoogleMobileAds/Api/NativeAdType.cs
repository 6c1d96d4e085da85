/*
 * Native ad kinds; only a custom template kind is declared.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    };
}
