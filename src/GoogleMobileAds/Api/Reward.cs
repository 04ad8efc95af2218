using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used as event arguments, so a handler gets the reward type and amount together.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// The type of the reward.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The amount of the reward.
        /// </summary>
        public double Amount { get; set; }
    }
}
