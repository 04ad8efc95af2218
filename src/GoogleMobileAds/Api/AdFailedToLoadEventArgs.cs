using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event arguments passed when an adView failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message explaining the cause of the AdFailedToLoad event.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
