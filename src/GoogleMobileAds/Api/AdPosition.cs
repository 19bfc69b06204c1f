namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad positions supported by <see cref="BannerView"/>.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions ad to the top of the device screen, centered horizontally.
        /// </summary>
        Top,

        /// <summary>
        /// Positions ad to the bottom of the device screen, centered horizontally.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions ad to the top left of the device screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions ad to the top right of the device screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions ad to the bottom left of the device screen. 
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions ad to the bottom right of the device screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Positions ad in the center of the device screen horizontally and vertically.
        /// </summary>
        Center,
    }
}
