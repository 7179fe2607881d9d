namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad position for banner ads. 
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the ad at the top of the screen. 
        /// </summary>
        Top,
        
        /// <summary>
        /// Positions the ad at the bottom of the screen.
        /// </summary>
        Bottom
    }
}
