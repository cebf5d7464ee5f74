/*
 * Exposes a trace's data points to script through IDispatch, typed only as object.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    /// <summary>
    ///  IJSApiTrace interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiTrace
    {
        object dataPoints { get; }
    }
}
