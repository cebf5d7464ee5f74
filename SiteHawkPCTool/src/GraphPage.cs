/*
 * A WinForms page that shows a composite graph next to a virtual list of markers and deltas, with
 * a row of controls for a single limit line. All edits go through GraphData for its CurrentData
 * format and keep two copies in step. The model (DataFormatModeData markers, deltas and limit
 * line) holds source-unit values, and the graph's TraceData holds display-unit values; the two
 * marker lists are matched by position. Edits raise FileChanged, write both copies, then redraw
 * the graph and rebuild the list. Subclasses must supply GraphData, and most handlers do nothing
 * until LoadDataFormat has set hasLoadedFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SiteHawkPCTool.Data;
using static SiteHawkPCTool.Data.Units;
using Drawing = System.Drawing;

namespace SiteHawkPCTool
{
	public class GraphPage : UserControl
	{
		/// <summary>
		/// Compared with the single selected row in markersListView_SelectedIndexChanged, which
		/// returns early on a match; it is reset to -1 whenever the selection is not exactly one
		/// row.
		/// </summary>
		private int lastIndex = -1;
		/// <summary>
		/// Holds the marker and point set used by the local min/max searches. It is built after the
		/// design-time check, so it stays null in the designer.
		/// </summary>
		private readonly MinMaxSearchState minMaxSearchState;

		/// <summary>
		/// Set only at the end of LoadDataFormat. Until then the handlers return early, because the
		/// graph has no trace data to edit.
		/// </summary>
		protected bool hasLoadedFile;

		public GraphPage()
		{
			InitializeComponent();

			// In the designer, the constructor stops before building the search state or
			// subscribing to graph events.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			minMaxSearchState = new MinMaxSearchState(this);

			graphComponentHolder.CompositeGraph.RotateYAxisCaption = true;
			graphComponentHolder.CompositeGraph.ShowMarkers = true;
			graphComponentHolder.CompositeGraph.ShowLimitLines = true;
			graphComponentHolder.CompositeGraph.ShowGridLines = true;
			// Marker drags on the graph come back through CompositeGraph_MarkerMoved. Mouse
			// presses go to a hit test that may start a trace drag-and-drop.
			graphComponentHolder.CompositeGraph.MarkerMoved += CompositeGraph_MarkerMoved;
			((Eto.Forms.Control)graphComponentHolder.CompositeGraph).MouseDown += CompositeGraph_MouseDown;

			if (!SystemInformation.TerminalServerSession)
			{
				// DoubleBuffered is a protected property of Control, so it can only be set on the
				// list view through reflection. This step is skipped in a terminal server session.
				typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(markersListView, true);
			}
		}

		protected GraphComponentHolderAutoLabels GraphComponentHolder
		{
			get { return graphComponentHolder; }
		}

		/// <summary>
		/// The base class has no data and throws. Every handler here reads this property, so a
		/// usable subclass must override it.
		/// </summary>
		internal virtual GraphData GraphData
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The graph's live traces, markers and limit lines, all in display units.
		/// </summary>
		private GraphComponent.TraceData TraceData
		{
			get
			{
				return graphComponentHolder.CompositeGraph.TraceData;
			}
		}

		/// <summary>
		/// Display settings stored per data format. They are keyed on whichever format is current
		/// when the property is read or written.
		/// </summary>
		private DataFormatDisplayInfo DisplayInfo
		{
			get
			{
				return GraphData.DisplayInfoForDataFormat(GraphData.CurrentData);
			}
			set
			{
				GraphData.SetDisplayInfoForDataFormat(GraphData.CurrentData, value);
			}
		}

		public event EventHandler FileChanged;

		/// <summary>
		/// Called before the model is changed, so listeners learn of an edit even if a later step
		/// fails.
		/// </summary>
		internal void MarkFileChanged()
		{
			if (FileChanged != null)
			{
				FileChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Loads a format into GraphData, copies the graph's limit line into the three controls,
		/// and rebuilds the marker list.
		/// </summary>
		public void LoadDataFormat(DataFormat data)
		{
			GraphData.LoadDataFormat(data);

			// First() throws InvalidOperationException if the graph has no limit line after
			// loading.
			GraphComponent.LimitLine limitLine = TraceData.LimitLines.First();

			// Yes, the ordering is very, very important. Same goes when enabling them below.
			limitLineCheckBox.Enabled = false;
			limitLineTextBox.Enabled = false;
			limitLineDirectionComboBox.Enabled = false;

			// While the three controls are disabled, their change handlers return early, so these
			// writes neither mark the file changed nor write back into the model.
			limitLineTextBox.Text = limitLine.Value.ToString("F2");
			// A default Color clears any red error background left from invalid input.
			limitLineTextBox.BackColor = new Drawing.Color();
			limitLineCheckBox.Checked = limitLine.Enabled;

			// The graph's colour application is turned into a direction, and the direction into
			// the combo box index.
			limitLineDirectionComboBox.SelectedIndex = LimitLineDirectionToSelectedIndex(GraphData.ColorApplicationToLimitLineInfoDirection(limitLine.ColorApplication));

			limitLineCheckBox.Enabled = true;
			limitLineTextBox.Enabled = true;
			limitLineDirectionComboBox.Enabled = true;

			UpdateMarkerList();

			hasLoadedFile = true;
		}

		/// <summary>
		/// Indices must match the combo box item order: 0 is None (=), 1 is Above (>=), 2 is
		/// Below (<=). Any other direction shows as 0.
		/// </summary>
		private static int LimitLineDirectionToSelectedIndex(LimitLineInfoDirection direction)
		{
			switch (direction)
			{
				case LimitLineInfoDirection.Above:
				{
					return 1;
				}
				case LimitLineInfoDirection.Below:
				{
					return 2;
				}
				default:
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Inverse of LimitLineDirectionToSelectedIndex. Any index other than 1 or 2, including -1,
		/// gives None.
		/// </summary>
		private static LimitLineInfoDirection SelectedIndexToLimitLineDirection(int index)
		{
			switch (index)
			{
				case 1:
				{
					return LimitLineInfoDirection.Above;
				}
				case 2:
				{
					return LimitLineInfoDirection.Below;
				}
				default:
				{
					return LimitLineInfoDirection.None;
				}
			}
		}

		public void EditXAxis()
		{
			// The dialog starts from the current unit and the graph's X range in display units.
			using (AxisEditorDialog dialog = new AxisEditorDialog())
			{
				dialog.AllowedUnits = GraphData.AllowedXUnits(GraphData.CurrentData);
				dialog.Unit = GraphData.XUnit;
				dialog.MinValue = TraceData.DataRangeXMin;
				dialog.MaxValue = TraceData.DataRangeXMax;

				// Cancelling leaves the unit, the range and the file-changed state as they were.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					MarkFileChanged();

					DisplayInfo.XUnit = dialog.Unit.LongName;
					TraceData.DataRangeXMin = dialog.MinValue;
					TraceData.DataRangeXMax = dialog.MaxValue;
					// The range was just written to TraceData, so the saved display info records
					// the new limits in the chosen unit.
					DisplayInfo = GraphData.SaveDisplayInfo(TraceData, dialog.Unit, GraphData.YUnit);

					// Reloading rebuilds the graph in the new unit and refreshes the limit line
					// controls and the marker list.
					LoadDataFormat(GraphData.CurrentData);

					// Listeners receive the unit picked in the dialog.
					if (XUnitChanged != null)
					{
						XUnitChanged(dialog.Unit);
					}
				}
			}
		}

		public event Action<UnitInfo> XUnitChanged;

		public event Action<UnitInfo> YUnitChanged;

		public event Action<DataFormat> DataUpdated;

		public void EditYAxis()
		{
			using (AxisEditorDialog dialog = new AxisEditorDialog())
			{
				// Y values use two decimals, the same as the limit line text box.
				dialog.NumberFormat = "F2";

				dialog.AllowedUnits = GraphData.AllowedYUnits(GraphData.CurrentData);
				dialog.Unit = GraphData.YUnit;
				dialog.MinValue = TraceData.DataRangeYMin;
				dialog.MaxValue = TraceData.DataRangeYMax;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					MarkFileChanged();

					DisplayInfo.YUnit = dialog.Unit.LongName;
					TraceData.DataRangeYMin = dialog.MinValue;
					TraceData.DataRangeYMax = dialog.MaxValue;
					DisplayInfo = GraphData.SaveDisplayInfo(TraceData, GraphData.XUnit, dialog.Unit);

					LoadDataFormat(GraphData.CurrentData);

					if (YUnitChanged != null)
					{
						YUnitChanged(dialog.Unit);
					}
				}
			}
		}

		public void UpdateXUnit(UnitInfo unit)
		{
			// Does nothing when the unit is already current or is not allowed for the current
			// data. The marker list is refreshed either way.
			if (GraphData.XUnit != unit && GraphData.AllowedXUnits(GraphData.CurrentData).Contains(unit))
			{
				// Converts through source units. For example, a minimum of 2, where the current
				// unit's ConvertToSourceUnit multiplies by 1000, becomes 2000, and a target unit
				// whose ConvertFromSourceUnit divides by 1000000 then gives 0.002.
				double min = unit.ConvertFromSourceUnit(GraphData.XUnit.ConvertToSourceUnit(TraceData.DataRangeXMin));
				double max = unit.ConvertFromSourceUnit(GraphData.XUnit.ConvertToSourceUnit(TraceData.DataRangeXMax));
				TraceData.DataRangeXMin = min;
				TraceData.DataRangeXMax = max;
				DisplayInfo.XUnit = unit.LongName;
				LoadDataFormat(GraphData.CurrentData);
				// The display info is saved after the reload, using GraphData.XUnit and
				// GraphData.YUnit as they are read at that point.
				DisplayInfo = GraphData.SaveDisplayInfo(TraceData, GraphData.XUnit, GraphData.YUnit);
			}
			UpdateMarkerList();
		}

		public void UpdateYUnit(UnitInfo unit)
		{
			if (GraphData.YUnit != unit && GraphData.AllowedYUnits(GraphData.CurrentData).Contains(unit))
			{
				double min = unit.ConvertFromSourceUnit(GraphData.YUnit.ConvertToSourceUnit(TraceData.DataRangeYMin));
				double max = unit.ConvertFromSourceUnit(GraphData.YUnit.ConvertToSourceUnit(TraceData.DataRangeYMax));
				TraceData.DataRangeYMin = min;
				TraceData.DataRangeYMax = max;
				DisplayInfo.YUnit = unit.LongName;
				LoadDataFormat(GraphData.CurrentData);
				DisplayInfo = GraphData.SaveDisplayInfo(TraceData, GraphData.XUnit, GraphData.YUnit);
			}
			UpdateMarkerList();
		}

		internal void UpdateMarkerList()
		{
			// The item count is taken before and after the rebuild. A change means list rows may
			// no longer line up with the search state's marker, so that marker is cleared.
			int markerCount = GraphData.MarkerListItems.Count;
			GraphData.UpdateMarkerList();
			if (GraphData.MarkerListItems.Count != markerCount)
				minMaxSearchState.CurrentMarkerChanged(null, null, null);
			// In virtual mode, VirtualListSize must equal the item count, because
			// RetrieveVirtualItem indexes MarkerListItems directly.
			markersListView.VirtualListSize = GraphData.MarkerListItems.Count;
			markersListView.Refresh();
		}

		internal void InvalidateGraph()
		{
			graphComponentHolder.InvalidateGraph();
		}

		private void markersListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// e.ItemIndex is below VirtualListSize, which UpdateMarkerList keeps equal to
			// MarkerListItems.Count.
			GraphData.MarkerItemData data = GraphData.MarkerListItems[e.ItemIndex].MarkerItemData;
			e.Item = new ListViewItem(data.ID)
			{
				ForeColor = data.MarkerColor,
				BackColor = data.BackColor,
				UseItemStyleForSubItems = false,
				SubItems =
				{
					new ListViewItem.ListViewSubItem()
					{
						// UseItemStyleForSubItems is false, so each cell keeps its own colour: the
						// ID and X cells use the marker colour, and the trace and Y cells use the
						// trace colour.
						Text = data.TraceID,
						ForeColor = data.TraceColor,
						BackColor = data.BackColor
					},
					new ListViewItem.ListViewSubItem()
					{
						Text = data.X,
						ForeColor = data.MarkerColor,
						BackColor = data.BackColor
					},
					new ListViewItem.ListViewSubItem()
					{
						Text = data.Y,
						ForeColor = data.TraceColor,
						BackColor = data.BackColor
					}
				}
			};
		}

		/// <summary>
		/// Runs after a drag on the graph. It copies every marker and the first limit line back
		/// into the model, whichever object actually moved.
		/// </summary>
		private void CompositeGraph_MarkerMoved(object sender, EventArgs e)
		{
			MarkFileChanged();

			DataFormatModeData modeData = GraphData.ModeDataForDataFormat(GraphData.CurrentData);
			IList<MarkerInfo> markers = modeData.Markers;
			for (int i = 0; i < markers.Count; i++)
			{
				// Graph marker i is converted into model marker i, which relies on both lists
				// having the same order and length.
				markers[i].XValue = GraphData.XUnit.ConvertToSourceUnit(TraceData.Markers[i].Value);
			}

			GraphComponent.LimitLine limitLine = TraceData.LimitLines.First();
			double sourceValue = GraphData.YUnit.ConvertToSourceUnit(limitLine.Value);
			// A format with no stored limit line gets a new, enabled one, whose direction comes
			// from the graph's colour application.
			if (modeData.LimitLine == null)
			{
				modeData.LimitLine = new LimitLineInfo(true, sourceValue, GraphData.ColorApplicationToLimitLineInfoDirection(limitLine.ColorApplication));
			}
			else
			{
				modeData.LimitLine.YValue = sourceValue;
			}

			// The text is rounded to two decimals, and the box is only rewritten when that text
			// differs. ReadOnly makes limitLineTextBox_TextChanged ignore the write.
			string newLimitText = GraphData.YUnit.ConvertFromSourceUnit(sourceValue).ToString("F2");
			if (newLimitText != limitLineTextBox.Text)
			{
				// Yes, the order of these statements is correct.
				limitLineTextBox.ReadOnly = true;
				limitLineTextBox.Text = newLimitText;
				limitLineTextBox.ReadOnly = false;
			}

			InvalidateGraph();
			markersListView.Refresh();
		}

		private void CompositeGraph_MouseDown(object sender, Eto.Forms.MouseEventArgs e)
		{
			// Hit-tests the press location. Only a point set starts a drag; markers and limit
			// lines are ignored by the visitor.
			GraphComponent.IGraphObject graphObject = graphComponentHolder.CompositeGraph.FindGraphObject(e.Location);
			if (graphObject != null)
			{
				graphObject.Visit(new TraceDragAndDropVisitor(this));
			}
		}

		public event Action DragTraceStarted;
		public event Action DragTraceFinished;

		/// <summary>
		/// Turns a press on a trace into a drag-and-drop of its data set. The other visit methods
		/// are empty, so markers and limit lines stay with the graph's own dragging.
		/// </summary>
		private class TraceDragAndDropVisitor : GraphComponent.IGraphObjectVisitor
		{
			private readonly GraphPage parent;

			public TraceDragAndDropVisitor(GraphPage parent)
			{
				this.parent = parent;
			}

			public void VisitMarker(GraphComponent.Marker marker)
			{ }

			public void VisitLimitLine(GraphComponent.LimitLine limitLine)
			{ }

			public void VisitPointSet(GraphComponent.PointSet pointSet)
			{
				// The point set's position in TraceData.PointSets is used as the index into
				// CurrentData.DataSets. The bounds check skips a point set that has no matching
				// data set.
				int dataSetIndex = parent.TraceData.PointSets.IndexOf(pointSet);
				if (dataSetIndex >= 0 && dataSetIndex < parent.GraphData.CurrentData.DataSets.Count)
				{
					DataSetInfo dataSetInfo = parent.GraphData.CurrentData.DataSets[dataSetIndex];

					if (parent.DragTraceStarted != null)
					{
						parent.DragTraceStarted();
					}

					// WinForms DoDragDrop blocks until the drop ends, so DragTraceFinished fires
					// only after the drop is over. The payload is the DataSetInfo, offered as a
					// copy.
					parent.graphComponentHolder.CompositeGraphNative.DoDragDrop(dataSetInfo, DragDropEffects.Copy);

					if (parent.DragTraceFinished != null)
					{
						parent.DragTraceFinished();
					}
				}
			}
		}

		private void markerListContextMenu_Opening(object sender, CancelEventArgs e)
		{
			if (!hasLoadedFile)
			{
				// Cancelling stops the menu from opening at all before a file is loaded.
				e.Cancel = true;
				return;
			}

			removeToolStripMenuItem.Enabled = markersListView.SelectedIndices.Count > 0;

			// The four search items are enabled only when the search state holds a marker from a
			// single selected marker row.
			findFirstMaxToolStripMenuItem.Enabled = minMaxSearchState.HasValidMarker;
			findFirstMinToolStripMenuItem.Enabled = minMaxSearchState.HasValidMarker;
			findNextMaxToolStripMenuItem.Enabled = minMaxSearchState.HasValidMarker;
			findNextMinToolStripMenuItem.Enabled = minMaxSearchState.HasValidMarker;
		}

		private void addMarkerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!hasLoadedFile)
				return;

			MarkFileChanged();

			// A new marker starts at the middle of the visible X range. For example, a range of 10
			// to 30 gives 20.
			double value = (TraceData.DataRangeXMax + TraceData.DataRangeXMin) / 2.0;

			// The model stores the value in source units, and the graph marker stores the display
			// value. Both lists are appended, so their indices stay aligned.
			GraphData.ModeDataForDataFormat(GraphData.CurrentData).Markers.Add(
				new MarkerInfo(true, GraphData.XUnit.ConvertToSourceUnit(value)));

			TraceData.Markers.Add(
				new GraphComponent.Marker
				{
					Color = GraphData.ColorProvider.MarkerColorForIndex(TraceData.Markers.Count).ToEtoColor(),
					ColorApplication = GraphComponent.MarkerColorApplication.None,
					Value = value
				});

			InvalidateGraph();
			UpdateMarkerList();
		}

		private void addDeltaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!hasLoadedFile)
				return;

			using (EditDeltaDialog dialog = new EditDeltaDialog())
			{
				DataFormatModeData modeData = GraphData.ModeDataForDataFormat(GraphData.CurrentData);

				// The dialog can refer to the current markers, the limit line (which may be null)
				// and the data sets.
				dialog.Markers = modeData.Markers;
				dialog.LimitLine = modeData.LimitLine;
				dialog.DataSets = GraphData.CurrentData.DataSets;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					MarkFileChanged();

					modeData.Deltas.Add(dialog.DeltaInfo);
					UpdateMarkerList();
				}
			}
		}

		private void removeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!hasLoadedFile)
				return;

			MarkFileChanged();

			DeleteMarkerVisitor markerItemDeleterFactory = new DeleteMarkerVisitor(this);

			// Each selected row becomes a deleter. Distinct merges deleters for the same marker or
			// delta, so a marker shown on several selected rows is removed once.
			foreach (MarkerListItemDeleter deleter in (from int i in markersListView.SelectedIndices
													   select GraphData.MarkerListItems[i].Visit(markerItemDeleterFactory)).Distinct())
			{
				// Deleters hold the objects rather than row indices, so one removal does not shift
				// the target of the next.
				deleter.Remove();
			}

			for (int i = 0; i < TraceData.Markers.Count; i++)
			{
				// The remaining markers are recoloured by their new positions, so colours follow
				// the list order after a removal.
				TraceData.Markers[i].Color = GraphData.ColorProvider.MarkerColorForIndex(i).ToEtoColor();
			}

			InvalidateGraph();
			UpdateMarkerList();
		}

		/// <summary>
		/// Equals and GetHashCode are abstract so that every deleter defines its identity for the
		/// Distinct call in removeToolStripMenuItem_Click.
		/// </summary>
		abstract private class MarkerListItemDeleter
		{
			public abstract void Remove();

			public abstract override bool Equals(object obj);

			public abstract override int GetHashCode();
		}

		/// <summary>
		/// Maps a list row to a deleter for its marker or its delta.
		/// </summary>
		sealed private class DeleteMarkerVisitor : GraphData.IMarkerListItemVisitor<MarkerListItemDeleter>
		{
			private readonly GraphPage parent;

			public DeleteMarkerVisitor(GraphPage parent)
			{
				this.parent = parent;
			}

			public MarkerListItemDeleter VisitMarkerListItemMarkerTracePair(GraphData.MarkerListItemMarkerTracePair item)
			{
				return new MarkerDeleter(parent, item.Marker);
			}

			public MarkerListItemDeleter VisitMarkerListItemDelta(GraphData.MarkerListItemDeltaBase item)
			{
				return new DeltaDeleter(parent, item.Delta);
			}
		}

		sealed private class MarkerDeleter : MarkerListItemDeleter
		{
			private readonly GraphPage parent;
			private readonly MarkerInfo marker;

			public MarkerDeleter(GraphPage parent, MarkerInfo marker)
			{
				this.parent = parent;
				this.marker = marker;
			}

			public override void Remove()
			{
				DataFormatModeData modeData = parent.GraphData.ModeDataForDataFormat(parent.GraphData.CurrentData);

				// A marker already removed earlier in the same batch gives -1 and is skipped.
				int markerIndex = modeData.Markers.IndexOf(marker);
				if (markerIndex < 0)
					return;

				// A marker still used by any delta is kept, and the message shows its 1-based
				// number. For example, the marker at index 0 is shown as 1.
				if (modeData.Deltas.Any(MarkerUsedByDelta))
				{
					MessageBox.Show(String.Format(Properties.Resources.MarkerReferencedByDelta, (markerIndex + 1).ToString()));
					return;
				}

				// Removes the marker at the same index from both the graph and the model, so the
				// two lists stay aligned.
				parent.TraceData.Markers.RemoveAt(markerIndex);
				modeData.Markers.RemoveAt(markerIndex);
			}

			private bool MarkerUsedByDelta(DeltaInfo delta)
			{
				return delta.Visit(new MarkerUsedByDeltaVisitor(marker));
			}

			private class MarkerUsedByDeltaVisitor : IDeltaInfoVisitor<bool>
			{
				private readonly MarkerInfo marker;

				public MarkerUsedByDeltaVisitor(MarkerInfo marker)
				{
					this.marker = marker;
				}

				public bool VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo)
				{
					// A marker-to-marker delta uses the marker at either end. Limit line and trace
					// deltas have a single marker.
					return marker == deltaInfo.Marker || marker == deltaInfo.OtherMarker;
				}

				public bool VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo)
				{
					return marker == deltaInfo.Marker;
				}

				public bool VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo)
				{
					return marker == deltaInfo.Marker;
				}
			}

			public override bool Equals(object obj)
			{
				MarkerDeleter other = obj as MarkerDeleter;
				if (other == null)
				{
					return false;
				}

				// Deleters are equal when they hold the same marker object compared with ==.
				// GetHashCode is consistent with this.
				return marker == other.marker;
			}

			public override int GetHashCode()
			{
				return marker.GetHashCode();
			}
		}

		sealed private class DeltaDeleter : MarkerListItemDeleter
		{
			private readonly GraphPage parent;
			private readonly DeltaInfo delta;

			public DeltaDeleter(GraphPage parent, DeltaInfo delta)
			{
				this.parent = parent;
				this.delta = delta;
			}

			public override void Remove()
			{
				DataFormatModeData modeData = parent.GraphData.ModeDataForDataFormat(parent.GraphData.CurrentData);
				// Deletes the delta from the current format's model only; the graph has no
				// separate copy of it.
				modeData.Deltas.Remove(delta);
			}

			public override bool Equals(object obj)
			{
				DeltaDeleter other = obj as DeltaDeleter;
				if (other == null)
				{
					return false;
				}

				return delta == other.delta;
			}

			public override int GetHashCode()
			{
				return delta.GetHashCode();
			}
		}

		private void findFirstMaxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			minMaxSearchState.FirstLocalMax();
		}

		private void findFirstMinToolStripMenuItem_Click(object sender, EventArgs e)
		{
			minMaxSearchState.FirstLocalMin();
		}

		private void findNextMaxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			minMaxSearchState.NextLocalMax();
		}

		private void findNextMinToolStripMenuItem_Click(object sender, EventArgs e)
		{
			minMaxSearchState.NextLocalMin();
		}

		private void markersListView_ItemActivate(object sender, EventArgs e)
		{
			if (!hasLoadedFile)
				return;

			// Uses the first selected row. The visitor opens a marker editor or a delta editor,
			// depending on the row type.
			GraphData.MarkerListItems[markersListView.SelectedIndices[0]].Visit(new EditMarkerVisitor(this));
		}

		sealed private class EditMarkerVisitor : GraphData.IMarkerListItemVisitor<object>
		{
			private readonly GraphPage parent;

			public EditMarkerVisitor(GraphPage parent)
			{
				this.parent = parent;
			}

			public object VisitMarkerListItemMarkerTracePair(GraphData.MarkerListItemMarkerTracePair item)
			{
				// The model marker's index selects the graph marker at the same position.
				int markerIndex = parent.GraphData.ModeDataForDataFormat(parent.GraphData.CurrentData).Markers.IndexOf(item.Marker);
				GraphComponent.Marker graphMarker = parent.TraceData.Markers[markerIndex];

				using (MarkerEditorDialog dialog = new MarkerEditorDialog())
				{
					// The dialog edits the display value, labelled with the short name of the X
					// unit.
					dialog.Unit = parent.GraphData.XUnit.ShortName;
					dialog.Value = graphMarker.Value;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						parent.MarkFileChanged();
						graphMarker.Value = dialog.Value;
						// The graph keeps the display value, and the model stores the same value
						// converted to source units.
						item.Marker.XValue = parent.GraphData.XUnit.ConvertToSourceUnit(graphMarker.Value);
						parent.UpdateMarkerList();
						parent.InvalidateGraph();
					}
				}

				return null;
			}

			public object VisitMarkerListItemDelta(GraphData.MarkerListItemDeltaBase item)
			{
				DataFormatModeData modeData = parent.GraphData.ModeDataForDataFormat(parent.GraphData.CurrentData);

				int deltaIndex = modeData.Deltas.IndexOf(item.Delta);
				// A delta that is no longer in the list is not edited.
				if (deltaIndex < 0)
					return null;

				using (EditDeltaDialog dialog = new EditDeltaDialog())
				{
					dialog.Markers = modeData.Markers;
					dialog.LimitLine = modeData.LimitLine;
					dialog.DataSets = parent.GraphData.CurrentData.DataSets;
					dialog.DeltaInfo = item.Delta;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						parent.MarkFileChanged();

						// The edited delta replaces the old one at the same index, so the list
						// keeps its order.
						modeData.Deltas[deltaIndex] = dialog.DeltaInfo;
						parent.UpdateMarkerList();
					}
				}

				return null;
			}
		}

		private void markersListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Alt is checked first, so Ctrl+Alt runs the "next" searches. With Alt, Up finds the
			// next maximum and Down the next minimum; with Ctrl, they find the first maximum and
			// first minimum.
			if (e.Alt)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						minMaxSearchState.NextLocalMax();
						e.Handled = true;
						break;

					case Keys.Down:
						minMaxSearchState.NextLocalMin();
						e.Handled = false;
						break;
				}
			}
			else if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						minMaxSearchState.FirstLocalMax();
						e.Handled = true;
						break;

					case Keys.Down:
						minMaxSearchState.FirstLocalMin();
						e.Handled = false;
						break;
				}
			}
		}

		private void markersListView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Mono's ListView raises only PreviewKeyDown for Up and Down held with Ctrl or Alt.
			// As input keys they reach markersListView_KeyDown.
			if ((e.Control || e.Alt) && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
				e.IsInputKey = true;
		}

		private void limitLineTextBox_TextChanged(object sender, EventArgs e)
		{
			// Disabled means LoadDataFormat is filling the box, and ReadOnly means a marker drag
			// is updating it. Neither is user input, and before a file is loaded there is no line.
			if (!limitLineTextBox.Enabled || limitLineTextBox.ReadOnly || !hasLoadedFile)
				return;

			double value;

			// Text that fails to parse, or parses to NaN or infinity, turns the box red and leaves
			// the graph and model unchanged.
			if (!double.TryParse(limitLineTextBox.Text, out value) || double.IsNaN(value) || double.IsInfinity(value))
			{
				limitLineTextBox.BackColor = Drawing.Color.Red;
				return;
			}
			else
			{
				MarkFileChanged();
				limitLineTextBox.BackColor = new Drawing.Color();
			}

			GraphComponent.LimitLine limitLine = TraceData.LimitLines.First();
			// The graph line takes the display value, and the model takes it in source units.
			limitLine.Value = value;

			double sourceValue = GraphData.YUnit.ConvertToSourceUnit(value);

			DataFormatModeData modeData = GraphData.ModeDataForDataFormat(GraphData.CurrentData);

			// A format with no stored limit line gets a new, enabled one.
			if (modeData.LimitLine == null)
			{
				modeData.LimitLine = new LimitLineInfo(true, sourceValue, GraphData.ColorApplicationToLimitLineInfoDirection(limitLine.ColorApplication));
			}
			else
			{
				modeData.LimitLine.YValue = sourceValue;
			}

			InvalidateGraph();
		}

		private void limitLineDirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!limitLineDirectionComboBox.Enabled || !hasLoadedFile)
				return;
			MarkFileChanged();

			GraphComponent.LimitLine limitLine = TraceData.LimitLines.First();

			// A SelectedIndex of -1 maps to None. The model is updated only if the format already
			// has a limit line.
			LimitLineInfoDirection direction = SelectedIndexToLimitLineDirection(limitLineDirectionComboBox.SelectedIndex);
			limitLine.ColorApplication = GraphData.LimitLineInfoDirectionToColorApplication(direction);
			DataFormatModeData modeData = GraphData.ModeDataForDataFormat(GraphData.CurrentData);
			if (modeData.LimitLine != null)
				modeData.LimitLine.Direction = direction;

			InvalidateGraph();
		}

		private void limitLineCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (!limitLineCheckBox.Enabled || !hasLoadedFile)
				return;
			MarkFileChanged();
			// Sets the enabled flag on both the model's limit line and the graph's first limit
			// line.
			GraphData.ModeDataForDataFormat(GraphData.CurrentData).LimitLine.Enabled = limitLineCheckBox.Checked;
			TraceData.LimitLines.First().Enabled = limitLineCheckBox.Checked;
			InvalidateGraph();
		}

		private void markersListView_Leave(object sender, EventArgs e)
		{
			// Leaving the list clears the search marker.
			minMaxSearchState.CurrentMarkerChanged(null, null, null);
		}

		private void markersListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			GraphData.MarkerListItemMarkerTracePair markerListItem;
			if (markersListView.SelectedIndices.Count == 1)
			{
				int index = markersListView.SelectedIndices[0];
				if (index == lastIndex)
					return;
				// Delta rows give null from the cast and clear the search marker below, as do
				// empty or multiple selections.
				markerListItem = GraphData.MarkerListItems[index] as GraphData.MarkerListItemMarkerTracePair;
			}
			else
			{
				lastIndex = -1;
				markerListItem = null;
			}
			if (markerListItem == null)
			{
				minMaxSearchState.CurrentMarkerChanged(null, null, null);
				return;
			}
			// The model marker's index finds the graph marker, and the data set's index finds the
			// point set, following the same position matching used throughout this page.
			GraphComponent.Marker marker = TraceData.Markers[GraphData.ModeDataForDataFormat(GraphData.CurrentData).Markers.IndexOf(markerListItem.Marker)];
			GraphComponent.PointSet pointSet = TraceData.PointSets[GraphData.CurrentData.DataSets.IndexOf(markerListItem.DataSet)];
			minMaxSearchState.CurrentMarkerChanged(marker, markerListItem.Marker, pointSet);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the context menu, so it is disposed here along with the control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the graph sits in column 0, and the list above the limit line row in
		/// column 1. The list is in virtual mode, so RetrieveVirtualItem supplies its rows. The
		/// combo box items must stay in None, Above, Below order to match
		/// LimitLineDirectionToSelectedIndex.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphPage));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.markersListView = new System.Windows.Forms.ListView();
			this.indexColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.traceIndexColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.xValueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.yValueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.markerListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addDeltaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.limitLineTextBox = new System.Windows.Forms.TextBox();
			this.limitLineCheckBox = new System.Windows.Forms.CheckBox();
			this.limitLineDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.findFirstMaxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findFirstMinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findNextMaxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findNextMinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.graphComponentHolder = new GraphComponentHolderAutoLabels();
			this.tableLayoutPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.markerListContextMenu.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			//
			// tableLayoutPanel
			//
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.graphComponentHolder, 0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			//
			// tableLayoutPanel1
			//
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.markersListView, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			//
			// markersListView
			//
			this.markersListView.BackColor = System.Drawing.Color.Black;
			this.markersListView.CausesValidation = false;
			this.markersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.indexColumnHeader,
				this.traceIndexColumnHeader,
				this.xValueColumnHeader,
				this.yValueColumnHeader});
			this.markersListView.ContextMenuStrip = this.markerListContextMenu;
			resources.ApplyResources(this.markersListView, "markersListView");
			this.markersListView.FullRowSelect = true;
			this.markersListView.Name = "markersListView";
			this.markersListView.UseCompatibleStateImageBehavior = false;
			this.markersListView.View = System.Windows.Forms.View.Details;
			this.markersListView.VirtualMode = true;
			this.markersListView.ItemActivate += new System.EventHandler(this.markersListView_ItemActivate);
			this.markersListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.markersListView_RetrieveVirtualItem);
			this.markersListView.SelectedIndexChanged += new System.EventHandler(this.markersListView_SelectedIndexChanged);
			this.markersListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.markersListView_KeyDown);
			this.markersListView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.markersListView_PreviewKeyDown);
			this.markersListView.Leave += new System.EventHandler(this.markersListView_Leave);
			//
			// indexColumnHeader
			//
			resources.ApplyResources(this.indexColumnHeader, "indexColumnHeader");
			//
			// traceIndexColumnHeader
			//
			resources.ApplyResources(this.traceIndexColumnHeader, "traceIndexColumnHeader");
			//
			// xValueColumnHeader
			//
			resources.ApplyResources(this.xValueColumnHeader, "xValueColumnHeader");
			//
			// yValueColumnHeader
			//
			resources.ApplyResources(this.yValueColumnHeader, "yValueColumnHeader");
			//
			// markerListContextMenu
			//
			this.markerListContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addMarkerToolStripMenuItem,
				this.addDeltaToolStripMenuItem,
				this.removeToolStripMenuItem,
				this.toolStripSeparator1,
				this.findFirstMaxToolStripMenuItem,
				this.findFirstMinToolStripMenuItem,
				this.findNextMaxToolStripMenuItem,
				this.findNextMinToolStripMenuItem});
			this.markerListContextMenu.Name = "markerListContextMenu";
			resources.ApplyResources(this.markerListContextMenu, "markerListContextMenu");
			this.markerListContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.markerListContextMenu_Opening);
			//
			// addMarkerToolStripMenuItem
			//
			this.addMarkerToolStripMenuItem.Name = "addMarkerToolStripMenuItem";
			resources.ApplyResources(this.addMarkerToolStripMenuItem, "addMarkerToolStripMenuItem");
			this.addMarkerToolStripMenuItem.Click += new System.EventHandler(this.addMarkerToolStripMenuItem_Click);
			//
			// addDeltaToolStripMenuItem
			//
			this.addDeltaToolStripMenuItem.Name = "addDeltaToolStripMenuItem";
			resources.ApplyResources(this.addDeltaToolStripMenuItem, "addDeltaToolStripMenuItem");
			this.addDeltaToolStripMenuItem.Click += new System.EventHandler(this.addDeltaToolStripMenuItem_Click);
			//
			// removeToolStripMenuItem
			//
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
			this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
			//
			// tableLayoutPanel2
			//
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.limitLineTextBox, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.limitLineCheckBox, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.limitLineDirectionComboBox, 2, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			//
			// limitLineTextBox
			//
			resources.ApplyResources(this.limitLineTextBox, "limitLineTextBox");
			this.limitLineTextBox.Name = "limitLineTextBox";
			this.limitLineTextBox.TextChanged += new System.EventHandler(this.limitLineTextBox_TextChanged);
			//
			// limitLineCheckBox
			//
			resources.ApplyResources(this.limitLineCheckBox, "limitLineCheckBox");
			this.limitLineCheckBox.Checked = true;
			this.limitLineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.limitLineCheckBox.Name = "limitLineCheckBox";
			this.limitLineCheckBox.UseVisualStyleBackColor = true;
			this.limitLineCheckBox.CheckedChanged += new System.EventHandler(this.limitLineCheckBox_CheckedChanged);
			//
			// limitLineDirectionComboBox
			//
			resources.ApplyResources(this.limitLineDirectionComboBox, "limitLineDirectionComboBox");
			this.limitLineDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.limitLineDirectionComboBox.FormattingEnabled = true;
			this.limitLineDirectionComboBox.Items.AddRange(new object[] {
				resources.GetString("limitLineDirectionComboBox.Items"),
				resources.GetString("limitLineDirectionComboBox.Items1"),
				resources.GetString("limitLineDirectionComboBox.Items2")});
			this.limitLineDirectionComboBox.Name = "limitLineDirectionComboBox";
			this.limitLineDirectionComboBox.SelectedIndexChanged += new System.EventHandler(this.limitLineDirectionComboBox_SelectedIndexChanged);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			//
			// findFirstMaxToolStripMenuItem
			//
			this.findFirstMaxToolStripMenuItem.Name = "findFirstMaxToolStripMenuItem";
			resources.ApplyResources(this.findFirstMaxToolStripMenuItem, "findFirstMaxToolStripMenuItem");
			this.findFirstMaxToolStripMenuItem.Click += new System.EventHandler(this.findFirstMaxToolStripMenuItem_Click);
			//
			// findFirstMinToolStripMenuItem
			//
			this.findFirstMinToolStripMenuItem.Name = "findFirstMinToolStripMenuItem";
			resources.ApplyResources(this.findFirstMinToolStripMenuItem, "findFirstMinToolStripMenuItem");
			this.findFirstMinToolStripMenuItem.Click += new System.EventHandler(this.findFirstMinToolStripMenuItem_Click);
			//
			// findNextMaxToolStripMenuItem
			//
			this.findNextMaxToolStripMenuItem.Name = "findNextMaxToolStripMenuItem";
			resources.ApplyResources(this.findNextMaxToolStripMenuItem, "findNextMaxToolStripMenuItem");
			this.findNextMaxToolStripMenuItem.Click += new System.EventHandler(this.findNextMaxToolStripMenuItem_Click);
			//
			// findNextMinToolStripMenuItem
			//
			this.findNextMinToolStripMenuItem.Name = "findNextMinToolStripMenuItem";
			resources.ApplyResources(this.findNextMinToolStripMenuItem, "findNextMinToolStripMenuItem");
			this.findNextMinToolStripMenuItem.Click += new System.EventHandler(this.findNextMinToolStripMenuItem_Click);
			//
			// graphComponentHolder
			//
			resources.ApplyResources(this.graphComponentHolder, "graphComponentHolder");
			this.graphComponentHolder.Name = "graphComponentHolder";
			//
			// GraphPage
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "GraphPage";
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.markerListContextMenu.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.ContextMenuStrip markerListContextMenu;
		private System.Windows.Forms.ToolStripMenuItem addMarkerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		/// <summary>
		/// Protected so that subclasses can reach the graph as well as the GraphComponentHolder
		/// property.
		/// </summary>
		protected GraphComponentHolderAutoLabels graphComponentHolder;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		protected System.Windows.Forms.ListView markersListView;
		private System.Windows.Forms.ColumnHeader indexColumnHeader;
		private System.Windows.Forms.ColumnHeader xValueColumnHeader;
		private System.Windows.Forms.ColumnHeader yValueColumnHeader;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		protected System.Windows.Forms.TextBox limitLineTextBox;
		protected System.Windows.Forms.CheckBox limitLineCheckBox;
		private System.Windows.Forms.ColumnHeader traceIndexColumnHeader;
		private System.Windows.Forms.ToolStripMenuItem addDeltaToolStripMenuItem;
		private System.Windows.Forms.ComboBox limitLineDirectionComboBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem findFirstMaxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem findFirstMinToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem findNextMaxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem findNextMinToolStripMenuItem;
	}
}
