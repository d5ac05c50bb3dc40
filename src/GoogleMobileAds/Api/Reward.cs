using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// EventArgs object that is sent with the UserEarnedReward
    /// </summary>
    public class Reward : System.EventArgs
    {
        /// <summary>
        /// Gets the type of the reward.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets the amount of the reward.
        /// </summary>
        public double Amount { get; set; }
    }
}
