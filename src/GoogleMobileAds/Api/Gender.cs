namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of the user, used for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is value 0, the default for an unset Gender.
        /// </summary>
        Unknown,

        Male,

        Female,
    }
}
