namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the available options for configuring the gender of the target audience
    /// in an <c>AdRequest</c>.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The default value, will not be configurable.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates the target audience is male.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates the target audience is female.
        /// </summary>
        Female
    }
}
