namespace GraphComponent
{
    /// <summary>
    /// Enum for specifying how marker colors are applied to data points.
    /// </summary>
    public enum MarkerColorApplication
    {
        /// <summary>
        /// Points for data points will not reflect the marker color.
        /// </summary>
        None,

        /// <summary>
        /// Points for data points before a marker will be colored with the marker color.
        /// </summary>
        BeforeMarker,

        /// <summary>
        /// Points for data points after a marker will be colored with the marker color.
        /// </summary>
        AfterMarker,
    }
}
