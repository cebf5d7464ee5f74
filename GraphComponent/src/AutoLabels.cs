using System;
using System.Collections.Generic;

namespace GraphComponent
{
    /// <summary>
    /// X-axis labels spread over the data range. The int is the least number of pixels between
    /// two labels, so a 500 pixel wide plot with 50 gets at most 10 steps.
    /// </summary>
    public class AutoLabelsXAxis : IXAxisLabels
    {
        private readonly int pixelsPerLabel;

        public AutoLabelsXAxis(int pixelsPerLabel)
        {
            this.pixelsPerLabel = pixelsPerLabel;
        }

        public IEnumerable<double> XLabels(TraceData traceData, int width)
        {
            return AutoLabels.Values(traceData.DataRangeXMin, traceData.DataRangeXMax, width / pixelsPerLabel);
        }

        public IXAxisLabels Copy()
        {
            return new AutoLabelsXAxis(pixelsPerLabel);
        }
    }

    /// <summary>
    /// Y-axis labels spread over the data range. The int is the most steps the axis is divided
    /// into, whatever the plot height.
    /// </summary>
    public class AutoLabelsYAxis : IYAxisLabels
    {
        private readonly int labelSteps;

        public AutoLabelsYAxis(int labelSteps)
        {
            this.labelSteps = labelSteps;
        }

        public IEnumerable<double> YLabels(TraceData traceData, int height)
        {
            return AutoLabels.Values(traceData.DataRangeYMin, traceData.DataRangeYMax, labelSteps);
        }

        public IYAxisLabels Copy()
        {
            return new AutoLabelsYAxis(labelSteps);
        }
    }

    internal static class AutoLabels
    {
        /// <summary>
        /// Multiples of a step of 1, 2 or 5 times a power of ten, the smallest that splits the
        /// range into at most maxSteps parts; only values inside [min, max] are given. For 0 to
        /// 100 and 8 steps the step is 20: 0, 20, 40, 60, 80, 100. A range too narrow for its
        /// values, such as a flat trace read with rounding noise, has no labels: its steps would
        /// be lost in the doubles' precision.
        /// </summary>
        public static IEnumerable<double> Values(double min, double max, int maxSteps)
        {
            double range = max - min;
            if (maxSteps < 1 || !(range > Math.Max(Math.Abs(min), Math.Abs(max)) * 1e-12) || double.IsInfinity(range))
            {
                yield break;
            }

            double rawStep = range / maxSteps;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rawStep)));
            double step = magnitude * 10;
            foreach (double factor in new[] { 1.0, 2.0, 5.0 })
            {
                if (magnitude * factor >= rawStep)
                {
                    step = magnitude * factor;
                    break;
                }
            }

            // Rounding to the step's own decimals drops the noise of repeated multiplication.
            int decimals = Math.Max(0, Math.Min(15, -(int)Math.Floor(Math.Log10(step))));
            for (double n = Math.Ceiling(min / step - 1e-9); n * step <= max + step * 1e-9; n++)
            {
                yield return Math.Round(n * step, decimals);
            }
        }
    }
}
