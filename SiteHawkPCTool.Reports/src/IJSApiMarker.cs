/*
 * Gives IDispatch clients a read-only marker: an enabled flag and its x value.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiMarker
    {
        bool enabled { get; }

        double xValue { get; }
    }
}
