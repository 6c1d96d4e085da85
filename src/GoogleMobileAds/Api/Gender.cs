namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender for targeting ads.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Explicit values keep the numbers fixed, and Unknown is zero, so it is the default.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    };
}
