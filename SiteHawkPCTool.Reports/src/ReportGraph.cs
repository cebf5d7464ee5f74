/*
 * Turns a loaded file into what a report shows: a graph image, a marker list and a limit-line
 * list, all in one view mode. Subclasses choose the mode: they supply the graph data type and the
 * mode's stored markers and limit line. CreateImage, CreateMarkerList and CreateLimitLineList each
 * build a fresh graph through LoadGraph, so calls share no drawing state, only FileName and Data.
 * The colour provider passed in is used both by the graph data and by the lists' own colour
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using GraphComponent;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Reports.JSApi;

namespace SiteHawkPCTool.Reports
{
    /// <summary>
    /// One graph of a report: a loaded file shown in one view mode. The image and the lists are
    /// made the way the program's graph pages show them, with the report's colours.
    /// </summary>
    public abstract class ReportGraph
    {
        protected ReportGraph(string fileName, DataFormat data)
        {
            FileName = fileName;
            Data = data;
        }

        public string FileName { get; }

        public DataFormat Data { get; }

        public abstract string GraphType { get; }

        /// <summary>
        /// LoadGraph calls this on the fully configured graph, then loads Data into the result.
        /// </summary>
        protected abstract GraphData CreateGraphData(CompositeGraph graph, IGraphColorProvider colorProvider);

        protected abstract DataFormatModeData GetModeData(DataFormat data);

        public IEnumerable<MarkerInfo> Markers => GetModeData(Data).Markers;

        /// <summary>
        /// The mode's single limit line, or none before a graph of this mode was ever loaded.
        /// </summary>
        public IEnumerable<LimitLineInfo> LimitLines => new[] { GetModeData(Data).LimitLine }.Where(limitLine => limitLine != null);

        public IEnumerable<DataSetInfo> DataSets => Data.DataSets;

        /// <summary>
        /// A graph set up as the program's graph pages set theirs, with the data loaded.
        /// </summary>
        private CompositeGraph LoadGraph(IGraphColorProvider colors, out GraphData graphData)
        {
            var graph = new CompositeGraph(8f, 10f, 7.5f);
            graph.YAxisLabelsWidth = 100;
            graph.XAxisLabelsHeight = 50;
            graph.TopPadding = 20;
            graph.RightPadding = 40;
            graph.BackgroundColor = Colors.White;
            graph.RotateYAxisCaption = true;
            graph.ShowMarkers = true;
            graph.ShowLimitLines = true;
            graph.ShowGridLines = true;

            // graphData is handed back to callers because the marker list lives there, while the
            // graph itself exposes TraceData.
            graphData = CreateGraphData(graph, colors);
            graphData.LoadDataFormat(Data);
            return graph;
        }

        public System.Drawing.Bitmap CreateImage(JSApiColors colors, int width, int height)
        {
            var graph = LoadGraph(colors, out GraphData graphData);

            // The cast at the return assumes the platform's bitmap wraps a System.Drawing.Bitmap;
            // if it does not, the cast throws InvalidCastException.
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgba);
            // The graphics is disposed before the bitmap is handed out, so drawing has ended
            // first.
            using (var graphics = new Graphics(bitmap))
            {
                graph.Draw(graphics, new Size(width, height));
            }
            return (System.Drawing.Bitmap)bitmap.ControlObject;
        }

        public IEnumerable<JSApiMarkerListEntry> CreateMarkerList(JSApiColors colors)
        {
            LoadGraph(colors, out GraphData graphData);
            // The marker rows are built from the loaded data by this call before MarkerListItems
            // is read.
            graphData.UpdateMarkerList();
            return graphData.MarkerListItems
                .Select(item => item.MarkerItemData)
                .Select(row => new JSApiMarkerListEntry(row.ID, row.TraceID, row.X, row.Y,
                    ToHtml(row.MarkerColor), ToHtml(row.TraceColor), ToHtml(row.BackColor)))
                .ToList();
        }

        public IEnumerable<JSApiLimitLineListEntry> CreateLimitLineList(JSApiColors colors)
        {
            var traceData = LoadGraph(colors, out GraphData graphData).TraceData;
            // Values are formatted like the y-axis labels, and the index picks the colour, so the
            // n-th line gets LimitLineColorForIndex(n).
            return traceData.LimitLines
                .Select((limitLine, i) => new JSApiLimitLineListEntry(
                    traceData.YLabelFormatter.FormatDouble(traceData, limitLine.Value),
                    ToHtml(colors.LimitLineColorForIndex(i)),
                    ToHtml(colors.ListMainColor)))
                .ToList();
        }

        private static string ToHtml(System.Drawing.Color color)
        {
            // Alpha is dropped; for example R=255, G=64, B=64 gives "#FF4040".
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }
}
