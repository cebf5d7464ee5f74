/*
 * Exposes a read-only data point to IDispatch (late-bound COM) clients as an x value and four y
 * doubles.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiDataPoint
    {
        double x { get; }

        double yReal { get; }

        double yImaginary { get; }

        double yPhase { get; }

        double yMagnitude { get; }
    }
}
