namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender options of a user that may be passed via the AdRequest.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Male gender
        /// </summary>
        Male,
        
        /// <summary>
        /// Female gender
        /// </summary>
        Female,
    }
}
