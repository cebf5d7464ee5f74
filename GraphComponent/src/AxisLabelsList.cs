using System.Collections.Generic;

namespace GraphComponent
{
    /// <summary>
    /// Fixed x-axis label values, whatever the plot width.
    /// </summary>
    public class XAxisLabelsList : List<double>, IXAxisLabels
    {
        public IEnumerable<double> XLabels(TraceData traceData, int width)
        {
            return this;
        }

        public IXAxisLabels Copy()
        {
            var copy = new XAxisLabelsList();
            copy.AddRange(this);
            return copy;
        }
    }

    /// <summary>
    /// Fixed y-axis label values, whatever the plot height.
    /// </summary>
    public class YAxisLabelsList : List<double>, IYAxisLabels
    {
        public IEnumerable<double> YLabels(TraceData traceData, int height)
        {
            return this;
        }

        public IYAxisLabels Copy()
        {
            var copy = new YAxisLabelsList();
            copy.AddRange(this);
            return copy;
        }
    }
}
