using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// EventArgs object that contains the failed ad error message.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the ad failed to load error message.
        /// </summary>
        public string Message { get; set; }
    }
}
