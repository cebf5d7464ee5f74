/*
 * Value objects handed to script through COM. Each class sets its get-only properties once in the
 * constructor and has no setters, so script can read but not change them. ClassInterfaceType.None
 * means no class interface is generated, and the members are reached only through the interface
 * each class implements. The property names are lower case, as script reads them.
 */
using System.Numerics;
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    // The objects handed to the report page's script, each behind its IDispatch interface.

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiMarker : IJSApiMarker
    {
        /// <summary>
        /// The values are fixed here; a later change to the marker needs a new object.
        /// </summary>
        public JSApiMarker(bool enabled, double xValue)
        {
            this.enabled = enabled;
            this.xValue = xValue;
        }

        public bool enabled { get; }

        public double xValue { get; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiLimitLine : IJSApiLimitLine
    {
        /// <summary>
        /// direction is passed on as the caller's string, without any check here.
        /// </summary>
        public JSApiLimitLine(bool enabled, double yValue, string direction)
        {
            this.enabled = enabled;
            this.yValue = yValue;
            this.direction = direction;
        }

        public bool enabled { get; }

        public double yValue { get; }

        public string direction { get; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiTrace : IJSApiTrace
    {
        /// <summary>
        /// dataPoints is typed object, so whatever COM-passable value the caller builds is passed
        /// on unchanged.
        /// </summary>
        public JSApiTrace(object dataPoints)
        {
            this.dataPoints = dataPoints;
        }

        public object dataPoints { get; }
    }

    /// <summary>
    /// One sweep point: its frequency and the complex reflection, also as phase (radians) and
    /// magnitude.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiDataPoint : IJSApiDataPoint
    {
        /// <summary>
        /// Phase and magnitude come from Complex: for 3 + 4i, magnitude is 5 and phase is about
        /// 0.927 radians. Phase lies in (-π, π].
        /// </summary>
        public JSApiDataPoint(double frequency, Complex number)
        {
            x = frequency;
            yReal = number.Real;
            yImaginary = number.Imaginary;
            yPhase = number.Phase;
            yMagnitude = number.Magnitude;
        }

        public double x { get; }

        public double yReal { get; }

        public double yImaginary { get; }

        public double yPhase { get; }

        public double yMagnitude { get; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiMarkerListEntry : IJSApiMarkerListEntry
    {
        /// <summary>
        /// Every value, colours included, arrives as an already formatted string, and script shows
        /// it as given.
        /// </summary>
        public JSApiMarkerListEntry(string id, string traceId, string x, string y, string color, string traceColor, string backColor)
        {
            this.id = id;
            this.traceId = traceId;
            this.x = x;
            this.y = y;
            this.color = color;
            this.traceColor = traceColor;
            this.backColor = backColor;
        }

        public string id { get; }
        public string traceId { get; }
        public string x { get; }
        public string y { get; }
        public string color { get; }
        public string traceColor { get; }
        public string backColor { get; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class JSApiLimitLineListEntry : IJSApiLimitLineListEntry
    {
        /// <summary>
        /// The values are ready-made strings, as in the marker list entry.
        /// </summary>
        public JSApiLimitLineListEntry(string y, string color, string backColor)
        {
            this.y = y;
            this.color = color;
            this.backColor = backColor;
        }

        public string y { get; }

        public string color { get; }

        public string backColor { get; }
    }
}
