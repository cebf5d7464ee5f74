using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// Provides helper functions for drawng a trace graph.
    /// </summary>
    public static class TraceGraphHelpers
    {
        /// <summary>
        /// Calculate the pixel x-value for a value.
        /// </summary>
        /// <param name="value">Value to convert to a pixel x-value</param>
        /// <param name="displayRange">DisplayRange instance describing the drawing area.</param>
        /// <returns>Pixel x-value (relative to the top-left corner) for value.</returns>
        public static double PointXValue(double value, DisplayRange displayRange)
        {
            // Scales by Width - 1 so XMax maps to the last pixel column, not one past it. With
            // Width 101, XMin 0 and XMax 10, a value of 5 gives 50. Equal XMin and XMax divide by
            // zero.
            return (displayRange.Size.Width - 1) *
                         ((value - displayRange.XMin) / (displayRange.XMax - displayRange.XMin));
        }

        /// <summary>
        /// Calculate the pixel y-value for a value.
        /// </summary>
        /// <param name="value">Value to convert to a pixel y-value</param>
        /// <param name="displayRange">DisplayRange instance describing the drawing area.</param>
        /// <returns>Pixel y-value (relative to the top-left corner) for value.</returns>
        public static double PointYValue(double value, DisplayRange displayRange)
        {
            // Data y grows upward while pixel y grows downward, so the fraction is flipped: YMin
            // lands on the bottom row (Height - 1) and YMax on row 0. With Height 101, YMin 0 and
            // YMax 10, a value of 2.5 gives 100 * 0.75 = 75.
            return (displayRange.Size.Height - 1) *
                (1.0 - (value - displayRange.YMin) / (displayRange.YMax - displayRange.YMin));
        }

        /// <summary>
        /// Calculate the graph x-value for a pixel location.
        /// </summary>
        /// <param name="x">Pixel x-value (relative to left edge of the graph).</param>
        /// <param name="displayRange">DisplayRange instance describing the drawing area.</param>
        /// <returns>Graph x coordinate for x.</returns>
        public static double ValueFromPointX(double x, DisplayRange displayRange)
        {
            // Inverse of PointXValue, using the same Width - 1 span so a round trip returns the
            // original value.
            return x / (displayRange.Size.Width - 1) * (displayRange.XMax - displayRange.XMin) + displayRange.XMin;
        }

        /// <summary>
        /// Calculate the graph y-value for a pixel location.
        /// </summary>
        /// <param name="y">Pixel y-value (relative to the top edge of the graph).</param>
        /// <param name="displayRange">DisplayRange instance describing the drawing area.</param>
        /// <returns>Graph y coordinate for y.</returns>
        public static double ValueFromPointY(double y, DisplayRange displayRange)
        {
            // Inverse of PointYValue; the same 1.0 - flip turns pixel row 0 back into YMax.
            return (1.0 - y / (displayRange.Size.Height - 1)) * (displayRange.YMax - displayRange.YMin) + displayRange.YMin;
        }

    }
}
