namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the available positions that are available when setting <c>AdView</c>s to
    /// a <c>PositionType</c>.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents the top center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Represents the top left of the screen.
        /// </summary>
        TopLeft,
    
        /// <summary>
        /// Represents the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Represents the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Represents the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Represents the center of the screen.
        /// </summary>
        Center
    }
}
