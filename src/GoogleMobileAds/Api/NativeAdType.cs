// <summary>
// The platform native ad types that are available.
// </summary>
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        /// <summary>
        /// Sole member, matching the custom template ads IAdLoaderClient reports.
        /// </summary>
        CustomTemplate
    }
}
