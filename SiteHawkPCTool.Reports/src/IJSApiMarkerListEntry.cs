/*
 * Exposes one marker list entry to late-bound script through IDispatch; every member is a
 * read-only string.
 */
using System.Runtime.InteropServices;

namespace SiteHawkPCTool.Reports
{
    /// <summary>
    ///  IJSApiMarkerListEntry interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiMarkerListEntry
    {
        string id { get; }
        string traceId { get; }
        /// <summary>
        /// The coordinates are typed as strings, not numbers.
        /// </summary>
        string x { get; }
        string y { get; }
        string color { get; }
        string traceColor { get; }
        string backColor { get; }
    }
}
