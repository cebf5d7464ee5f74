/*
 * Presents one list entry to IDispatch callers as three strings: y, a color and a back color.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiLimitLineListEntry
    {
        string y { get; }

        string color { get;  }

        string backColor { get; }
    }
}
