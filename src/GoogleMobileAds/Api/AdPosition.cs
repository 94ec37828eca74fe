namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position of a banner ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is value 0, so an unset AdPosition means Top.
        /// </summary>
        Top,

        Bottom,

        TopLeft,

        TopRight,

        BottomLeft,

        BottomRight,
    }
}
