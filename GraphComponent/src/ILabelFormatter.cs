namespace GraphComponent
{
    /// <summary>
    /// Provides an interface for objects that format labels for an GraphComponent instance.
    /// </summary>
    public interface ILabelFormatter
    {
        /// <summary>
        /// Formats a double value.
        /// </summary>
        /// <param name="traceData">TraceData instance containing the value to format.</param>
        /// <param name="value">Value to format.</param>
        /// <returns>Formatted double value.</returns>
        string FormatDouble(TraceData traceData, double value);

        /// <summary>
        /// Creates a copy of the ILabelFormatter instance.
        /// </summary>
        /// <returns>A copy of the current instance.</returns>
        ILabelFormatter Copy();
    }
}
