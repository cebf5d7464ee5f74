/*
 * Offers script report saving, label lookup by name, the graph collection and a settable JSLayer
 * slot.
 */
using System.Runtime.InteropServices;


namespace SiteHawkPCTool.Reports.JSApi
{
    /// <summary>
    ///  IJSApiRoot interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJSApiRoot
    {
        void saveReport();
        string getLabel(string name);
        object graphs { get; }
        /// <summary>
        /// The only writable member in these interfaces.
        /// </summary>
        object JSLayer { get; set; }
    }
}
