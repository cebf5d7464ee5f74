/*
 * Drives the main window's edit dialogs end to end and checks where each edit lands: on the graph
 * pages, in the loaded DataFormat's metadata, or in the header labels. Each test opens a main form
 * over a reflection sweep. TestHost.Modal runs an action that opens a dialog, and its second
 * argument works on that dialog: it sets controls found by their private field names and presses
 * OK. The language test changes the persisted settings instead, and puts the earlier value back in
 * a finally block.
 */
using System.Linq;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Properties;
using Xunit;
using swf = System.Windows.Forms;

namespace SiteHawkPCTool.Tests
{
    public class DialogTests
    {
        static MainForm Open(DataFormat data) => ProgramTests.OpenMainForm(data);

        /// <summary>
        /// Each call reads the sweep through TestFiles.Read, while ProgramTests loads the same
        /// sweep from a written .s1p file.
        /// </summary>
        static DataFormat Sweep() => TestFiles.Read(TestFiles.ReflectionS1P(10));

        static GraphPage Page(MainForm form, string name) => ProgramTests.Page(form, name);

        [Fact]
        public void AxisChangeReachesAllPagesAndTheFile()
        {
            var data = Sweep();
            using (var form = Open(data))
            {
                // The unit chosen for the frequency page's Y axis is expected on the distance page
                // and in both display infos, but not on the cable loss page, which keeps Decibels.
                TestHost.Modal(() => Page(form, "frequencyGraphPage").EditYAxis(), dialog =>
                {
                    var units = TestHost.Field<swf.ComboBox>(dialog, "unitComboBox");
                    // Items are matched by their text, so the test does not depend on the item
                    // order; FindIndex gives -1 if no item reads VSWR.
                    units.SelectedIndex = units.Items.Cast<object>().ToList().FindIndex(unit => unit.ToString() == "VSWR");
                    // OK waits for a minimum below the maximum.
                    foreach (var range in new[] { "3 1", "2 2" })
                    {
                        // "3 1" puts the minimum above the maximum and "2 2" makes them equal;
                        // both must leave OK disabled.
                        TestHost.Field<swf.TextBox>(dialog, "minTextBox").Text = range.Split(' ')[0];
                        TestHost.Field<swf.TextBox>(dialog, "maxTextBox").Text = range.Split(' ')[1];
                        Assert.False(TestHost.Field<swf.Button>(dialog, "okButton").Enabled);
                    }
                    TestHost.Field<swf.TextBox>(dialog, "minTextBox").Text = "1";
                    TestHost.Field<swf.TextBox>(dialog, "maxTextBox").Text = "3";
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal("VSWR", Page(form, "frequencyGraphPage").GraphData.YUnit.LongName);
                Assert.Equal("VSWR", Page(form, "distanceGraphPage").GraphData.YUnit.LongName);
                Assert.Equal("Decibels", Page(form, "cableLossGraphPage").GraphData.YUnit.LongName);
                Assert.Equal("VSWR", data.Metadata.DisplayInfo.YUnit);
                // The stored maximum is 0.5, not the typed 3: (3 − 1) / (3 + 1) = 0.5, the
                // reflection magnitude for a VSWR of 3.
                Assert.Equal(0.5, data.Metadata.DisplayInfo.YMax, 9);
                Assert.Equal("VSWR", data.Metadata.DistanceDisplayInfo.YUnit);

                // Feet on the distance page: the shown range is converted with the unit.
                TestHost.Modal(() => Page(form, "distanceGraphPage").EditXAxis(), dialog =>
                {
                    var units = TestHost.Field<swf.ComboBox>(dialog, "unitComboBox");
                    units.SelectedIndex = units.Items.Cast<object>().ToList().FindIndex(unit => unit.ToString() == "Feet");
                    // 3.2808399 is feet per metre, so the dialog must already show the stored
                    // distance maximum in feet, at two decimals, as soon as the unit changes and
                    // before OK.
                    Assert.Equal((data.Metadata.DistanceDisplayInfo.XMax * 3.2808399).ToString("F2"), TestHost.Field<swf.TextBox>(dialog, "maxTextBox").Text);
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                // The metadata keeps the unit's long name, while the page's unit gives "ft" as its
                // short name.
                Assert.Equal("Feet", data.Metadata.DistanceDisplayInfo.XUnit);
                Assert.Equal("ft", Page(form, "distanceGraphPage").GraphData.XUnit.ShortName);
            }
        }

        [Fact]
        public void DtfParametersChangeTheDistanceTrace()
        {
            var data = Sweep();
            using (var form = Open(data))
            {
                var page = (GraphPageDistance)Page(form, "distanceGraphPage");
                TestHost.Modal(() => page.EditDTFParameters(), dialog =>
                {
                    // A velocity above 1 is refused; a stop distance past the maximum too.
                    var velocity = TestHost.Field<swf.TextBox>(dialog, "velocityOfPropagationTextBox");
                    velocity.Text = "1.5";
                    // A refused value turns its box red and disables OK; the velocity is set back
                    // to 0.5 before the stop distance is tried.
                    Assert.Equal(System.Drawing.Color.Red, velocity.BackColor);
                    Assert.False(TestHost.Field<swf.Button>(dialog, "okButton").Enabled);
                    velocity.Text = "0.5";
                    var stop = TestHost.Field<swf.TextBox>(dialog, "stopDistanceTextBox");
                    stop.Text = "100";
                    Assert.Equal(System.Drawing.Color.Red, stop.BackColor);
                    stop.Text = "12";
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                // The dialog's values are written into the first data set's DTF parameters.
                var parameters = data.DataSets[0].Metadata.DTFParameters;
                Assert.Equal(0.5, parameters.VelocityOfPropagation);
                Assert.Equal(12, parameters.StopDistance, 9);
                // At half the speed the reflection shows at half the distance.
                var points = Page(form, "distanceGraphPage").GraphData.CurrentData == data
                    ? TestHost.Field<GraphComponentHolderAutoLabels>(page, "graphComponentHolder").CompositeGraph.TraceData.PointSets[0].Points : null;
                // If the page no longer shows data, points is null and this line throws, so the
                // test also fails when the page's data was replaced.
                Assert.InRange(points.OrderByDescending(point => point.Y).First().X, 4.8, 5.2);
            }
        }

        [Fact]
        public void MarkerValueAndTraceMetadataAreEdited()
        {
            var data = Sweep();
            using (var form = Open(data))
            {
                var page = Page(form, "frequencyGraphPage");
                TestHost.Click(page, "addMarkerToolStripMenuItem_Click");
                var list = TestHost.Field<swf.ListView>(page, "markersListView");
                // Selecting row 0 makes ItemActivate open the value dialog for the first marker.
                list.SelectedIndices.Add(0);
                TestHost.Modal(() => TestHost.Click(page, "markersListView_ItemActivate"), dialog =>
                {
                    TestHost.Field<swf.TextBox>(dialog, "valueTextBox").Text = "1234.5";
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                // The typed 1234.5 is stored as 1234.5e6, so the dialog's value is scaled by 10^6
                // into the model's X value.
                Assert.Equal(1234.5e6, data.FrequencyData.Markers[0].XValue, 0);

                TestHost.Field<swf.TabControl>(form, "tabControl1").SelectedIndex = 3;
                var traceList = TestHost.Field<TraceList>(form, "traceList");
                TestHost.Field<swf.ListView>(traceList, "traceListView").SelectedIndices.Add(0);
                TestHost.Modal(() => TestHost.Click(traceList, "traceListView_ItemActivate"), dialog =>
                {
                    TestHost.Field<swf.TextBox>(dialog, "serialNumberTextBox").Text = "B7654321";
                    TestHost.Field<swf.TextBox>(dialog, "deviceModelTextBox").Text = "SH-200";
                    TestHost.Field<swf.Button>(dialog, "okButton").PerformClick();
                });
                // The header labels pick up the edited serial number and model as soon as OK is
                // pressed.
                Assert.Equal("B7654321", TestHost.Field<swf.Label>(form, "serialNumberValueLabel").Text);
                Assert.Equal("SH-200", TestHost.Field<swf.Label>(form, "deviceModelValueLabel").Text);
            }
        }

        [Fact]
        public void LanguageChoiceIsSaved()
        {
            // Started here because this test opens no main form through OpenMainForm.
            TestHost.Start();
            string before = Settings.Default.LanguageName;
            try
            {
                using (var dialog = new GlobalSettingsDialog())
                {
                    TestHost.Field<swf.ComboBox>(dialog, "languageComboBox").SelectedIndex = 2;
                    // Clicking OK shows a message box, which the callback closes.
                    TestHost.Modal(() => TestHost.Click(dialog, "okButton_Click"), message => message.Close());
                }
                // Item 2 of the language combo must be saved as "es".
                Assert.Equal("es", Settings.Default.LanguageName);
            }
            finally
            {
                // The old value is written back to the settings store, so the change does not
                // outlive the test.
                Settings.Default.LanguageName = before;
                Settings.Default.Save();
            }
        }
    }
}
