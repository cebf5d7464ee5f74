using System.Collections.Generic;

namespace GraphComponent
{
    /// <summary>
    /// Provides a way to get x-axis labels from a TraceData instance.
    /// </summary>
    public interface IXAxisLabels
    {
        /// <summary>
        /// Generates x-axis label values from the TraceData instance.
        /// </summary>
        /// <param name="traceData">TraceData instance to retrieve the XValues component.</param>
        /// <param name="width">Width of the plot area.</param>
        /// <returns>Enumerable instance containing x-axis label values.</returns>
        IEnumerable<double> XLabels(TraceData traceData, int width);

        /// <summary>
        /// Creates a copy of the IXAxisLabels instance.
        /// </summary>
        /// <returns>A copy of the IXAxisLabels instance.</returns>
        IXAxisLabels Copy();
    }
}
