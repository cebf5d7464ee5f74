/*
 * Renders a CompositeGraph in a WinForms window with a fixed layout and checks it by reading pixel
 * colours where the traces, a marker and a limit line should appear. CreateGraph sizes the form so
 * the plot area is exactly the rectangle named by the constants. PixelX and PixelY turn data
 * values into the pixels the graph should use there, and Near allows a pixel of rounding. Each
 * drawn object has its own colour, so the colour at a pixel tells which object drew it. The last
 * tests call the hit test, the automatic label generators and the pixel mapping helpers directly.
 */
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using GraphComponent;
using Xunit;
using sd = System.Drawing;
using swf = System.Windows.Forms;

namespace SiteHawkPCTool.Tests
{
    public class GraphComponentTests
    {
        // The plot area is 400 x 200 pixels at (100, 20); data runs 0..10 in X and 0..100 in Y.
        const int Left = 100, Top = 20, PlotWidth = 400, PlotHeight = 200;

        static readonly Color TraceColor = Colors.Blue;
        static readonly Color OtherTraceColor = Colors.Green;
        static readonly Color MarkerColor = Colors.Red;
        static readonly Color LimitColor = Colors.Magenta;

        /// <summary>
        /// Spreads 0..10 over the plot's columns 0..399, so 10 lands on the last column; for
        /// example 7.5 gives 100 + 399 × 0.75 = 399.25.
        /// </summary>
        static float PixelX(double x)
        {
            return Left + (float)((PlotWidth - 1) * x / 10);
        }

        /// <summary>
        /// Y grows upward, so the value is flipped: 80 gives 20 + 199 × 0.2 = 59.8, and 0 gives the
        /// bottom row, 219.
        /// </summary>
        static float PixelY(double y)
        {
            return Top + (float)((PlotHeight - 1) * (1 - y / 100));
        }

        /// <summary>
        /// The label width, label height and padding match the client size set below, which leaves
        /// exactly a 400 by 200 plot area at (100, 20) for the pixel helpers.
        /// </summary>
        static CompositeGraph CreateGraph(swf.Form form)
        {
            TestHost.Start();
            var graph = new CompositeGraph(8f, 10f, 7.5f)
            {
                YAxisLabelsWidth = Left,
                XAxisLabelsHeight = 50,
                TopPadding = Top,
                RightPadding = 40,
                ShowMarkers = true,
                ShowLimitLines = true,
                ShowGridLines = true,
                RotateYAxisCaption = true,
            };
            graph.BackgroundColor = Colors.White;
            var traceData = new TraceData
            {
                Caption = "Caption",
                XAxisCaption = "Frequency",
                YAxisCaption = "Return Loss",
                XLabels = new AutoLabelsXAxis(50),
                YLabels = new AutoLabelsYAxis(8),
            };
            // A flat trace at 20 and a rising one from 0 to 100.
            traceData.PointSets.Add(new PointSet { Points = new SortedList<DataPoint>(new[] { new DataPoint(10, 20), new DataPoint(0, 20) }), Color = TraceColor });
            // The rising trace follows y = 10x, so (3, 30) lies on it; once the limit line moves
            // to 50, (8, 80) is above the line and (3, 30) below it.
            traceData.PointSets.Add(new PointSet { Points = new SortedList<DataPoint>(new[] { new DataPoint(0, 0), new DataPoint(10, 100) }), Color = OtherTraceColor });
            // The marker is a vertical line at x = 7.5 and the limit line a horizontal one at y =
            // 80; the checks sample them at y = 50 and x = 1, where neither trace passes.
            traceData.Markers.Add(new Marker { Value = 7.5, Color = MarkerColor });
            traceData.LimitLines.Add(new LimitLine { Value = 80, Color = LimitColor });
            // The data range must equal the 0..10 and 0..100 that PixelX and PixelY assume, or
            // every pixel check misses.
            traceData.DataRangeXMin = 0;
            traceData.DataRangeXMax = 10;
            traceData.DataRangeYMin = 0;
            traceData.DataRangeYMax = 100;
            graph.TraceData = traceData;

            var native = graph.ToNative(true);
            native.Dock = swf.DockStyle.Fill;
            // 100 + 400 + 40 by 20 + 200 + 50: the plot area plus the label sizes and padding set
            // above.
            form.ClientSize = new sd.Size(Left + PlotWidth + 40, Top + PlotHeight + 50);
            form.Controls.Add(native);
            form.Show();
            return graph;
        }

        /// <summary>
        /// Compares exact ARGB values in the 3 by 3 block around the rounded point; for PixelX(2) =
        /// 179.8 it searches columns 179 to 181.
        /// </summary>
        static bool Near(sd.Bitmap bitmap, float x, float y, Color color)
        {
            var wanted = sd.Color.FromArgb(color.ToArgb());
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    if (bitmap.GetPixel((int)System.Math.Round(x) + dx, (int)System.Math.Round(y) + dy).ToArgb() == wanted.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void GraphIsDrawnWithTracesMarkerAndLimitLine()
        {
            using (var form = new swf.Form())
            {
                var graph = CreateGraph(form);
                var shown = SiteHawkPCTool.WindowPrinter.Snapshot(graph.ToNative());

                // Each point lies on one object: (2, 20) on the flat trace, (3, 30) on the rising
                // one, (7.5, 50) on the marker and (1, 80) on the limit line.
                Assert.True(Near(shown, PixelX(2), PixelY(20), TraceColor));
                Assert.True(Near(shown, PixelX(3), PixelY(30), OtherTraceColor));
                Assert.True(Near(shown, PixelX(7.5), PixelY(50), MarkerColor));
                Assert.True(Near(shown, PixelX(1), PixelY(80), LimitColor));
                // Labels and captions put dark text outside the plot area.
                Assert.Contains(Enumerable.Range(0, Left).SelectMany(x => Enumerable.Range(Top, PlotHeight).Select(y => shown.GetPixel(x, y))), c => c.R < 100 && c.G < 100 && c.B < 100);

                // The same drawing code renders the graph to an Eto bitmap.
                var bitmap = new Bitmap(shown.Width, shown.Height, PixelFormat.Format32bppRgba);
                // Draw renders onto an Eto bitmap at the snapshot's size, so the same pixel
                // positions apply.
                using (var g = new Graphics(bitmap))
                {
                    graph.Draw(g, new Size(shown.Width, shown.Height));
                }
                // Under the WinForms platform the Eto bitmap's control object is a System.Drawing
                // bitmap, so Near can read it.
                var rendered = (sd.Bitmap)bitmap.ControlObject;
                Assert.True(Near(rendered, PixelX(2), PixelY(20), TraceColor));
                Assert.True(Near(rendered, PixelX(7.5), PixelY(50), MarkerColor));
                Assert.True(Near(rendered, PixelX(1), PixelY(80), LimitColor));
            }
        }

        [Fact]
        public void DraggingMovesMarkerAndLimitLine()
        {
            using (var form = new swf.Form())
            {
                var graph = CreateGraph(form);
                var native = graph.ToNative();
                int moved = 0;
                graph.MarkerMoved += (sender, e) => moved++;

                // PixelX(5) is 299.5; truncated to 299 and plus one it gives 300, which maps back
                // to 200 × 10 / 399 ≈ 5.01, equal to 5 at one decimal.
                TestHost.Mouse(native, "OnMouseDown", (int)PixelX(7.5), (int)PixelY(50));
                TestHost.Mouse(native, "OnMouseMove", (int)PixelX(5) + 1, (int)PixelY(50));
                TestHost.Mouse(native, "OnMouseUp", (int)PixelX(5) + 1, (int)PixelY(50));
                Assert.Equal(5, graph.TraceData.Markers[0].Value, 1);
                // One drag raises MarkerMoved once, and the limit line drag below raises the same
                // event.
                Assert.Equal(1, moved);

                TestHost.Mouse(native, "OnMouseDown", (int)PixelX(1), (int)PixelY(80));
                // PixelY(60) = 99.6 truncates to 99, which maps back to 100 × (1 − 79 / 199) ≈
                // 60.3, equal to 60 at zero decimals.
                TestHost.Mouse(native, "OnMouseMove", (int)PixelX(1), (int)PixelY(60));
                TestHost.Mouse(native, "OnMouseUp", (int)PixelX(1), (int)PixelY(60));
                Assert.Equal(60, graph.TraceData.LimitLines[0].Value, 0);
                Assert.Equal(2, moved);

                // Moving with no button pressed after the release moves nothing.
                TestHost.Mouse(native, "OnMouseMove", (int)PixelX(1), (int)PixelY(40), swf.MouseButtons.None);
                Assert.Equal(60, graph.TraceData.LimitLines[0].Value, 0);
                Assert.Equal(2, moved);
            }
        }

        [Fact]
        public void LimitLineColoursTheTraceAboveOrBelowIt()
        {
            using (var form = new swf.Form())
            {
                var graph = CreateGraph(form);
                var limitLine = graph.TraceData.LimitLines[0];
                // At 50 the limit line splits the rising trace: (8, 80) is above it and (3, 30)
                // below it, and the flat trace at 20 stays below.
                limitLine.Value = 50;

                // With AfterMarker only the parts above the line take its colour; with
                // BeforeMarker, only the parts below.
                limitLine.ColorApplication = MarkerColorApplication.AfterMarker;
                var above = SiteHawkPCTool.WindowPrinter.Snapshot(graph.ToNative());
                Assert.True(Near(above, PixelX(8), PixelY(80), LimitColor));
                Assert.True(Near(above, PixelX(2), PixelY(20), LimitColor) == false);
                Assert.True(Near(above, PixelX(3), PixelY(30), OtherTraceColor));

                limitLine.ColorApplication = MarkerColorApplication.BeforeMarker;
                var below = SiteHawkPCTool.WindowPrinter.Snapshot(graph.ToNative());
                Assert.True(Near(below, PixelX(2), PixelY(20), LimitColor));
                Assert.True(Near(below, PixelX(3), PixelY(30), LimitColor));
                Assert.True(Near(below, PixelX(8), PixelY(80), OtherTraceColor));
            }
        }

        [Fact]
        public void FindGraphObjectFindsTraceMarkerOrNothing()
        {
            using (var form = new swf.Form())
            {
                var graph = CreateGraph(form);
                var traceData = graph.TraceData;

                // Hits are taken a few pixels off the objects: 2 below the flat trace at x = 6, 3
                // left of the marker and 1 below the limit line. At (2, 60) the traces are at 20
                // and the lines are at x = 7.5 and y = 80, so nothing is found.
                Assert.Same(traceData.PointSets[0], graph.FindGraphObject(new PointF(PixelX(6), PixelY(20) + 2)));
                Assert.Same(traceData.Markers[0], graph.FindGraphObject(new PointF(PixelX(7.5) - 3, PixelY(60))));
                Assert.Same(traceData.LimitLines[0], graph.FindGraphObject(new PointF(PixelX(1), PixelY(80) + 1)));
                Assert.Null(graph.FindGraphObject(new PointF(PixelX(2), PixelY(60))));

                // A trace of one point has no line to be near.
                traceData.PointSets.Add(new PointSet { Points = new SortedList<DataPoint>(new[] { new DataPoint(9, 90) }) });
                // The single point (9, 90) must change neither result.
                Assert.Same(traceData.Markers[0], graph.FindGraphObject(new PointF(PixelX(7.5) - 3, PixelY(60))));
                Assert.Null(graph.FindGraphObject(new PointF(PixelX(2), PixelY(60))));
            }
        }

        [Fact]
        public void AutoLabelsAreRoundedValuesInsideTheRange()
        {
            var traceData = new TraceData { DataRangeXMin = 1000.5, DataRangeXMax = 2000, DataRangeYMin = -43, DataRangeYMax = 0 };

            // 500 pixels at 50 per label allow 10 steps: a step of 100 from the first one past the minimum.
            Assert.Equal(new[] { 1100.0, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000 },
                new AutoLabelsXAxis(50).XLabels(traceData, 500));
            // 8 steps over 43 dB need a step of 10.
            Assert.Equal(new[] { -40.0, -30, -20, -10, 0 }, new AutoLabelsYAxis(8).YLabels(traceData, 10));
            // Small steps come out rounded, not as 0.30000000000000004.
            traceData.DataRangeYMin = 0;
            traceData.DataRangeYMax = 0.3;
            Assert.Equal(new[] { 0.0, 0.05, 0.1, 0.15, 0.2, 0.25, 0.3 }, new AutoLabelsYAxis(8).YLabels(traceData, 10));
            // An empty range has no labels, nor has one within the values' rounding noise.
            Assert.Empty(new AutoLabelsXAxis(50).XLabels(new TraceData(), 500));
            traceData.DataRangeYMin = -10.457;
            traceData.DataRangeYMax = -10.457 + 1e-14;
            Assert.Empty(new AutoLabelsYAxis(8).YLabels(traceData, 10));
        }

        [Fact]
        public void PixelMappingRoundTrips()
        {
            // With 101 pixels the mapping spans 100 steps, just as PixelX and PixelY use the width
            // minus one: x = 5 of 10 gives 50, and y = 2.5 flips to 100 × (1 − 0.25) = 75. The
            // last two lines map those pixels back to the same values.
            var range = new DisplayRange(new Size(101, 101), 10, 0, 10, 0);
            Assert.Equal(50, TraceGraphHelpers.PointXValue(5, range));
            Assert.Equal(75, TraceGraphHelpers.PointYValue(2.5, range));
            Assert.Equal(5, TraceGraphHelpers.ValueFromPointX(50, range));
            Assert.Equal(2.5, TraceGraphHelpers.ValueFromPointY(75, range));
        }
    }
}
