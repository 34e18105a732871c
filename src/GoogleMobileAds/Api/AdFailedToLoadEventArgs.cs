using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event that fires when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message corresponding to the failure. This is a platform
        /// specific message, not any of the AdRequest.ERROR_CODE_* constants.
        /// </summary>
        public string Message { get; set; }
    }
}
