using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event arguments passed when a CustomNativeTemplateAd is received.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The received native custom template ad.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
