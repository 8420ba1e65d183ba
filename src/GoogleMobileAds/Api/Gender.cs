namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender definition that the publisher can use inform the ad network of the gender preference of the clients.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Publisher chooses to specify "Male".
        /// </summary>
        Male = 1,

        /// <summary>
        /// Publisher chooses to specify "Female".
        /// </summary>
        Female = 2
    }
}
