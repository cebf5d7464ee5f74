/*
 * Shows the traces of a loaded DataFormat in a virtual-mode list view, and lets the user append
 * traces from other files, remove selected traces and edit one trace's metadata. LoadDataFormat
 * must run first: it stores the data and sizes the list, and the add and remove handlers do
 * nothing until it has. Rows are built on demand from CurrentData.DataSets by index. Each edit
 * raises FileChanged before the data is altered, then DataUpdated or MetadataUpdated so listeners
 * can react.
 */
using GraphComponent;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
    public class TraceList : UserControl
    {
        public TraceList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Carries the whole CurrentData after traces are added or removed.
        /// </summary>
        public event Action<DataFormat> DataUpdated;

        public event Action MetadataUpdated;

        private void RaiseDataUpdated()
        {
            DataUpdated?.Invoke(CurrentData);
        }

        private void RaiseMetadataUpdated()
        {
            MetadataUpdated?.Invoke();
        }

        public event EventHandler FileChanged;
        private void MarkFileChanged()
        {
            FileChanged?.Invoke(this, new EventArgs());
        }

        private DataFormat CurrentData { get; set; }

        /// <summary>
        /// Set only by LoadDataFormat, so the add and remove handlers never touch CurrentData
        /// before it has been assigned.
        /// </summary>
        private bool hasLoadedFile;

        public void LoadDataFormat(DataFormat data)
        {
            CurrentData = data;
            hasLoadedFile = true;
            UpdateTraceList();
        }

        private void UpdateTraceList()
        {
            // In virtual mode the list holds no items itself; the size tells it how many rows
            // exist, and it asks for each visible one through RetrieveVirtualItem.
            traceListView.VirtualListSize = CurrentData.DataSets.Count;
            traceListView.Refresh();
        }

        private void traceListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            DataSetInfo dataSetInfo = CurrentData.DataSets[e.ItemIndex];

            // The first column is the one-based position, so index 0 shows "1".
            ListViewItem lvi = new ListViewItem((e.ItemIndex + 1).ToString());
            lvi.SubItems.Add(dataSetInfo.Metadata.Title);
            lvi.SubItems.Add(dataSetInfo.Metadata.Calibrated ? Resources.CalibrationONShort : Resources.CalibrationOFFShort);
            lvi.SubItems.Add(dataSetInfo.Metadata.Date);
            lvi.SubItems.Add(dataSetInfo.Metadata.Time);
            lvi.SubItems.Add(dataSetInfo.Metadata.SerialNumber);
            lvi.SubItems.Add(dataSetInfo.Metadata.Model);
            // The text colour comes from the row index, so it follows the trace's position in
            // DataSets.
            lvi.ForeColor = ColorHelper.Instance.TraceColorForIndex(e.ItemIndex);
            e.Item = lvi;
        }

        private void addTraceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!hasLoadedFile)
                return;
            // Null means no data was loaded, so the handler returns before marking the file
            // changed.
            IReadOnlyList<Tuple<string, DataFormat>> loadedData = FileLoadOperations.LoadDataOpenFiles(this.ParentForm);
            if (loadedData == null)
                return;
            MarkFileChanged();
            foreach (Tuple<string, DataFormat> data in loadedData)
            {
                foreach (DataSetInfo dataSet in data.Item2.DataSets)
                {
                    CurrentData.DataSets.Add(dataSet);
                }
                // Raised once per loaded file, after that file's data sets are appended, so
                // listeners see the data grow file by file.
                DataUpdated?.Invoke(CurrentData);
            }
        }

        private void removeTraceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!hasLoadedFile)
                return;
            MarkFileChanged();
            // Indices are handled in descending order so that RemoveAt on a higher index does not
            // shift lower ones still pending; selecting 1 and 3 removes 3, then 1.
            foreach (int index in traceListView.SelectedIndices.Cast<int>().OrderByDescending(i => i))
            {
                // At least one trace always remains: with three traces all selected, indices 2 and
                // 1 are removed and index 0 stays.
                if (index < CurrentData.DataSets.Count && CurrentData.DataSets.Count > 1)
                {
                    DataSetInfo dataSet = CurrentData.DataSets[index];
                    // A trace referenced by any delta in any mode is kept, with one message for
                    // each such trace.
                    if (CurrentData.ModesData.SelectMany(modeData => modeData.Deltas).Any(delta => DataSetUsedByDelta(dataSet, delta)))
                    {
                        MessageBox.Show(string.Format(Resources.TraceReferencedByDelta, (index + 1).ToString()));
                        continue;
                    }
                    CurrentData.DataSets.RemoveAt(index);
                }
            }
            RaiseDataUpdated();
        }

        /// <summary>
        /// Answers whether a delta refers to the given data set, compared with ==. Trace deltas are
        /// checked against both of their data sets, while marker and limit-line deltas are checked
        /// against one.
        /// </summary>
        private class DataSetUsedByDeltaVisitor : IDeltaInfoVisitor<bool>
        {
            private readonly DataSetInfo dataSet;

            public DataSetUsedByDeltaVisitor(DataSetInfo dataSet)
            {
                this.dataSet = dataSet;
            }

            public bool VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo)
            {
                return deltaInfo.DataSet == dataSet;
            }

            public bool VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo)
            {
                return deltaInfo.DataSet == dataSet;
            }

            public bool VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo)
            {
                return deltaInfo.DataSet == dataSet || deltaInfo.OtherDataSet == dataSet;
            }
        }

        private bool DataSetUsedByDelta(DataSetInfo dataSet, DeltaInfo delta)
        {
            return delta.Visit(new DataSetUsedByDeltaVisitor(dataSet));
        }

        private void traceListView_ItemActivate(object sender, EventArgs e)
        {
            // Only the first selected row is edited.
            DataSetInfo dataSet = CurrentData.DataSets[traceListView.SelectedIndices[0]];
            using (TraceMetadataEditor editor = new TraceMetadataEditor())
            {
                editor.Date = dataSet.Metadata.Date;
                editor.Time = dataSet.Metadata.Time;
                editor.SerialNumber = dataSet.Metadata.SerialNumber;
                editor.DeviceModel = dataSet.Metadata.Model;
                // Cancelling leaves the metadata unchanged and raises no events.
                if (editor.ShowDialog() != DialogResult.OK)
                    return;
                MarkFileChanged();
                dataSet.Metadata.Date = editor.Date;
                dataSet.Metadata.Time = editor.Time;
                dataSet.Metadata.SerialNumber = editor.SerialNumber;
                dataSet.Metadata.Model = editor.DeviceModel;
                RaiseMetadataUpdated();
                // Refresh makes the list request its rows again, so the edited columns appear.
                traceListView.Refresh();
            }
        }

        private System.ComponentModel.IContainer components;
        private ListView traceListView;
        private ColumnHeader idColumnHeader;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader calStatusColumnHeader;
        private ColumnHeader dateColumnHeader;
        private ColumnHeader timeColumnHeader;
        private ColumnHeader serialColumnHeader;
        private ColumnHeader deviceColumnHeader;
        private ColumnHeader deviceModelColumnHeader;
        private ContextMenuStrip traceMenu;
        private ToolStripMenuItem addTraceToolStripMenuItem;
        private ToolStripMenuItem removeTraceToolStripMenuItem;

        /// <summary>
        /// The components container owns the context menu, so disposing it releases the menu as
        /// well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceList));
            this.traceListView = new System.Windows.Forms.ListView();
            this.idColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.calStatusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.serialColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.deviceModelColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.traceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addTraceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTraceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // traceListView
            // 
            this.traceListView.BackColor = System.Drawing.Color.Black;
            this.traceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idColumnHeader,
            this.nameColumnHeader,
            this.calStatusColumnHeader,
            this.dateColumnHeader,
            this.timeColumnHeader,
            this.serialColumnHeader,
            this.deviceModelColumnHeader});
            this.traceListView.ContextMenuStrip = this.traceMenu;
            resources.ApplyResources(this.traceListView, "traceListView");
            this.traceListView.FullRowSelect = true;
            this.traceListView.Name = "traceListView";
            this.traceListView.UseCompatibleStateImageBehavior = false;
            this.traceListView.View = System.Windows.Forms.View.Details;
            this.traceListView.VirtualMode = true;
            this.traceListView.ItemActivate += new System.EventHandler(this.traceListView_ItemActivate);
            this.traceListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.traceListView_RetrieveVirtualItem);
            // 
            // idColumnHeader
            // 
            resources.ApplyResources(this.idColumnHeader, "idColumnHeader");
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // calStatusColumnHeader
            // 
            resources.ApplyResources(this.calStatusColumnHeader, "calStatusColumnHeader");
            // 
            // dateColumnHeader
            // 
            resources.ApplyResources(this.dateColumnHeader, "dateColumnHeader");
            // 
            // timeColumnHeader
            // 
            resources.ApplyResources(this.timeColumnHeader, "timeColumnHeader");
            // 
            // serialColumnHeader
            // 
            resources.ApplyResources(this.serialColumnHeader, "serialColumnHeader");
            // 
            // deviceModelColumnHeader
            // 
            resources.ApplyResources(this.deviceModelColumnHeader, "deviceModelColumnHeader");
            // 
            // traceMenu
            // 
            this.traceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTraceToolStripMenuItem,
            this.removeTraceToolStripMenuItem});
            this.traceMenu.Name = "traceMenu";
            resources.ApplyResources(this.traceMenu, "traceMenu");
            // 
            // addTraceToolStripMenuItem
            // 
            this.addTraceToolStripMenuItem.Name = "addTraceToolStripMenuItem";
            resources.ApplyResources(this.addTraceToolStripMenuItem, "addTraceToolStripMenuItem");
            this.addTraceToolStripMenuItem.Click += new System.EventHandler(this.addTraceToolStripMenuItem_Click);
            // 
            // removeTraceToolStripMenuItem
            // 
            this.removeTraceToolStripMenuItem.Name = "removeTraceToolStripMenuItem";
            resources.ApplyResources(this.removeTraceToolStripMenuItem, "removeTraceToolStripMenuItem");
            this.removeTraceToolStripMenuItem.Click += new System.EventHandler(this.removeTraceToolStripMenuItem_Click);
            // 
            // TraceList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.traceListView);
            this.Name = "TraceList";
            this.traceMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
