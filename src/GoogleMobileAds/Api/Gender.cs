using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum specifying gender constants.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
