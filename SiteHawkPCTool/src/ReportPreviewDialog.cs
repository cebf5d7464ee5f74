/*
 * Shows an HTML report in a WebBrowser and gives the page's scripts a COM-visible bridge object,
 * ApiRoot, reached through window.external, with one ApiGraph per report graph. LoadGraphs
 * installs the bridge as ObjectForScripting, and LoadHtml injects a small script and loads the
 * page, so the bridge is in place when the page's scripts run. Scripts read labels, graph
 * metadata, images, markers, limit lines and traces, and call saveReport when the user saves.
 * Saving takes the live DOM, strips the elements marked for exclusion, and writes it as HTML or
 * converts it to PDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Properties;
using SiteHawkPCTool.Reports;
using SiteHawkPCTool.Reports.JSApi;
using WkHtmlToXSharp;

namespace SiteHawkPCTool
{
    public class ReportPreviewDialog : Form
    {
        private IContainer components;
        private WebBrowser reportWebBrowser;

        #region CONSTRUCTORS

        public ReportPreviewDialog()
        {
            InitializeComponent();

            // suppress script error dialogs
            reportWebBrowser.ScriptErrorsSuppressed = true;

            // use the report title as the window title
            reportWebBrowser.DocumentTitleChanged += ReportWebBrowser_DocumentTitleChanged;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Each graph becomes a factory rather than an ApiGraph, because ApiGraph needs the root to
        /// reach JSLayer and the root does not exist yet; the graphs getter later calls each
        /// factory with the root itself.
        /// </summary>
        public void LoadGraphs(IReadOnlyList<ReportGraph> graphs)
        {
            reportWebBrowser.ObjectForScripting = new ApiRoot(
                this,
                graphs
                    .Select<ReportGraph, Func<IJSApiRoot, IJSApiGraph>>(
                        graph => api => new ApiGraph(api, graph))
                        .ToList()
                        .AsReadOnly());
        }

        public void LoadHtml(string html)
        {

            // modify the doc to include some changes necessary for the browser object to work

            // load the html into an HtmlAgilityPack
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);

            // add the bridge script to the top of the head (it is excluded from saved reports)
            HtmlNode injectNode = htmlDocument.CreateElement("script");
            // The valueless data-report-exclude attribute is the marker that HtmlStripper acts on
            // when CreateReportDocument builds the saved copy.
            injectNode.Attributes.Add(htmlDocument.CreateAttribute("data-report-exclude"));
            injectNode.AppendChild(htmlDocument.CreateTextNode(InjectedJS));
            // The html must contain a head element: without one SelectSingleNode returns null and
            // PrependChild throws.
            htmlDocument.DocumentNode.SelectSingleNode("//head").PrependChild(injectNode);

            // Assigning DocumentText loads the modified markup; the injected script runs first
            // because it was prepended to the head.
            reportWebBrowser.DocumentText = htmlDocument.DocumentNode.OuterHtml;
        }

        /// <summary>
        /// window.external is the ApiRoot set in LoadGraphs, and assigning reportGenerator.JSLayer
        /// stores this helper object in ApiRoot.JSLayer. C# then passes it to ToJSArray and
        /// JSApiColors.Create.
        /// </summary>
        private const string InjectedJS = @"

window.reportGenerator = window.external;
reportGenerator.JSLayer = {
    createArray: function(len) { return new Array(len); },
    setArrayAt: function(array, i, value) { array[i] = value; },
    getArrayAt: function(array, i) { return array[i]; }
};

";

        private void SaveReport()
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "PDF Document|*.pdf|HTML Document|*.html;*.htm";

                // Cancelling the save dialog does nothing and leaves the preview open.
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The format is chosen from the typed extension, not the filter index, so
                        // "Report.HTM" is saved as HTML and an unknown extension reaches the
                        // message below.
                        string fileExtension = Path.GetExtension(saveDialog.FileName);

                        if (string.Equals(fileExtension, ".html", StringComparison.InvariantCultureIgnoreCase)
                            || string.Equals(fileExtension, ".htm", StringComparison.InvariantCultureIgnoreCase))
                        {
                            CreateReportDocument().Save(saveDialog.FileName, Encoding.UTF8);
                        }
                        else if (string.Equals(fileExtension, ".pdf", StringComparison.InvariantCultureIgnoreCase))
                        {
                            HtmlDocument document = CreateReportDocument();
                            // The converter is disposed after one conversion. Scripts and plugins
                            // are off because the snapshot already holds whatever the page's
                            // scripts produced.
                            using (MultiplexingConverter converter = new MultiplexingConverter())
                            {
                                converter.ObjectSettings.Web.EnablePlugins = false;
                                converter.ObjectSettings.Web.EnableJavascript = false;
                                byte[] convertedContent = converter.Convert(document.DocumentNode.OuterHtml);
                                File.WriteAllBytes(saveDialog.FileName, convertedContent);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, Resources.UnknownFileFormatMessage, Resources.UnknownFileFormat);
                            // Returning here skips the success message and Close, so the user can
                            // try again.
                            return;
                        }

                        MessageBox.Show(this, Resources.ReportSavedMessage, Resources.ReportSaved);
                        // The preview closes only after a save that finished without an exception.
                        Close();
                    }
                    catch (Exception)
                    {
                        // Any failure while building, converting or writing shows one generic
                        // message and leaves the dialog open.
                        MessageBox.Show(this, Resources.ErrorSavingFileMessage, Resources.ErrorSavingFile);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current DOM instead of the html passed to LoadHtml, so content added by page
        /// scripts, such as graph images, is kept in the saved file.
        /// </summary>
        private HtmlDocument CreateReportDocument()
        {
            // Indexing [0] assumes a document with an html element has loaded; before that, the
            // lookup fails and the exception reaches SaveReport's catch.
            string html = reportWebBrowser.Document.GetElementsByTagName("html")[0].OuterHtml;

            HtmlDocument reportDocument = new HtmlDocument();
            reportDocument.LoadHtml(html);

            HtmlStripper.StripExcludedHtml(reportDocument);

            return reportDocument;
        }

        #endregion

        #region EVENTS

        private void ReportWebBrowser_DocumentTitleChanged(object sender, EventArgs e)
        {
            // Fires whenever the page's title element changes, so the window caption follows the
            // report title.
            Text = reportWebBrowser.DocumentTitle;
        }

        #endregion

        #region DESIGNER

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            reportWebBrowser = new WebBrowser();
            SuspendLayout();

            reportWebBrowser.AllowWebBrowserDrop = false;
            reportWebBrowser.Dock = DockStyle.Fill;
            reportWebBrowser.IsWebBrowserContextMenuEnabled = false;
            reportWebBrowser.Location = new Point(0, 0);
            reportWebBrowser.MinimumSize = new Size(20, 20);
            reportWebBrowser.Name = "reportWebBrowser";
            reportWebBrowser.Size = new Size(796, 531);
            reportWebBrowser.TabIndex = 0;
            reportWebBrowser.WebBrowserShortcutsEnabled = false;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(796, 531);
            Controls.Add(reportWebBrowser);
            MinimizeBox = false;
            Name = "ReportGenBrowserDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        #endregion

        #region API

        /// <summary>
        /// Exposed to the page as window.external; ComVisible is what lets WebBrowser accept it as
        /// ObjectForScripting, and the lower-case member names are the names the page's script
        /// uses.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        [ComVisible(true)]
        public sealed class ApiRoot : IJSApiRoot
        {
            private readonly ReportPreviewDialog parent;
            private readonly IReadOnlyList<Func<IJSApiRoot, IJSApiGraph>> graphList;
            /// <summary>
            /// Holds the script array built by the graphs getter; it stays null until one build
            /// succeeds.
            /// </summary>
            private object graphsCache;

            public ApiRoot(ReportPreviewDialog parent, IReadOnlyList<Func<IJSApiRoot, IJSApiGraph>> graphs)
            {
                this.parent = parent;
                graphList = graphs;
            }

            /// <summary>
            /// Null until the injected script assigns it, so any member that converts arrays
            /// through it cannot work before then.
            /// </summary>
            public object JSLayer { get; set; }

            public void saveReport()
            {
                parent.SaveReport();
            }

            /// <summary>
            /// Maps a fixed set of label keys to localized resource strings; any other key,
            /// including a differently cased one, returns null.
            /// </summary>
            public string getLabel(string name)
            {
                switch (name)
                {
                    case "PreviewMessage":      return Resources.PreviewMessage;
                    case "ProjectName":         return Resources.ProjectName;
                    case "Location":            return Resources.Location;
                    case "RFSystemInfo":        return Resources.RFSystemInfo;
                    case "Markers":             return Resources.Markers;
                    case "Trace":               return Resources.Trace;
                    case "LimitLine":           return Resources.LimitLine;
                    case "Date":                return Resources.Date;
                    case "Time":                return Resources.Time;
                    case "SerialNumber":        return Resources.SerialNumber;
                    case "Model":               return Resources.Model;
                    case "Frequency":           return Resources.Frequency;
                    case "Distance":            return Resources.Distance;
                    case "CableLoss":           return Resources.CableLoss;
                    case "Pass":                return Resources.Pass;
                    case "Fail":                return Resources.Fail;
                    case "PassFail":            return Resources.PassFail;
                    case "Limit":               return Resources.Limit;
                    case "Min":                 return Resources.Min;
                    case "Max":                 return Resources.Max;
                    case "GraphType":           return Resources.GraphType;
                }
                return null;
            }

            public object graphs
            {
                get
                {
                    // the result is cached because JS invokes this each time a member is accessed
                    try 
                    {
                        // The array is built once from the factories, each called with this root.
                        // If building throws, for example while JSLayer is still null, the catch
                        // returns null and the cache stays empty, so the next access tries again.
                        if (graphsCache == null)
                        {
                            graphsCache = JSLayer.ToJSArray(
                                graphList
                                    .Select(graphFunc => graphFunc(this))
                                    .ToArray());
                        }
                        return graphsCache;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Script-facing view of one ReportGraph; every array it returns is converted through the
        /// root's JSLayer.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        [ComVisible(true)]
        public sealed class ApiGraph : IJSApiGraph
        {
            private readonly IJSApiRoot api;
            private readonly ReportGraph graph;

            public ApiGraph(IJSApiRoot api, ReportGraph graph)
            {
                this.api = api;
                this.graph = graph;
            }

            /// <summary>
            /// The metadata properties below read the first data set only, so a graph with no data
            /// sets makes them throw when read.
            /// </summary>
            private DataFormat data => graph.Data;

            public string fileName => graph.FileName;
            public string graphType => graph.GraphType;

            public string projectName => data.DataSets.First().Metadata.ProjectName;
            public string location => data.DataSets.First().Metadata.Location;
            public string rfSystemInfo => data.DataSets.First().Metadata.RFSystemInfo;

            /// <summary>
            /// colors arrives as a script object and is read through JSLayer. The bitmap is
            /// disposed once encoded, and the result is a PNG data URI that the page can use
            /// directly as an image source.
            /// </summary>
            public string createImage(object colors, int width, int height)
            {
                JSApiColors jsColors = JSApiColors.Create(api.JSLayer, colors);
                using (Bitmap image = graph.CreateImage(jsColors, width, height))
                {
                    return "data:image/png;base64," + BitmapToBase64PNG(image);
                }
            }

            /// <summary>
            /// Saves the bitmap as PNG into memory and returns those bytes as base64 text without
            /// the data URI prefix.
            /// </summary>
            private string BitmapToBase64PNG(Bitmap bitmap)
            {
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }

            /// <summary>
            /// Converts the script color object the same way as createImage and returns the marker
            /// list that ReportGraph builds from it as a script array.
            /// </summary>
            public object getMarkerList(object colors)
            {
                var jsColors = JSApiColors.Create(api.JSLayer, colors);
                var list = graph.CreateMarkerList(jsColors);
                return api.JSLayer.ToJSArray(list.ToArray());
            }

            public object getLimitLineList(object colors)
            {
                var jsColors = JSApiColors.Create(api.JSLayer, colors);
                var list = graph.CreateLimitLineList(jsColors);
                return api.JSLayer.ToJSArray(list.ToArray());
            }

            /// <summary>
            /// Unlike graphs, this and the other array properties are not cached, so each script
            /// access builds a new array.
            /// </summary>
            public object markers =>
                api.JSLayer.ToJSArray(
                    graph.Markers
                        .Select(marker => new JSApiMarker(
                            marker.Enabled,
                            marker.XValue))
                        .ToArray());

            /// <summary>
            /// Direction is passed as its enum name, so the script compares strings rather than
            /// numbers.
            /// </summary>
            public object limitLines =>
                api.JSLayer.ToJSArray(
                    graph.LimitLines
                        .Select(limitLine => new JSApiLimitLine(
                            limitLine.Enabled,
                            limitLine.YValue,
                            limitLine.Direction.ToString()))
                        .ToArray());

            /// <summary>
            /// Builds a nested array with one JSApiTrace per data set, each holding its own script
            /// array of frequency and value points.
            /// </summary>
            public object traces =>
                api.JSLayer.ToJSArray(
                    graph.DataSets
                        .Select(dataset => new JSApiTrace(
                            api.JSLayer.ToJSArray(
                                dataset.Entries
                                    .Select(entry => new JSApiDataPoint(
                                        entry.Frequency,
                                        entry.Number))
                                    .ToArray())))
                        .ToArray());

            public string date => data.DataSets.First().Metadata.Date;
            public string time => data.DataSets.First().Metadata.Time;
            public string serialNumber => data.DataSets.First().Metadata.SerialNumber;
            public string model => data.DataSets.First().Metadata.Model;
        }

        #endregion
    }
}
