/*
 * Lets the user define a delta from a first position, a marker on a trace, to a second position
 * that is another marker, the limit line or another trace. Callers supply Markers, DataSets and
 * LimitLine, then may assign DeltaInfo to preload the controls through a visitor. Every combo box
 * or radio change runs userInputChanged, which re-enables the matching second-position combo,
 * rebuilds deltaInfo from the selections and enables OK only while that result is non-null.
 * Markers and DataSets must be set before a non-null DeltaInfo, since loading looks items up in
 * both lists.
 */
using SiteHawkPCTool.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
    public partial class EditDeltaDialog : Form
    {
        /// <summary>
        /// Snapshot lists whose positions match the combo box items: item i, shown as i+1, stands
        /// for markers[i] or dataSets[i].
        /// </summary>
        private List<MarkerInfo> markers;
        private LimitLineInfo limitLine;
        private List<DataSetInfo> dataSets;
        /// <summary>
        /// Rebuilt by CreateDeltaInfo on each input change; the getter returns this, not the object
        /// last assigned.
        /// </summary>
        private DeltaInfo deltaInfo;

        public EditDeltaDialog()
        {
            this.InitializeComponent();
            this.UpdateEnabledStates();
            // No input event has fired yet, so deltaInfo is null and OK starts disabled.
            this.okButton.Enabled = this.deltaInfo != null;
        }

        public IEnumerable<MarkerInfo> Markers
        {
            set
            {
                // With three markers, both marker combos get the items 1, 2 and 3, in list order.
                this.markers = value.ToList();

                this.position1MarkerComboBox.Items.Clear();
                this.position1MarkerComboBox.Items.AddRange(Enumerable.Range(
                    1, this.markers.Count).Select(
                        markerIndex => markerIndex.ToString()).ToArray());

                this.position2MarkerComboBox.Items.Clear();
                this.position2MarkerComboBox.Items.AddRange(Enumerable.Range(
                    1, this.markers.Count).Select(
                        markerIndex => markerIndex.ToString()).ToArray());
            }
        }

        public LimitLineInfo LimitLine
        {
            set
            {
                // Only stored here; choosing the limit-line option yields no delta while this is
                // null.
                this.limitLine = value;
            }
        }

        public IEnumerable<DataSetInfo> DataSets
        {
            set
            {
                this.dataSets = value.ToList();

                this.position1TraceComboBox.Items.Clear();
                this.position1TraceComboBox.Items.AddRange(Enumerable.Range(
                    1, this.dataSets.Count).Select(
                        dataSetIndex => dataSetIndex.ToString()).ToArray());

                this.position2TraceComboBox.Items.Clear();
                this.position2TraceComboBox.Items.AddRange(Enumerable.Range(
                    1, this.dataSets.Count).Select(
                        dataSetIndex => dataSetIndex.ToString()).ToArray());
            }
        }

        public DeltaInfo DeltaInfo
        {
            get
            {
                return this.deltaInfo;
            }

            set
            {
                // Clearing everything first keeps selections from an earlier delta out of the new
                // one; each change that raises an event reruns userInputChanged.
                this.position1MarkerComboBox.SelectedIndex = -1;
                this.position1TraceComboBox.SelectedIndex = -1;
                this.position2MarkerChoice.Checked = false;
                this.position2MarkerComboBox.SelectedIndex = -1;
                this.position2LimitLineChoice.Checked = false;
                this.position2TraceChoice.Checked = false;
                this.position2TraceComboBox.SelectedIndex = -1;
                if (value != null)
                {
                    // IndexOf gives -1 for an item not in the list, which leaves that combo
                    // unselected, so no delta can be built from it.
                    this.position1MarkerComboBox.SelectedIndex = this.markers.IndexOf(value.Marker);
                    this.position1TraceComboBox.SelectedIndex = this.dataSets.IndexOf(value.DataSet);

                    // The delta's kind picks which DeltaInfoLoader method runs, and so which
                    // second-position option is set.
                    value.Visit(new DeltaInfoLoader(this));
                }
            }
        }

        /// <summary>
        /// Visitor that mirrors the second position of a delta into the parent's radio buttons and
        /// combo boxes.
        /// </summary>
        private class DeltaInfoLoader : IDeltaInfoVisitor
        {
            private readonly EditDeltaDialog parent;

            public DeltaInfoLoader(EditDeltaDialog parent)
            {
                this.parent = parent;
            }

            public void VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo)
            {
                // Checking the radio first lets its event enable the marker combo before an index
                // is chosen.
                this.parent.position2MarkerChoice.Checked = true;
                this.parent.position2MarkerComboBox.SelectedIndex = this.parent.markers.IndexOf(deltaInfo.OtherMarker);
            }

            public void VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo)
            {
                this.parent.position2LimitLineChoice.Checked = true;
            }

            public void VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo)
            {
                this.parent.position2TraceChoice.Checked = true;
                this.parent.position2TraceComboBox.SelectedIndex = this.parent.dataSets.IndexOf(deltaInfo.OtherDataSet);
            }
        }

        private void userInputChanged(object sender, EventArgs e)
        {
            this.UpdateEnabledStates();

            this.deltaInfo = this.CreateDeltaInfo();
            this.okButton.Enabled = this.deltaInfo != null;
        }

        /// <summary>
        /// Both second-position combos are turned off, then at most one is turned back on for the
        /// checked option; the limit-line option has no combo.
        /// </summary>
        private void UpdateEnabledStates()
        {
            this.position2MarkerComboBox.Enabled = false;
            this.position2TraceComboBox.Enabled = false;

            if (this.position2MarkerChoice.Checked)
            {
                this.position2MarkerComboBox.Enabled = true;
            }
            else if (!this.position2LimitLineChoice.Checked && this.position2TraceChoice.Checked)
            {
                this.position2TraceComboBox.Enabled = true;
            }
        }

        /// <summary>
        /// Returns null for anything incomplete or degenerate. Example: marker 2 on trace 1 against
        /// marker 2 gives equal indexes 1 and 1, so null; against marker 3 it gives a
        /// DeltaInfoMarker with markers[1], dataSets[0] and markers[2].
        /// </summary>
        private DeltaInfo CreateDeltaInfo()
        {
            int position1MarkerIndex = this.position1MarkerComboBox.SelectedIndex;
            if (position1MarkerIndex < 0) return null;
            int position1TraceIndex = this.position1TraceComboBox.SelectedIndex;
            if (position1TraceIndex < 0) return null;

            if (this.position2MarkerChoice.Checked)
            {
                int position2MarkerIndex = this.position2MarkerComboBox.SelectedIndex;
                if (position2MarkerIndex < 0 || position2MarkerIndex == position1MarkerIndex) return null;

                return new DeltaInfoMarker(
                    this.markers[position1MarkerIndex],
                    this.dataSets[position1TraceIndex],
                    this.markers[position2MarkerIndex]);
            }
            else if (this.position2LimitLineChoice.Checked)
            {
                if (this.limitLine == null) return null;

                return new DeltaInfoLimitLine(
                    this.markers[position1MarkerIndex],
                    this.dataSets[position1TraceIndex],
                    this.limitLine);
            }
            else if (this.position2TraceChoice.Checked)
            {
                int position2TraceIndex = this.position2TraceComboBox.SelectedIndex;
                if (position2TraceIndex < 0 || position2TraceIndex == position1TraceIndex) return null;

                return new DeltaInfoTrace(
                    this.markers[position1MarkerIndex],
                    this.dataSets[position1TraceIndex],
                    this.dataSets[position2TraceIndex]);
            }
            else
            {
                return null;
            }
        }
    }
}
