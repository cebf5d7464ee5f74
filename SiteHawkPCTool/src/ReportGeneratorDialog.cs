/*
 * Builds a report from graphs picked by the user and previews it. "Add Graph" loads data files
 * through FileLoadOperations and turns each one into a ReportGraph using the factory chosen in the
 * graph type combo box. Each new graph is stored in the Tag of a list row, and the rows' order is
 * the order the report uses. Up, Down and Delete reorder or remove the selected rows. Preview
 * collects the Tags in row order and passes them, with the chosen template's HTML, to a modal
 * ReportPreviewDialog. The three ReportGraph subclasses at the end each pair one DataFormat mode
 * with its GraphData type.
 */
using GraphComponent;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Properties;
using SiteHawkPCTool.Reports;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
    /// <summary>
    /// The list view is the only place the chosen graphs are kept. Nothing else in the dialog holds
    /// the ReportGraph objects between clicks.
    /// </summary>
    public class ReportGeneratorDialog : Form
    {
        /// <summary>
        /// Combo box item that pairs a display name with the constructor for its graph type.
        /// ToString supplies the combo text, and GraphType is also copied into the list's Type
        /// column.
        /// </summary>
        private sealed class ReportGraphFactory
        {
            public ReportGraphFactory(string graphType, Func<string, DataFormat, ReportGraph> createGraph)
            {
                GraphType = graphType;
                this.createGraph = createGraph;
            }

            public string GraphType { get; }

            /// <summary>
            /// Each call runs the stored constructor, so adding the same file twice gives two
            /// separate graph objects in two rows.
            /// </summary>
            public ReportGraph Create(string fileName, DataFormat data)
            {
                return createGraph(fileName, data);
            }

            public override string ToString()
            {
                return GraphType;
            }

            private readonly Func<string, DataFormat, ReportGraph> createGraph;
        }

        /// <summary>
        /// Combo box item that holds a template's display name and its HTML. ToString supplies the
        /// combo text.
        /// </summary>
        private sealed class ReportTemplateItem
        {
            public ReportTemplateItem(string templateName, string templateHtml)
            {
                TemplateName = templateName;
                TemplateHtml = templateHtml;
            }

            public string TemplateName { get; }

            public string TemplateHtml { get; }

            public override string ToString()
            {
                return TemplateName;
            }
        }

        /// <summary>
        /// The first entry is preselected in each combo box, so the add and preview handlers
        /// normally find a selection.
        /// </summary>
        public ReportGeneratorDialog()
        {
            InitializeComponent();
            // The first argument is only the display name shown in the combo box and the Type
            // column. The lambda chooses which ReportGraph subclass is built.
            graphTypeComboBox.Items.Add(new ReportGraphFactory("Frequency", (fileName, data) => new ReportGraphFrequency(fileName, data)));
            graphTypeComboBox.Items.Add(new ReportGraphFactory("Distance", (fileName, data) => new ReportGraphDistance(fileName, data)));
            graphTypeComboBox.Items.Add(new ReportGraphFactory("Cable Loss", (fileName, data) => new ReportGraphCableLoss(fileName, data)));
            graphTypeComboBox.SelectedIndex = 0;
            // Both the display name and the HTML come from project resources, so changing the
            // resource strings changes the combo text and the report layout.
            templateComboBox.Items.Add(new ReportTemplateItem(Resources.GraphReport, Resources.report_template_graph));
            templateComboBox.Items.Add(new ReportTemplateItem(Resources.TabularReport, Resources.report_template_tabular));
            templateComboBox.SelectedIndex = 0;
        }

        private void addGraphButton_Click(object sender, EventArgs e)
        {
            // The file dialog runs before the graph type is checked. A null result leaves the list
            // unchanged.
            IReadOnlyList<Tuple<string, DataFormat>> loadedData = FileLoadOperations.LoadDataOpenFiles(this);
            if (loadedData == null)
                return;
            // If nothing is selected, the files the user just loaded are dropped and no rows are
            // added.
            if (!(graphTypeComboBox.SelectedItem is ReportGraphFactory factory))
                return;
            foreach (Tuple<string, DataFormat> data in loadedData)
            {
                // Item1 serves twice: it is the File Name column text, and it is the name passed
                // to the graph constructor.
                string name = data.Item1;
                DataFormat dataFormat = data.Item2;
                // Tag holds the ReportGraph, and previewButton_Click casts every Tag back to
                // ReportGraph, so each item added here must carry one.
                graphsListView.Items.Add(new ListViewItem
                {
                    Tag = factory.Create(name, dataFormat),
                    Text = name,
                    SubItems =
                    {
                        new ListViewItem.ListViewSubItem
                        {
                            // This is the factory's display name, such as "Cable Loss", not the
                            // graph's own GraphType property.
                            Text = factory.GraphType
                        }
                    }
                });
            }
        }

        private void previewButton_Click(object sender, EventArgs e)
        {
            // If no item or a non-template item is selected, this gives null and the preview is
            // skipped.
            string template = (templateComboBox.SelectedItem as ReportTemplateItem)?.TemplateHtml;
            if (template == null)
                return;

            // The report receives the graphs in the list's current top-to-bottom order.
            List<ReportGraph> graphs = graphsListView.Items.Cast<ListViewItem>().Select(item => (ReportGraph)item.Tag).ToList();
            // LoadGraphs runs before LoadHtml. The preview is modal, and the using block disposes
            // it once ShowDialog returns.
            using (ReportPreviewDialog reportPreview = new ReportPreviewDialog())
            {
                reportPreview.LoadGraphs(graphs);
                reportPreview.LoadHtml(template);
                reportPreview.ShowDialog();
            }
        }

        /// <summary>
        /// Selected indices are processed in ascending order, and lastIndex tracks a run of
        /// selected items already pinned at the top. For selected 0, 1 and 3, items 0 and 1 stay
        /// put and item 3 moves to 2. The ToList snapshot is needed because the loop changes the
        /// Items collection.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            int lastIndex = -1;
            foreach (int index in graphsListView.SelectedIndices.Cast<int>().OrderBy(i => i).ToList())
            {
                // With lastIndex at -1, index 0 passes this test, so a selected top row never
                // moves. Any selected row directly below the pinned run joins the run and stays
                // where it is.
                if (index <= lastIndex + 1)
                {
                    lastIndex = index;
                    continue;
                }
                ListViewItem item = graphsListView.Items[index];
                // Removing and then reinserting one slot higher swaps the row with its unselected
                // neighbour. Only positions index-1 and index change, so the larger snapshot
                // indices still point at their own rows.
                graphsListView.Items.RemoveAt(index);
                graphsListView.Items.Insert(index - 1, item);
            }
        }

        /// <summary>
        /// This mirrors upButton_Click, working from the bottom. lastIndex starts at Count so the
        /// last item counts as pinned. With 5 items and 1, 3 and 4 selected, items 4 and 3 stay and
        /// item 1 moves to 2.
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            int lastIndex = graphsListView.Items.Count;
            foreach (int index in graphsListView.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
            {
                // With lastIndex at Count, the last row (Count-1) passes this test and stays put.
                // Each later pinned index lowers the threshold by one.
                if (index >= lastIndex - 1)
                {
                    lastIndex = index;
                    continue;
                }
                ListViewItem item = graphsListView.Items[index];
                // This is the downward swap. It only touches positions index and index+1, and the
                // smaller indices still to be processed are all below both.
                graphsListView.Items.RemoveAt(index);
                graphsListView.Items.Insert(index + 1, item);
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // The selected items are copied first, because each removal shifts the remaining
            // indices.
            foreach (ListViewItem item in graphsListView.SelectedIndices.Cast<int>().Select(i => graphsListView.Items[i]).ToList())
            {
                // Removal is by item reference, so the shifting indices after each removal do not
                // affect which rows are deleted.
                graphsListView.Items.Remove(item);
            }
        }

        private System.ComponentModel.IContainer components;
        private ListView graphsListView;
        private Button addGraphButton;
        private ColumnHeader graphsFileNameColumnHeader;
        private ColumnHeader graphsTypeColumnHeader;
        private ComboBox graphTypeComboBox;
        private Button previewButton;
        private Button upButton;
        private Button downButton;
        private Button deleteButton;
        private ComboBox templateComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the controls and wires the five button Click handlers. Preview and the template
        /// combo are anchored bottom-left, and Up, Down and Delete top-right, so they follow the
        /// form's edges when it is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.graphsListView = new System.Windows.Forms.ListView();
            this.graphsFileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.graphsTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.addGraphButton = new System.Windows.Forms.Button();
            this.graphTypeComboBox = new System.Windows.Forms.ComboBox();
            this.previewButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.templateComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // graphsListView
            // 
            this.graphsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.graphsFileNameColumnHeader,
            this.graphsTypeColumnHeader});
            this.graphsListView.FullRowSelect = true;
            this.graphsListView.Location = new System.Drawing.Point(13, 42);
            this.graphsListView.Name = "graphsListView";
            this.graphsListView.Size = new System.Drawing.Size(707, 435);
            this.graphsListView.TabIndex = 0;
            this.graphsListView.UseCompatibleStateImageBehavior = false;
            this.graphsListView.View = System.Windows.Forms.View.Details;
            // 
            // graphsFileNameColumnHeader
            // 
            this.graphsFileNameColumnHeader.Text = "File Name";
            this.graphsFileNameColumnHeader.Width = 544;
            // 
            // graphsTypeColumnHeader
            // 
            this.graphsTypeColumnHeader.Text = "Type";
            this.graphsTypeColumnHeader.Width = 112;
            // 
            // addGraphButton
            // 
            this.addGraphButton.Location = new System.Drawing.Point(181, 10);
            this.addGraphButton.Name = "addGraphButton";
            this.addGraphButton.Size = new System.Drawing.Size(75, 23);
            this.addGraphButton.TabIndex = 1;
            this.addGraphButton.Text = "Add Graph";
            this.addGraphButton.UseVisualStyleBackColor = true;
            this.addGraphButton.Click += new System.EventHandler(this.addGraphButton_Click);
            // 
            // graphTypeComboBox
            // 
            this.graphTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.graphTypeComboBox.FormattingEnabled = true;
            this.graphTypeComboBox.Location = new System.Drawing.Point(13, 12);
            this.graphTypeComboBox.Name = "graphTypeComboBox";
            this.graphTypeComboBox.Size = new System.Drawing.Size(162, 21);
            this.graphTypeComboBox.TabIndex = 4;
            // 
            // previewButton
            // 
            this.previewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.previewButton.Location = new System.Drawing.Point(181, 481);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(75, 23);
            this.previewButton.TabIndex = 5;
            this.previewButton.Text = "Preview";
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new System.EventHandler(this.previewButton_Click);
            // 
            // upButton
            // 
            this.upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upButton.Location = new System.Drawing.Point(726, 42);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(75, 23);
            this.upButton.TabIndex = 6;
            this.upButton.Text = "Up";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.downButton.Location = new System.Drawing.Point(726, 71);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(75, 23);
            this.downButton.TabIndex = 7;
            this.downButton.Text = "Down";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(726, 100);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.TabIndex = 8;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // templateComboBox
            // 
            this.templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(13, 483);
            this.templateComboBox.Name = "templateComboBox";
            this.templateComboBox.Size = new System.Drawing.Size(162, 21);
            this.templateComboBox.TabIndex = 9;
            // 
            // ReportGeneratorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(813, 539);
            this.Controls.Add(this.templateComboBox);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.previewButton);
            this.Controls.Add(this.graphTypeComboBox);
            this.Controls.Add(this.addGraphButton);
            this.Controls.Add(this.graphsListView);
            this.Name = "ReportGeneratorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Report Generator";
            this.ResumeLayout(false);

        }
        #endregion
    }
	
	/// <summary>
	/// Each subclass ties one mode of DataFormat to its matching GraphData type. These GraphType
	/// strings are separate from the names the dialog shows in its Type column.
	/// </summary>
	internal sealed class ReportGraphFrequency : ReportGraph
	{
		/// <summary>
		/// The file name and data go unchanged to the base constructor.
		/// </summary>
		public ReportGraphFrequency (string fileName, DataFormat data) : base (fileName, data) { }

		/// <summary>
		/// Returns a new frequency GraphData built on the graph and colour provider passed in.
		/// </summary>
		protected override GraphData CreateGraphData (CompositeGraph graph, IGraphColorProvider colorProvider)
		{
			return new GraphDataFrequency (graph, colorProvider);
		}

		protected override DataFormatModeData GetModeData (DataFormat data)
		{
			// Selects the frequency mode's data from the DataFormat passed in.
			return data.FrequencyData;
		}

		public override string GraphType { get { return "Frequency"; } }
	}

	internal sealed class ReportGraphDistance : ReportGraph
	{
		public ReportGraphDistance (string fileName, DataFormat data) : base (fileName, data) { }

		/// <summary>
		/// Returns a new distance GraphData built on the graph and colour provider passed in.
		/// </summary>
		protected override GraphData CreateGraphData (CompositeGraph graph, IGraphColorProvider colorProvider)
		{
			return new GraphDataDistance (graph, colorProvider);
		}

		protected override DataFormatModeData GetModeData (DataFormat data)
		{
			// Selects the distance mode's data from the DataFormat.
			return data.DistanceData;
		}

		public override string GraphType { get { return "Distance"; } }
	}

	internal sealed class ReportGraphCableLoss : ReportGraph
	{
		public ReportGraphCableLoss (string fileName, DataFormat data) : base (fileName, data) { }

		protected override GraphData CreateGraphData (CompositeGraph graph, IGraphColorProvider colorProvider)
		{
			// Returns a new cable loss GraphData built on the graph and colour provider passed in.
			return new GraphDataCableLoss (graph, colorProvider);
		}

		protected override DataFormatModeData GetModeData (DataFormat data)
		{
			// Selects the cable loss mode's data from the DataFormat.
			return data.CableLossData;
		}

		/// <summary>
		/// This value has no space, while the dialog's Type column shows "Cable Loss" for the same
		/// graph.
		/// </summary>
		public override string GraphType { get { return "CableLoss"; } }
	}
}
