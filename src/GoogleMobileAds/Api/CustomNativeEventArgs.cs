using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// EventArgs object that is sent with OnCustomNativeTemplateAdLoaded
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// nativeAd is set through its property after construction.
        /// </summary>
        public CustomNativeEventArgs() { }

        /// <summary>
        /// The ad response type.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
