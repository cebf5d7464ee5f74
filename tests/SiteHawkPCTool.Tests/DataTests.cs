/*
 * Tests for the data layer, each built on text from TestFiles rather than files kept on disk. S1P
 * reading is checked for each of its three number formats and for bad input. A two-set file is
 * saved and reloaded through PCToolFileHandler. The frequency, cable-loss and distance graph views
 * and the marker list are checked against worked values. Graph tests first call TestHost.Start and
 * then make a fresh CompositeGraph. They load a DataFormat into a GraphData view and read the
 * plotted points, captions and marker rows back.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using GraphComponent;
using SiteHawkPCTool.Data;
using Xunit;

namespace SiteHawkPCTool.Tests
{
    public class DataTests
    {
        [Fact]
        public void S1PFilesAreReadInEachUnit()
        {
            // Re/Im rows hold the complex value itself, so 0.5, 0.1 becomes 0.5+0.1i. The start
            // and end frequencies are taken from the first and last rows: 1e6 and 3e6 Hz.
            var reIm = TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\t0.5\t0.1", "3000000\t0.25\t-0.2"));
            var set = reIm.DataSets.Single();
            Assert.Equal(new Complex(0.5, 0.1), set.Entries[0].Number);
            Assert.Equal(new Complex(0.25, -0.2), set.Entries[1].Number);
            Assert.Equal(1e6, set.StartFrequency);
            Assert.Equal(3e6, set.EndFrequency);
            Assert.Equal("SH-100", set.Metadata.Model);
            Assert.Equal("A1234567", set.Metadata.SerialNumber);
            Assert.Equal("2024/03/05", set.Metadata.Date);
            Assert.Equal("14:07:09", set.Metadata.Time);
            Assert.True(set.Metadata.Calibrated);
            Assert.Equal("37.5,-122.25", set.Metadata.Location);

            // Mag/Ang: magnitude 0.5 at 90 degrees is 0.5·(cos 90°, sin 90°) = (0, 0.5). Nine
            // decimal places are used because cos 90° in floating point is not exactly zero.
            var magAng = TestFiles.Read(TestFiles.S1P("Mag/Ang", "1.46", "1000000\t0.5\t90", "2000000\t0.5\t0.5"));
            Assert.Equal(0, magAng.DataSets[0].Entries[0].Number.Real, 9);
            Assert.Equal(0.5, magAng.DataSets[0].Entries[0].Number.Imaginary, 9);

            // dB/Ang: -20 dB is a magnitude of 10^(-20/20) = 0.1, and -45 degrees is -π/4 radians.
            var dbAng = TestFiles.Read(TestFiles.S1P("dB/Ang", "1.46", "1000000\t-20\t-45", "2000000\t-6\t0"));
            Assert.Equal(0.1, dbAng.DataSets[0].Entries[0].Number.Magnitude, 9);
            Assert.Equal(-System.Math.PI / 4, dbAng.DataSets[0].Entries[0].Number.Phase, 9);

            // Firmware before 1.46 writes no serial number that can be trusted.
            Assert.Equal("", TestFiles.Read(TestFiles.S1P("Re/Im", "1.45", "1000000\t0.5\t0.1")).DataSets[0].Metadata.SerialNumber);
        }

        [Fact]
        public void BadS1PFilesAreFileFormatErrors()
        {
            // One fault each, in order: no format line, a non-numeric value, a row with only two
            // columns, no data rows, frequencies that fall, and an unknown format name.
            // Assert.Throws needs exactly FileFormatException, so a parse exception or a subclass
            // escaping would fail the test.
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P(null, "1.46", "1000000\t0.5\t0.1")));
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\tabc\t0.1")));
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\t0.5")));
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P("Re/Im", "1.46")));
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "2000000\t0.5\t0.1", "1000000\t0.5\t0.1")));
            Assert.Throws<FileFormatException>(() => TestFiles.Read(TestFiles.S1P("XY", "1.46", "1000000\t0.5\t0.1")));
        }

        /// <summary>
        /// The two sets come from reflection files at 10 and 20. Only the second gets DTF
        /// parameters and only the first a project name, so the round trip shows whether these
        /// fields stay with their own set.
        /// </summary>
        static DataFormat TwoSetFile()
        {
            var first = TestFiles.Read(TestFiles.ReflectionS1P(10), "first").DataSets[0];
            var second = TestFiles.Read(TestFiles.ReflectionS1P(20), "second").DataSets[0];
            second.Metadata.DTFParameters = new DataSetMetadata.DTFParameterData(0.8, 1, 20, 0.1, DataSetMetadata.DTFParameterData.SmoothingSettings.Normal);
            first.Metadata.ProjectName = "Tower 7";

            // The three modes differ only by the offset added to the marker positions (0, 1, 2
            // Hz), which tells them apart after loading. The third is the cable-loss mode, so its
            // marker b sits at 1.6e9 + 2.
            DataFormatModeData Mode(double offset)
            {
                var a = new MarkerInfo(true, 1.2e9 + offset);
                var b = new MarkerInfo(false, 1.6e9 + offset);
                var limit = new LimitLineInfo(true, 0.2, LimitLineInfoDirection.Above);
                // The deltas point at markers, data sets and the limit line as objects. The saved
                // text holds them as indexes such as OtherMarkerIndex and DataSetIndex, which
                // loading must turn back into the same objects.
                return new DataFormatModeData(new[] { a, b }, limit, new DeltaInfo[] {
                    new DeltaInfoMarker(a, first, b), new DeltaInfoLimitLine(b, second, limit), new DeltaInfoTrace(a, first, second) });
            }

            return new DataFormat(new DataFormatMetadata(true, new DataFormatDisplayInfo(0.5, 0.01, 2e9, 1e9, "Megahertz", "VSWR")),
                new[] { first, second }, Mode(0), Mode(1), Mode(2));
        }

        static string Save(DataFormat data)
        {
            // Saving into a string lets the round trip compare whole texts.
            var writer = new StringWriter();
            PCToolFileHandler.SaveFile(writer, data);
            return writer.ToString();
        }

        [Fact]
        public void SpdFilesRoundTrip()
        {
            var data = TwoSetFile();
            var text = Save(data);
            var loaded = PCToolFileHandler.LoadFile(new StringReader(text));

            // Saving the loaded data must give identical text, so any field lost or changed on
            // load fails here. The checks below then confirm that references resolve to objects
            // inside the loaded data.
            Assert.Equal(text, Save(loaded));
            Assert.Equal(2, loaded.DataSets.Count);
            Assert.Equal("VSWR", loaded.Metadata.DisplayInfo.YUnit);
            Assert.Equal(0.8, loaded.DataSets[1].Metadata.DTFParameters.VelocityOfPropagation);
            Assert.Equal(DataSetMetadata.DTFParameterData.SmoothingSettings.Normal, loaded.DataSets[1].Metadata.DTFParameters.Smoothing);
            foreach (var mode in loaded.ModesData)
            {
                Assert.Equal(LimitLineInfoDirection.Above, mode.LimitLine.Direction);
                var markerDelta = Assert.IsType<DeltaInfoMarker>(mode.Deltas[0]);
                // OtherMarkerIndex 1 must resolve to the mode's own second marker, b, and not to a
                // copy.
                Assert.Same(mode.Markers[1], markerDelta.OtherMarker);
                Assert.Same(mode.LimitLine, Assert.IsType<DeltaInfoLimitLine>(mode.Deltas[1]).LimitLine);
                Assert.Same(loaded.DataSets[1], Assert.IsType<DeltaInfoTrace>(mode.Deltas[2]).OtherDataSet);
            }
            Assert.Equal(1.6e9 + 2, loaded.CableLossData.Markers[1].XValue);
            Assert.False(loaded.CableLossData.Markers[1].Enabled);
        }

        [Fact]
        public void BadSpdFilesAreFileFormatErrors()
        {
            var text = Save(TwoSetFile());
            // OtherMarkerIndex 5 points past the two markers, and DataSetIndex -1 lies below zero.
            // Replace renames both the opening and closing PlotData tags, so the XML stays well
            // formed but the element is missing. Text that is not XML at all must also come out as
            // FileFormatException.
            Assert.Throws<FileFormatException>(() => PCToolFileHandler.LoadFile(new StringReader(text.Replace("<OtherMarkerIndex>1<", "<OtherMarkerIndex>5<"))));
            Assert.Throws<FileFormatException>(() => PCToolFileHandler.LoadFile(new StringReader(text.Replace("<DataSetIndex>1<", "<DataSetIndex>-1<"))));
            Assert.Throws<FileFormatException>(() => PCToolFileHandler.LoadFile(new StringReader(text.Replace("PlotData>", "Plot>"))));
            Assert.Throws<FileFormatException>(() => PCToolFileHandler.LoadFile(new StringReader("not xml")));
        }

        static CompositeGraph Graph()
        {
            TestHost.Start();
            return new CompositeGraph(8f, 10f, 7.5f);
        }

        [Fact]
        public void FrequencyViewShowsReturnLossInMegahertz()
        {
            // The imaginary parts are zero, so the magnitudes are 0.1, 0.5 and 0.01. As 20·log10
            // these are -20, about -6.02 and -40 dB. The frequencies 1e6 to 3e6 Hz plot as 1, 2
            // and 3 MHz.
            var data = TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\t0.1\t0", "2000000\t0.5\t0", "3000000\t0.01\t0"));
            var graph = Graph();
            var graphData = new GraphDataFrequency(graph, ColorHelper.Instance);
            graphData.LoadDataFormat(data);

            var points = graph.TraceData.PointSets.Single().Points;
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, points.Select(point => point.X));
            // Y values are rounded to nine places so floating-point noise does not break an exact
            // comparison.
            Assert.Equal(new[] { -20.0, System.Math.Round(20 * System.Math.Log10(0.5), 9), -40 }, points.Select(point => System.Math.Round(point.Y, 9)));
            Assert.Equal("sweep - (Calibration ON)", graph.TraceData.Caption);
            Assert.Equal("Frequency (1.00 MHz - 3.00 MHz)", graph.TraceData.XAxisCaption);

            // The display info is made from the data range, and the limit line sits half way
            // between its stored (source unit) Y bounds.
            var displayInfo = data.Metadata.DisplayInfo;
            Assert.Equal("Megahertz", displayInfo.XUnit);
            Assert.Equal("Return Loss", displayInfo.YUnit);
            // YMax and YMin are the largest and smallest magnitudes, 0.5 and 0.01, in linear
            // source units, not dB. The limit line sits at (0.5 + 0.01) / 2 = 0.255 and is drawn
            // at 20·log10(0.255) ≈ -11.87 dB.
            Assert.Equal(0.5, displayInfo.YMax, 9);
            Assert.Equal(0.01, displayInfo.YMin, 9);
            Assert.Equal(0.255, data.FrequencyData.LimitLine.YValue, 9);
            Assert.Equal(20 * System.Math.Log10(0.255), graph.TraceData.LimitLines[0].Value, 9);
        }

        [Fact]
        public void CableLossViewHalvesTheAveragedReturnLoss()
        {
            // Twenty rows from 1 to 20 MHz, each with reflection 0.1, that is a return loss of -20
            // dB. Averaging a constant leaves -20, and halving gives the -10 dB expected at every
            // point.
            var rows = Enumerable.Range(1, 20).Select(i => i * 1000000 + "\t0.1\t0").ToArray();
            var data = TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", rows));
            var graph = Graph();
            new GraphDataCableLoss(graph, ColorHelper.Instance).LoadDataFormat(data);

            var points = graph.TraceData.PointSets.Single().Points;
            Assert.Equal(20, points.Count);
            Assert.All(points, point => Assert.Equal(-10, point.Y, 9));
            Assert.Equal("Decibels", data.Metadata.CableLossDisplayInfo.YUnit);
        }

        [Fact]
        public void MarkerListShowsMarkersAndEachKindOfDelta()
        {
            // Trace 1 has magnitudes 0.1, 0.5, 0.01 (-20, -6.02, -40 dB), and trace 2 is 0.01 (-40
            // dB) throughout. The markers sit at 1 and 2 MHz, and the limit line at 0.1 is -20 dB.
            var data = TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\t0.1\t0", "2000000\t0.5\t0", "3000000\t0.01\t0"));
            data.DataSets.Add(TestFiles.Read(TestFiles.S1P("Re/Im", "1.46", "1000000\t0.01\t0", "2000000\t0.01\t0", "3000000\t0.01\t0")).DataSets[0]);
            var mode = data.FrequencyData;
            var a = new MarkerInfo(true, 1e6);
            var b = new MarkerInfo(true, 2e6);
            mode.Markers.Add(a);
            mode.Markers.Add(b);
            mode.LimitLine = new LimitLineInfo(true, 0.1, LimitLineInfoDirection.None);
            mode.Deltas.Add(new DeltaInfoMarker(a, data.DataSets[0], b));
            mode.Deltas.Add(new DeltaInfoLimitLine(b, data.DataSets[0], mode.LimitLine));
            mode.Deltas.Add(new DeltaInfoTrace(a, data.DataSets[0], data.DataSets[1]));

            var graphData = new GraphDataFrequency(Graph(), ColorHelper.Instance);
            graphData.LoadDataFormat(data);
            graphData.UpdateMarkerList();
            var rows = graphData.MarkerListItems.Select(item => item.MarkerItemData).ToList();

            // Two markers on two traces, then the three deltas.
            Assert.Equal(new[] { "1", "1", "2", "2", "1-2", "2-L", "1" }, rows.Select(row => row.ID));
            // Each delta row is the other reference minus the marker's own value. The trace
            // delta's TraceID "1-2" names both traces.
            Assert.Equal(new[] { "1", "2", "1", "2", "1", "1", "1-2" }, rows.Select(row => row.TraceID));
            Assert.Equal("1.00 MHz", rows[0].X);
            // Marker 1 on trace 1 at 1 MHz: 20·log10(0.1) = -20.00 dB.
            Assert.Equal("-20.00 dB", rows[0].Y);
            Assert.Equal("1.00 MHz", rows[4].X);
            // Marker delta 1-2 on trace 1: X is 2 - 1 = 1 MHz, and Y is -6.02 - (-20) ≈ 13.98 dB.
            Assert.Equal((20 * System.Math.Log10(0.5) + 20).ToString("F2") + " dB", rows[4].Y);
            // Limit delta 2-L: the limit line's -20 minus marker 2's -6.02 ≈ -13.98 dB.
            Assert.Equal((-20 - 20 * System.Math.Log10(0.5)).ToString("F2") + " dB", rows[5].Y);
            // Trace delta at marker 1: trace 2's -40 minus trace 1's -20 = -20 dB.
            Assert.Equal("-20.00 dB", rows[6].Y);
            // Row 2 is marker "2", and its colour comes from index 1, so colour indexes start at
            // zero.
            Assert.Equal(ColorHelper.Instance.MarkerColorForIndex(1), rows[2].MarkerColor);
        }

        static double PeakDistance(CompositeGraph graph)
        {
            // The X of the highest point, that is, the distance of the strongest reflection.
            return graph.TraceData.PointSets[0].Points.OrderByDescending(point => point.Y).First().X;
        }

        [Fact]
        public void DistanceViewFindsTheReflection()
        {
            var data = TestFiles.Read(TestFiles.ReflectionS1P(10));
            var graph = Graph();
            var graphData = new GraphDataDistance(graph, ColorHelper.Instance);
            graphData.LoadDataFormat(data);

            // The peak may miss 10 by up to StopDistance/201 either way.
            var step = data.DataSets[0].Metadata.DTFParameters.StopDistance / 201;
            Assert.InRange(PeakDistance(graph), 10 - step, 10 + step);
            double peak = graph.TraceData.PointSets[0].Points.Max(point => point.Y);
            // xUnit rounds both values to whole numbers at precision 0, so 20·log10(0.3) ≈ -10.46
            // only has to match to -10.
            Assert.Equal(20 * System.Math.Log10(0.3), peak, 0);

            // Loss per metre lifts the trace by the loss at that distance.
            data.DataSets[0].Metadata.DTFParameters.LossPerMeter = 0.5;
            graphData.LoadDataFormat(data);
            // At 0.5 dB per metre and a peak near 10 m, the peak rises by about 5 dB.
            Assert.Equal(peak + 0.5 * PeakDistance(graph), graph.TraceData.PointSets[0].Points.Max(point => point.Y), 0);

            // Smoothing widens the peak: its neighbours come closer to it.
            double Spread()
            {
                var points = graph.TraceData.PointSets[0].Points;
                int top = Enumerable.Range(0, points.Count).OrderByDescending(i => points[i].Y).First();
                // The drop from the peak to the point two places after it; a smaller drop means a
                // wider peak.
                return points[top].Y - points[top + 2].Y;
            }
            // The loss is reset to zero so that only the smoothing setting differs between the two
            // spreads.
            data.DataSets[0].Metadata.DTFParameters.LossPerMeter = 0;
            graphData.LoadDataFormat(data);
            double sharp = Spread();
            data.DataSets[0].Metadata.DTFParameters.Smoothing = DataSetMetadata.DTFParameterData.SmoothingSettings.Maximum;
            graphData.LoadDataFormat(data);
            Assert.True(Spread() < sharp);
            Assert.InRange(PeakDistance(graph), 10 - step, 10 + step);
        }
    }
}
