using System;

namespace GoogleMobileAds.Api {
    /// <summary>
    /// Event args passed in the banner ad FailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs {
        /// <summary>
        /// Returns the failed to load reason as a string.
        /// </summary>
        public string Message { get; set; }
    }
}
