/*
 * Describes one graph to late-bound script: read-only text metadata about the file and instrument,
 * plus its markers, limit lines and traces as untyped objects.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports.JSApi
{
    /// <summary>
    ///  IJSApiGraph interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiGraph
    {
        string fileName { get; }
        string graphType { get; }
        string projectName { get; }
        string date { get; }
        string time { get; }
        string serialNumber { get; }
        string model { get; }
        string location { get; }
        string rfSystemInfo { get; }
        /// <summary>
        /// Takes a colors object and pixel dimensions and returns a string; this interface does not
        /// fix what the colors argument holds.
        /// </summary>
        string createImage(object colors, int width, int height);
        object getMarkerList(object colors);
        object getLimitLineList(object colors);
        object markers { get; }
        object limitLines { get; }
        object traces { get; }
    }
}
