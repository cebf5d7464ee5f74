/*
 * Drives the main window through its private handlers and controls, and after each step checks the
 * data model, the graph's TraceData and the list views. OpenMainForm puts a DataFormat into the
 * form without a file dialog. It sets the private currentData, calls LoadDataFormat with the same
 * object and sets hasLoadedFile, so a test keeps its DataFormat and can watch the form change it.
 * Controls and handlers are reached through TestHost by their field and method names, so renaming
 * one breaks these tests only when they run. Dialogs a handler raises are answered by the
 * callbacks passed to TestHost.Modal, in the order they appear.
 */
using System;
using System.IO;
using System.Linq;
using Eto.Forms;
using GraphComponent;
using SiteHawkPCTool.Data;
using Xunit;
using swf = System.Windows.Forms;

namespace SiteHawkPCTool.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The same DataFormat is stored as currentData and passed to LoadDataFormat, so edits made
        /// through the form show up in the caller's object, which the tests assert on.
        /// </summary>
        internal static MainForm OpenMainForm(DataFormat data)
        {
            TestHost.Start();
            var form = new MainForm();
            form.Show();
            TestHost.SetField(form, "currentData", data);
            TestHost.Call(form, "LoadDataFormat", data);
            TestHost.SetField(form, "hasLoadedFile", true);
            return form;
        }

        internal static GraphPage Page(MainForm form, string name)
        {
            return TestHost.Field<GraphPage>(form, name);
        }

        /// <summary>
        /// The trace data the page draws, kept apart from the DataFormat model; tests check both
        /// because the page converts values, such as the limit line's dB.
        /// </summary>
        static TraceData Trace(GraphPage page)
        {
            return TestHost.Field<GraphComponentHolderAutoLabels>(page, "graphComponentHolder").CompositeGraph.TraceData;
        }

        static swf.ListView Markers(GraphPage page)
        {
            return TestHost.Field<swf.ListView>(page, "markersListView");
        }

        /// <summary>
        /// Loads through a written .s1p file and FileLoadOperations, the loader the file-open test
        /// checks; the returned save name is not used.
        /// </summary>
        static DataFormat Sweep()
        {
            var path = TestFiles.Write(TestFiles.ReflectionS1P(10), ".s1p");
            return FileLoadOperations.LoadDataFromFile(path, out string saveFileName);
        }

        [Fact]
        public void OpeningAFileFillsPagesTraceListAndHeader()
        {
            // A minimal .spd document with one data set of two points, plus the model and date
            // that the header labels are checked against.
            var spd = TestFiles.Write("<PlotData><DataSet><Title>a</Title><Model>SH-100</Model><Date>2024/03/05</Date><StartFrequency>1000000</StartFrequency><EndFrequency>2000000</EndFrequency>"
                + "<DataPoint><Real>0.1</Real><Imaginary>0</Imaginary></DataPoint><DataPoint><Real>0.2</Real><Imaginary>0</Imaginary></DataPoint></DataSet></PlotData>", ".spd");
            var data = FileLoadOperations.LoadDataFromFile(spd, out string saveFileName);
            // For an .spd file the save name given back is the opened path itself.
            Assert.Equal(spd, saveFileName);
            // An unknown extension gives null rather than an exception, while an .spd file with
            // the wrong root element throws FileFormatException.
            Assert.Null(FileLoadOperations.LoadDataFromFile(TestFiles.Write("x", ".txt"), out saveFileName));
            Assert.Throws<FileFormatException>(() => FileLoadOperations.LoadDataFromFile(TestFiles.Write("<Other/>", ".spd"), out saveFileName));

            // With a second trace added, each of the three graph pages must hold two point sets
            // and the trace list two rows.
            data.DataSets.Add(Sweep().DataSets[0]);
            using (var form = OpenMainForm(data))
            {
                foreach (var name in new[] { "frequencyGraphPage", "distanceGraphPage", "cableLossGraphPage" })
                {
                    Assert.Equal(2, Trace(Page(form, name)).PointSets.Count);
                }
                Assert.Equal(2, TestHost.Field<swf.ListView>(TestHost.Field<TraceList>(form, "traceList"), "traceListView").VirtualListSize);
                // The header shows the date and model of the first data set, the one read from the
                // .spd file.
                Assert.Equal("2024/03/05", TestHost.Field<swf.Label>(form, "dateValueLabel").Text);
                Assert.Equal("SH-100", TestHost.Field<swf.Label>(form, "deviceModelValueLabel").Text);
            }
        }

        [Fact]
        public void TheWindowSnapshotShowsTheGraph()
        {
            using (var form = OpenMainForm(Sweep()))
            {
                var graph = TestHost.Field<GraphComponentHolderAutoLabels>(Page(form, "frequencyGraphPage"), "graphComponentHolder").CompositeGraph.ToNative();
                // The graph control's bounds are converted from its own coordinates to the form's,
                // which the snapshot uses.
                var area = form.RectangleToClient(graph.RectangleToScreen(graph.ClientRectangle));
                using (var snapshot = WindowPrinter.Snapshot(form))
                {
                    var colours = from x in Enumerable.Range(area.Left, area.Width)
                                  from y in Enumerable.Range(area.Top, area.Height)
                                  select snapshot.GetPixel(x, y);
                    // More than two colours inside the graph's area means more than a background
                    // and one other colour were drawn.
                    Assert.True(colours.Distinct().Count() > 2);
                }
            }
        }

        [Fact]
        public void MarkersAndDeltasAreAddedRemovedAndSaved()
        {
            var data = Sweep();
            using (var form = OpenMainForm(data))
            {
                var page = Page(form, "frequencyGraphPage");
                TestHost.Click(page, "addMarkerToolStripMenuItem_Click");
                // Marker 0 is stored at 1.5e9 in the model, and the trace shows marker 1 at 1500.
                TestHost.Click(page, "addMarkerToolStripMenuItem_Click");
                Assert.Equal(2, data.FrequencyData.Markers.Count);
                Assert.Equal(1.5e9, data.FrequencyData.Markers[0].XValue, 0);
                Assert.Equal(1500, Trace(page).Markers[1].Value, 6);

                // A new delta dialog has nothing chosen, so OK waits.
                using (var fresh = new EditDeltaDialog())
                {
                    Assert.False(TestHost.Field<swf.Button>(fresh, "okButton").Enabled);
                }

                // Marker 1 against the limit line, chosen in the delta dialog.
                TestHost.Modal(() => TestHost.Click(page, "addDeltaToolStripMenuItem_Click"), dialog =>
                {
                    // The first marker on the first trace is position 1, and the limit line is
                    // position 2.
                    TestHost.Field<swf.ComboBox>(dialog, "position1MarkerComboBox").SelectedIndex = 0;
                    TestHost.Field<swf.ComboBox>(dialog, "position1TraceComboBox").SelectedIndex = 0;
                    TestHost.Field<swf.RadioButton>(dialog, "position2LimitLineChoice").Checked = true;
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                // Single throws unless exactly one delta was added; it must be a limit line delta
                // whose marker is the model's first marker object itself.
                var delta = Assert.IsType<DeltaInfoLimitLine>(data.FrequencyData.Deltas.Single());
                Assert.Same(data.FrequencyData.Markers[0], delta.Marker);
                // The markers list shows both markers and the delta as a third row, which is why
                // the delta is removed below by index 2.
                Assert.Equal(3, Markers(page).VirtualListSize);

                // Saved and opened again, the markers, limit line and delta come back.
                var writer = new StringWriter();
                PCToolFileHandler.SaveFile(writer, data);
                var reloaded = PCToolFileHandler.LoadFile(new StringReader(writer.ToString()));
                Assert.Equal(2, reloaded.FrequencyData.Markers.Count);
                Assert.Same(reloaded.FrequencyData.LimitLine, Assert.IsType<DeltaInfoLimitLine>(reloaded.FrequencyData.Deltas.Single()).LimitLine);
                Assert.Equal(data.FrequencyData.LimitLine.YValue, reloaded.FrequencyData.LimitLine.YValue);

                // A marker that a delta uses is not removed.
                var list = Markers(page);
                list.SelectedIndices.Add(0);
                // Removing a marker that a delta uses shows a message, which is closed, and both
                // markers stay.
                TestHost.Modal(() => TestHost.Click(page, "removeToolStripMenuItem_Click"), message => message.Close());
                Assert.Equal(2, data.FrequencyData.Markers.Count);

                // Removing the delta row frees it.
                list.SelectedIndices.Clear();
                // Row 2 is the delta; once it is gone, marker 0 can be removed from both the model
                // and the trace.
                list.SelectedIndices.Add(2);
                TestHost.Click(page, "removeToolStripMenuItem_Click");
                Assert.Empty(data.FrequencyData.Deltas);
                list.SelectedIndices.Clear();
                list.SelectedIndices.Add(0);
                TestHost.Click(page, "removeToolStripMenuItem_Click");
                Assert.Single(data.FrequencyData.Markers);
                Assert.Single(Trace(page).Markers);
            }
        }

        [Fact]
        public void LimitLineBoxMovesTheLineOrTurnsRed()
        {
            // Before a file is open the box, text and direction change nothing.
            TestHost.Start();
            // A window with no file open, where none of the limit line controls may set
            // fileHasChanges.
            using (var empty = new MainForm())
            {
                empty.Show();
                var emptyPage = Page(empty, "frequencyGraphPage");
                TestHost.Field<swf.CheckBox>(emptyPage, "limitLineCheckBox").Checked = false;
                TestHost.Field<swf.TextBox>(emptyPage, "limitLineTextBox").Text = "-15";
                TestHost.Field<swf.ComboBox>(emptyPage, "limitLineDirectionComboBox").SelectedIndex = 1;
                Assert.False(TestHost.Field<bool>(empty, "fileHasChanges"));
            }

            var data = Sweep();
            using (var form = OpenMainForm(data))
            {
                var page = Page(form, "frequencyGraphPage");
                var box = TestHost.Field<swf.TextBox>(page, "limitLineTextBox");
                box.Text = "-15";
                // The box takes dB, while the model stores the linear magnitude 10^(−15/20) ≈
                // 0.178.
                Assert.Equal(-15, Trace(page).LimitLines[0].Value);
                Assert.Equal(System.Math.Pow(10, -15 / 20.0), data.FrequencyData.LimitLine.YValue, 9);

                // Text that does not parse turns the box red and leaves the line where it was.
                box.Text = "abc";
                Assert.Equal(System.Drawing.Color.Red, box.BackColor);
                Assert.Equal(-15, Trace(page).LimitLines[0].Value);

                // Turning the line off is an unsaved change.
                TestHost.SetField(form, "fileHasChanges", false);
                TestHost.Field<swf.CheckBox>(page, "limitLineCheckBox").Checked = false;
                Assert.False(Trace(page).LimitLines[0].Enabled);
                Assert.True(TestHost.Field<bool>(form, "fileHasChanges"));

                // The direction combo colours the trace above the line.
                TestHost.Field<swf.ComboBox>(page, "limitLineDirectionComboBox").SelectedIndex = 1;
                Assert.Equal(LimitLineInfoDirection.Above, data.FrequencyData.LimitLine.Direction);
                Assert.Equal(MarkerColorApplication.AfterMarker, Trace(page).LimitLines[0].ColorApplication);
            }
        }

        [Fact]
        public void ClosingWithUnsavedChangesStaysOpenWhenTheSaveFails()
        {
            using (var form = OpenMainForm(Sweep()))
            {
                // Yes, then a file that cannot be written: the error shows and the window stays.
                TestHost.SetField(form, "fileHasChanges", true);
                // The three callbacks answer, in turn, the unsaved-changes prompt, the save dialog
                // and the error message.
                TestHost.Modal(() => TestHost.Click(form, "exitToolStripMenuItem_Click"),
                    prompt => prompt.DialogResult = swf.DialogResult.Yes,
                    save => TestHost.ChooseFile(save, "/proc/x.spd"),
                    error => error.Close());
                Assert.False(form.IsDisposed);
            }
        }

        [Fact]
        public void FindFirstAndNextMaxMoveTheMarkerToPeaks()
        {
            var data = Sweep();
            using (var form = OpenMainForm(data))
            {
                var page = Page(form, "distanceGraphPage");
                TestHost.Field<swf.TabControl>(form, "tabControl1").SelectedIndex = 1;
                TestHost.Click(page, "addMarkerToolStripMenuItem_Click");
                Markers(page).SelectedIndices.Add(0);
                // The selection handler is called directly after row 0 is selected, so the page
                // has marker 0 selected when the find command runs.
                TestHost.Call(page, "markersListView_SelectedIndexChanged", null, EventArgs.Empty);
                TestHost.Click(page, "findFirstMaxToolStripMenuItem_Click");

                var points = Trace(page).PointSets[0].Points;
                // OrderByDescending is a stable sort, so among equal maxima the earliest point is
                // taken as the peak.
                var peak = points.OrderByDescending(point => point.Y).First();
                Assert.Equal(peak.X, Trace(page).Markers[0].Value);
                // The trace and the model hold the marker at the same value, since both are
                // compared with peak.X.
                Assert.Equal(peak.X, data.DistanceData.Markers[0].XValue, 9);
            }
        }

        [Fact]
        public void TracesAreDroppedInAndRemovedUnlessADeltaUsesThem()
        {
            var data = Sweep();
            using (var form = OpenMainForm(data))
            {
                var dropped = Sweep().DataSets[0];
                // The drop carries a DataSetInfo under its full type name as the data format.
                var drop = new swf.DragEventArgs(new swf.DataObject(typeof(DataSetInfo).FullName, dropped), 0, 0, 0, swf.DragDropEffects.Copy, swf.DragDropEffects.Copy);
                // The handler is called directly with the built DragEventArgs, so no real drag
                // takes place.
                TestHost.Call(form, "MainForm_DragDrop", form, drop);
                Assert.Equal(2, data.DataSets.Count);
                Assert.Equal(2, Trace(Page(form, "cableLossGraphPage")).PointSets.Count);

                var marker = new MarkerInfo(true, 1.5e9);
                data.FrequencyData.Markers.Add(marker);
                // A trace delta that uses both traces blocks removing the dropped one; the message
                // is closed and both traces stay.
                data.FrequencyData.Deltas.Add(new DeltaInfoTrace(marker, data.DataSets[0], dropped));
                var traceList = TestHost.Field<TraceList>(form, "traceList");
                TestHost.Field<swf.TabControl>(form, "tabControl1").SelectedIndex = 3;
                var view = TestHost.Field<swf.ListView>(traceList, "traceListView");
                view.SelectedIndices.Add(1);
                TestHost.Modal(() => TestHost.Click(traceList, "removeTraceToolStripMenuItem_Click"), message => message.Close());
                Assert.Equal(2, data.DataSets.Count);

                data.FrequencyData.Deltas.Clear();
                view.SelectedIndices.Add(1);
                TestHost.Click(traceList, "removeTraceToolStripMenuItem_Click");
                Assert.Single(data.DataSets);

                // Add Trace appends the file's trace and marks the file changed.
                TestHost.SetField(form, "fileHasChanges", false);
                var path = TestFiles.Write(TestFiles.ReflectionS1P(20), ".s1p");
                // The open dialog is answered with the path of the written file.
                TestHost.Modal(() => TestHost.Click(traceList, "addTraceToolStripMenuItem_Click"), dialog => TestHost.ChooseFile(dialog, path));
                Assert.Equal(2, data.DataSets.Count);
                Assert.Equal(2, view.VirtualListSize);
                Assert.True(TestHost.Field<bool>(form, "fileHasChanges"));
                view.SelectedIndices.Clear();
                view.SelectedIndices.Add(1);
                TestHost.Click(traceList, "removeTraceToolStripMenuItem_Click");
                Assert.Single(data.DataSets);

                // The last trace stays.
                view.SelectedIndices.Add(0);
                TestHost.Click(traceList, "removeTraceToolStripMenuItem_Click");
                Assert.Single(data.DataSets);
            }
        }
    }
}
