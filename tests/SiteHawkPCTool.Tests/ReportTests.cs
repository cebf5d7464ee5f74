/*
 * Tests the report preview's script bridge, its HTML stripping and the program's native-library
 * switches. PageLayer gives the bridge arrays it can create, fill and read, and each Page colour
 * list holds exactly one colour, so every colour the bridge reports can be matched to its source.
 * The first test builds an ApiRoot over three graphs of a sweep with one reflection 10 m away,
 * then checks labels, graph details, the rendered PNG, the marker and limit-line lists and the raw
 * points. The last test runs Program.Main through reflection with the delete and extract switches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HtmlAgilityPack;
using SiteHawkPCTool.Reports;
using SiteHawkPCTool.Reports.JSApi;
using Xunit;

namespace SiteHawkPCTool.Tests
{
    /// <summary>
    /// Plays the report page's script side: its arrays and the bridge's JSLayer functions.
    /// </summary>
    public class PageArray
    {
        public object[] Items;

        public int length => Items.Length;
    }

    public class PageLayer
    {
        /// <summary>
        /// The new array starts with every slot null; setArrayAt and getArrayAt index it directly,
        /// so an index outside 0..length-1 throws IndexOutOfRangeException.
        /// </summary>
        public PageArray createArray(int length) => new PageArray { Items = new object[length] };

        public void setArrayAt(PageArray array, int i, object value) => array.Items[i] = value;

        public object getArrayAt(PageArray array, int i) => array.Items[i];
    }

    public class PageListColors
    {
        public string mainColor = "#FFFFFF";
        public string altColor = "#EEEEEE";
        public string textColor = "#000000";
    }

    public class PageColors
    {
        public PageListColors listColors = new PageListColors();
        /// <summary>
        /// One colour per list, with one marker, one limit line and one trace, lets the rows below
        /// be checked against #FF0000, #00FF00 and #0000FF.
        /// </summary>
        public PageArray markerColors = new PageArray { Items = new object[] { "#FF0000" } };
        public PageArray limitLineColors = new PageArray { Items = new object[] { "#00FF00" } };
        public PageArray traceColors = new PageArray { Items = new object[] { "#0000FF" } };
    }

    public class ReportTests
    {
        /// <summary>
        /// Unwraps an array the bridge returned and casts every item; this throws
        /// InvalidCastException if the object is not a PageArray or an item is not a T.
        /// </summary>
        static T[] Items<T>(object array) => ((PageArray)array).Items.Cast<T>().ToArray();

        [Fact]
        public void ApiRootServesTheGraphsToThePage()
        {
            // The call itself does nothing, but it runs TestHost's static constructor, which
            // attaches the Eto WinForms application before any graph is built.
            TestHost.Start();
            var data = TestFiles.Read(TestFiles.ReflectionS1P(10));
            data.DataSets[0].Metadata.ProjectName = "Tower 7";
            data.FrequencyData.Markers.Add(new Data.MarkerInfo(true, 1.5e9));
            var graphs = new ReportGraph[] { new ReportGraphFrequency("a.s1p", data), new ReportGraphDistance("a.s1p", data), new ReportGraphCableLoss("a.s1p", data) };
            // Each graph is passed as a factory that takes the root, so every ApiGraph is built
            // with the root it belongs to; the first argument is null.
            var root = new ReportPreviewDialog.ApiRoot(null, graphs.Select<ReportGraph, Func<IJSApiRoot, IJSApiGraph>>(graph => api => new ReportPreviewDialog.ApiGraph(api, graph)).ToList());
            // Set before any member that returns an array is read, so those arrays come back as
            // PageArray and Items can unwrap them.
            root.JSLayer = new PageLayer();

            Assert.Equal("Markers", root.getLabel("Markers"));
            Assert.Null(root.getLabel("NoSuchLabel"));

            var apiGraphs = Items<IJSApiGraph>(root.graphs);
            Assert.Equal(new[] { "Frequency", "Distance", "CableLoss" }, apiGraphs.Select(graph => graph.graphType));
            var frequency = apiGraphs[0];
            Assert.Equal("Tower 7", frequency.projectName);
            // SH-100 is the model field in the first header line that TestFiles.S1P writes.
            Assert.Equal("SH-100", frequency.model);

            // The image is a PNG of the asked size with the trace's colour in it.
            var uri = frequency.createImage(new PageColors(), 400, 300);
            Assert.StartsWith("data:image/png;base64,", uri);
            // Substring(22) skips the 22-character "data:image/png;base64," prefix.
            using (var image = new System.Drawing.Bitmap(new MemoryStream(Convert.FromBase64String(uri.Substring(22)))))
            {
                Assert.Equal(400, image.Width);
                Assert.Equal(300, image.Height);
                // Scans all 120,000 pixels for pure blue, the only trace colour in PageColors.
                Assert.Contains(Enumerable.Range(0, 400).SelectMany(x => Enumerable.Range(0, 300).Select(y => image.GetPixel(x, y))), pixel => pixel.R == 0 && pixel.G == 0 && pixel.B == 255);
            }

            var rows = Items<IJSApiMarkerListEntry>(frequency.getMarkerList(new PageColors()));
            Assert.Equal("1", rows.Single().id);
            Assert.Equal("1500.00 MHz", rows[0].x);
            Assert.Equal("#FF0000", rows[0].color);
            Assert.Equal("#0000FF", rows[0].traceColor);
            var limit = Items<IJSApiLimitLineListEntry>(frequency.getLimitLineList(new PageColors())).Single();
            Assert.EndsWith(" dB", limit.y);
            Assert.Equal("#00FF00", limit.color);

            var markers = Items<IJSApiMarker>(frequency.markers);
            Assert.Equal(1.5e9, markers.Single().xValue);
            Assert.Equal("None", Items<IJSApiLimitLine>(frequency.limitLines).Single().direction);
            var points = Items<IJSApiDataPoint>(Items<IJSApiTrace>(frequency.traces).Single().dataPoints);
            // ReflectionS1P writes 201 points from 1 GHz, and each stored Re/Im pair has magnitude
            // 0.3, compared here to 9 decimal places.
            Assert.Equal(201, points.Length);
            Assert.Equal(1e9, points[0].x);
            Assert.Equal(0.3, points[0].yMagnitude, 9);
        }

        [Fact]
        public void ExcludedHtmlIsStripped()
        {
            var document = new HtmlDocument();
            // Marks exclusion both as a bare attribute and as ="true"; the script and the div with
            // its button should go, while the unmarked title and paragraph stay.
            document.LoadHtml("<html><head><script data-report-exclude>bridge()</script><title>T</title></head><body><div data-report-exclude=\"true\"><button>Save</button></div><p>kept</p></body></html>");
            HtmlStripper.StripExcludedHtml(document);
            var html = document.DocumentNode.OuterHtml;
            Assert.DoesNotContain("bridge", html);
            Assert.DoesNotContain("button", html);
            Assert.Contains("<p>kept</p>", html);
            Assert.Contains("<title>T</title>", html);
        }

        [Fact]
        public void DeleteNativeLibrariesRemovesTheConverterFiles()
        {
            var directory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // An empty file with the converter library's name, placed beside the executable where
            // the delete switch looks.
            var library = Path.Combine(directory, "libwkhtmltox0.so");
            File.WriteAllText(library, "");
            // Main is static and non-public, so it is found by reflection on the assembly that
            // holds MainForm.
            var main = typeof(MainForm).Assembly.GetType("SiteHawkPCTool.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            main.Invoke(null, new object[] { new[] { "-deleteNativeLibraries" } });
            Assert.False(File.Exists(library));

            // Extracting only checks that the converter program is there.
            main.Invoke(null, new object[] { new[] { "-extractNativeLibraries" } });
        }
    }
}
