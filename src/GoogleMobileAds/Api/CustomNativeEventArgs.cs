using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Information on custom native ad related events.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the related CustomNativeTemplateAd.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
