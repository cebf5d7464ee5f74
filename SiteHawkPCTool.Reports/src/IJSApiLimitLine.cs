/*
 * Publishes a read-only limit line over IDispatch as an enabled flag, a y value and a direction
 * string.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiLimitLine
    {
        bool enabled { get;  }

        double yValue { get; }

        string direction { get; }
    }
}
