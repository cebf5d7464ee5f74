/*
 * Main window that holds one loaded DataFormat, pushes it into three graph pages and a trace list,
 * and tracks unsaved edits. Opening a file, dropping a data set, and any child's DataUpdated event
 * all go through LoadDataFormat. LoadDataFormat refreshes every view and the project and metadata
 * fields from the first data set. Edits in the project text boxes write back into that first data
 * set and set fileHasChanges, as do FileChanged events from the children. ConfirmCloseFile guards
 * both opening another file and closing the form. While a child reports a trace drag in progress,
 * drag-over and drop on this form are ignored.
 */
using SiteHawkPCTool.Data;
using static SiteHawkPCTool.Data.Units;
using SiteHawkPCTool.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;

namespace SiteHawkPCTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set only by a successful open. ConfirmCloseFile prompts only when this and
        /// fileHasChanges are both true.
        /// </summary>
        private bool hasLoadedFile;
        private bool fileHasChanges;

        /// <summary>
        /// Null until a file is opened or saved. SaveHandler falls back to Save As while it is
        /// null.
        /// </summary>
        private string saveFileName;

        /// <summary>
        /// Null until a file is opened, and most menu and drop handlers return early while it is
        /// null. The text boxes and drops mutate this same object in place.
        /// </summary>
        private DataFormat currentData;

        /// <summary>
        /// True between a child's DragTraceStarted and DragTraceFinished events.
        /// </summary>
        private bool isDragging;

        public MainForm()
        {
            InitializeComponent();

            // Appends the assembly version to the title that InitializeComponent loaded from
            // resources.
            Text = $"{Text} - {Assembly.GetExecutingAssembly().GetName().Version.ToString()}";

            // Runs after InitializeComponent so the recursion reaches every designer-created
            // control. Controls added later get no drop handlers.
            ApplyDropEvents(this);
        }

        /// <summary>
        /// Fixed order of the graph pages that broadcasts fan out to. The trace list is loaded
        /// separately in LoadDataFormat.
        /// </summary>
        private IEnumerable<GraphPage> GraphPages()
        {
            yield return frequencyGraphPage;
            yield return distanceGraphPage;
            yield return cableLossGraphPage;
        }

        public GraphPage CurrentPage
        {
            get
            {
                // Casts the selected tab's first child, so this is null whenever that child is not
                // a GraphPage.
                return tabControl1.SelectedTab.Controls[0] as GraphPage;
            }
        }

        private void ApplyDropEvents(Control control)
        {
            control.DragOver += MainForm_DragOver;
            control.DragDrop += MainForm_DragDrop;
            control.AllowDrop = true;

            foreach (Control c in control.Controls)
            {
                ApplyDropEvents(c);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!ConfirmCloseFile())
            {
                return;
            }

            // When this returns null, nothing about the current file changes.
            var data = FileLoadOperations.LoadDataOpenFile(this, out var fileName);

            if (data != null)
            {
                saveFileName = fileName;
                currentData = data;
                LoadDataFormat(data);
                hasLoadedFile = true;
                // Cleared last because LoadDataFormat assigns the text boxes' Text. With
                // currentData already set and the boxes enabled, those TextChanged handlers would
                // otherwise mark the freshly opened file as changed.
                fileHasChanges = false;
            }
        }

        /// <summary>
        /// Also handles DataUpdated from each page and the trace list, so an update from one view
        /// is reloaded into all of them, the sender included.
        /// </summary>
        private void LoadDataFormat(DataFormat data)
        {
            foreach (var page in GraphPages())
            {
                page.LoadDataFormat(data);
            }

            traceList.LoadDataFormat(data);

            // First() throws InvalidOperationException when DataSets is empty, so callers must
            // supply at least one data set.
            var first = data.DataSets.First();
            // Each box is enabled before its Text is set, so its TextChanged handler passes the
            // Enabled check and writes the same value back into DataSets[0].
            projectNameTextBox.Enabled = true;
            projectNameTextBox.Text = first.Metadata.ProjectName;
            locationTextBox.Enabled = true;
            locationTextBox.Text = first.Metadata.Location;
            rfSystemInfoTextBox.Enabled = true;
            rfSystemInfoTextBox.Text = first.Metadata.RFSystemInfo;

            dateValueLabel.Text = first.Metadata.Date;
            timeValueLabel.Text = first.Metadata.Time;
            serialNumberValueLabel.Text = first.Metadata.SerialNumber;
            deviceModelValueLabel.Text = first.Metadata.Model;
        }

        /// <summary>
        /// Returns true once the file is written. Returns whatever Save As returns when there is no
        /// file name yet.
        /// </summary>
        private bool SaveHandler()
        {
            if (saveFileName == null)
            {
                return SaveAsHandler();
            }

            using (var writer = File.CreateText(saveFileName))
            {
                PCToolFileHandler.SaveFile(writer, currentData);
                // Cleared only after SaveFile returns, so a throwing save leaves the changes
                // flagged.
                fileHasChanges = false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or the write fails. saveFileName is updated
        /// only after a successful write, so a failure keeps the previous name.
        /// </summary>
        private bool SaveAsHandler()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Site Hawk PC Tool Data (*.spd)|*.spd";
                // With saveFileName null, both Path calls return null and the dialog opens with
                // its defaults.
                dialog.InitialDirectory = Path.GetDirectoryName(saveFileName);
                dialog.FileName = Path.GetFileName(saveFileName);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        using (var writer = File.CreateText(dialog.FileName))
                        {
                            PCToolFileHandler.SaveFile(writer, currentData);
                            saveFileName = dialog.FileName;
                            fileHasChanges = false;
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, Resources.ErrorSavingFileMessage, Resources.ErrorSavingFile);
                        return false;
                    }
                    return true;
                }

                return false;
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            SaveHandler();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            SaveAsHandler();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            var printer = new WindowPrinter(this);

            using (var dialog = new PrintDialog())
            {
                dialog.Document = printer.PrintDocument;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    printer.Print();
                }
            }
        }

        private void saveScreenshotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG Image|*.png|JPEG Image|*.jpeg;*.jpg";
                dialog.InitialDirectory = Path.GetDirectoryName(saveFileName);
                // Suggests the data file name plus ".png", e.g. "site.spd" becomes "site.spd.png".
                dialog.FileName = Path.GetFileName(saveFileName) + ".png";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Any extension other than ".png", compared case-insensitively, saves as
                        // JPEG. For example, ".JPG" or ".jpeg" gives JPEG and ".PNG" gives PNG.
                        var format = string.Equals(Path.GetExtension(dialog.FileName), ".png", StringComparison.InvariantCultureIgnoreCase)
                            ? ImageFormat.Png
                            : ImageFormat.Jpeg;
                        using (var bitmap = WindowPrinter.Snapshot(this))
                        {
                            bitmap.Save(dialog.FileName, format);
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, Resources.ErrorSavingFileMessage, Resources.ErrorSavingFile);
                    }
                }
            }
        }

        private void generateReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new ReportGeneratorDialog())
            {
                dialog.ShowDialog();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // MainForm_FormClosing asks about unsaved changes.
            Close();
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens help/index.htm beside the executable. Any failure, such as a missing file,
                // shows a message instead.
                Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "help", "index.htm"));
            }
            catch
            {
                MessageBox.Show(Resources.ErrorOpeningHelp);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new AboutPCToolBox())
            {
                dialog.ShowDialog();
            }
        }

        private void xAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            // Null when the selected tab's first control is not a GraphPage, and then nothing
            // happens.
            if (CurrentPage != null)
            {
                CurrentPage.EditXAxis();
            }
        }

        private void yAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            if (CurrentPage != null)
            {
                CurrentPage.EditYAxis();
            }
        }

        private void DTFParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            // Always targets the distance page, whichever tab is selected.
            distanceGraphPage.EditDTFParameters();
        }

        private void projectNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            // The boxes stay disabled until LoadDataFormat first runs, so text set before any load
            // never reaches the data.
            if (!projectNameTextBox.Enabled)
            {
                return;
            }

            fileHasChanges = true;
            // Writes to DataSets[0], the same data set LoadDataFormat reads these fields from.
            currentData.DataSets[0].Metadata.ProjectName = projectNameTextBox.Text;
        }

        private void locationTextBox_TextChanged(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            if (!locationTextBox.Enabled)
            {
                return;
            }

            fileHasChanges = true;
            currentData.DataSets[0].Metadata.Location = locationTextBox.Text;
        }

        private void rfSystemInfoTextBox_TextChanged(object sender, EventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            if (!rfSystemInfoTextBox.Enabled)
            {
                return;
            }

            fileHasChanges = true;
            currentData.DataSets[0].Metadata.RFSystemInfo = rfSystemInfoTextBox.Text;
        }

        /// <summary>
        /// Returns true when it is fine to discard the current file. Yes returns the save result,
        /// so a cancelled Save As aborts the caller. No discards, and Cancel or closing the box
        /// returns false.
        /// </summary>
        private bool ConfirmCloseFile()
        {
            if (!hasLoadedFile || !fileHasChanges)
            {
                return true;
            }

            switch (MessageBox.Show(this, Resources.SaveChangesPrompt, Resources.DataChangedMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return SaveHandler();

                case DialogResult.No:
                    return true;

                default:
                    return false;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A false result from the prompt keeps the form open.
            e.Cancel = !ConfirmCloseFile();
        }

        private void OnFileChanged(object sender, EventArgs e)
        {
            fileHasChanges = true;
        }

        /// <summary>
        /// A unit chosen on any page is applied to all three pages, the sender included.
        /// </summary>
        private void graphs_XUnitChanged(UnitInfo unit)
        {
            foreach (var page in GraphPages())
            {
                page.UpdateXUnit(unit);
            }
        }

        private void graphs_YUnitChanged(UnitInfo unit)
        {
            foreach (var page in GraphPages())
            {
                page.UpdateYUnit(unit);
            }
        }

        private void frequencyGraphPage_FileChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Leaving Effect unset refuses the drop. The data must be stored under the full type name
        /// of DataSetInfo.
        /// </summary>
        private void MainForm_DragOver(object sender, DragEventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            if (isDragging)
            {
                return;
            }

            if (!e.Data.GetDataPresent(typeof(DataSetInfo).FullName))
            {
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            if (currentData == null)
            {
                return;
            }

            if (isDragging)
            {
                return;
            }

            if (!e.Data.GetDataPresent(typeof(DataSetInfo).FullName))
            {
                return;
            }

            var dataSet = (DataSetInfo)e.Data.GetData(typeof(DataSetInfo).FullName);

            // Appends the dropped data set to the shared model, then reloads every view. The
            // project fields and labels still come from the first data set.
            currentData.DataSets.Add(dataSet);

            LoadDataFormat(currentData);

            fileHasChanges = true;
        }


        private void OnDragTraceStarted()
        {
            isDragging = true;
        }

        private void OnDragTraceFinished()
        {
            isDragging = false;
        }

        /// <summary>
        /// Refreshes only the read-only labels, not the editable text boxes. It dereferences
        /// currentData directly, so it must not be raised before a file is loaded.
        /// </summary>
        private void traceList_MetadataUpdated()
        {
            var first = currentData.DataSets.First();

            dateValueLabel.Text = first.Metadata.Date;
            timeValueLabel.Text = first.Metadata.Time;
            serialNumberValueLabel.Text = first.Metadata.SerialNumber;
            deviceModelValueLabel.Text = first.Metadata.Model;
        }

        private void globalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new GlobalSettingsDialog())
            {
                dialog.ShowDialog();
            }
        }
    }
}
