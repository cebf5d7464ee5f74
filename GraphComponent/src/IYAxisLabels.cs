using System.Collections.Generic;

namespace GraphComponent
{
    /// <summary>
    /// Provides a way to get y-axis labels from a TraceData instance.
    /// </summary>
    public interface IYAxisLabels
    {
        /// <summary>
        /// Generates y-axis label values from the TraceData instance.
        /// </summary>
        /// <param name="traceData">TraceData instance containing the values for the labels.</param>
        /// <param name="height">Height of the plot area.</param>
        /// <returns>Enumerable instance containing y-axis label values.</returns>
        IEnumerable<double> YLabels(TraceData traceData, int height);

        /// <summary>
        /// Creates a copy of the IYAxisLabels instance.
        /// </summary>
        /// <returns>A copy of the IYAxisLabels instance.</returns>
        IYAxisLabels Copy();
    }
}
