/*
 * Turns a loaded data format into a graph trace and keeps a marker readout list that tracks that
 * trace. Subclasses supply the unit choices, the per-mode marker, delta and limit-line data, the
 * saved display ranges, and the raw points. LoadDataFormat combines these into a TraceData, hands
 * it to the composite graph, records CurrentData and redraws. UpdateMarkerList reads CurrentData,
 * so it has to run after a load. Each list item reads the graph's current TraceData again whenever
 * its MarkerItemData is read, and it falls back to a row of dashes once its marker or data set is
 * no longer in the lists.
 */
using GraphComponent;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SiteHawkPCTool.Data {
    public abstract class GraphData {
        /// <summary>
        /// Rebuilt in place by UpdateMarkerList and exposed only through the read-only
        /// MarkerListItems.
        /// </summary>
        private List<MarkerListItem> markerListItems = new List<MarkerListItem>();
        /// <summary>
        /// Receives each new trace, and list items read its TraceData back to compute their rows.
        /// </summary>
        private readonly CompositeGraph compositeGraph;

        public GraphData(CompositeGraph compositeGraph, IGraphColorProvider colorProvider) {
            this.compositeGraph = compositeGraph;
            this.ColorProvider = colorProvider;
        }

        /// <summary>
        /// Set by LoadDataFormat before any point is converted, because ConvertDataPointUnits and
        /// marker conversion read these properties rather than locals.
        /// </summary>
        public Units.UnitInfo XUnit { get; set; }
        public Units.UnitInfo YUnit { get; set; }
        /// <summary>
        /// Assigned only at the end of LoadDataFormat, so it stays null until the first load
        /// completes.
        /// </summary>
        public DataFormat CurrentData { get; private set; }

        public IGraphColorProvider ColorProvider { get; }

        public abstract Units.UnitInfo DefaultXUnit { get; }
        public abstract Units.UnitInfo DefaultYUnit { get; }

        /// <summary>
        /// LoadDataFormat searches these by LongName to restore saved units, so every saved name
        /// must appear here or First throws InvalidOperationException.
        /// </summary>
        public abstract IReadOnlyList<Units.UnitInfo> AllowedXUnits(DataFormat data);
        public abstract IReadOnlyList<Units.UnitInfo> AllowedYUnits(DataFormat data);

        /// <summary>
        /// Supplies the markers, deltas and limit line; LoadDataFormat may write a default limit
        /// line back into it.
        /// </summary>
        public abstract DataFormatModeData ModeDataForDataFormat(DataFormat data);
        /// <summary>
        /// Holds ranges in source units together with the unit LongNames; null means nothing has
        /// been saved yet for this mode.
        /// </summary>
        public abstract DataFormatDisplayInfo DisplayInfoForDataFormat(DataFormat data);
        public abstract void SetDisplayInfoForDataFormat(DataFormat data, DataFormatDisplayInfo displayInfo);

        /// <summary>
        /// Returns points in source units; PackageDataSet converts them into XUnit/YUnit
        /// afterwards.
        /// </summary>
        protected abstract IEnumerable<DataPoint> PackageDataPoints(DataSetInfo dataSet);
        protected abstract string XAxisLabel(TraceData data);
        protected abstract string YAxisLabel(TraceData data);

        /// <summary>
        /// Order matters: units first, then points and markers converted with them, then ranges,
        /// limit line and axis captions, and only then the graph swap and CurrentData assignment.
        /// </summary>
        public void LoadDataFormat(DataFormat data) {
            Units.UnitInfo xUnit = null;
            Units.UnitInfo yUnit = null;

            if(this.DisplayInfoForDataFormat(data) != null) {
                var displayInfo = this.DisplayInfoForDataFormat(data);

                // Saved unit names pick the units back out of the allowed lists, so a reload shows
                // the same units the user last chose.
                xUnit = this.AllowedXUnits(data).First(unit => unit.LongName == displayInfo.XUnit);
                yUnit = this.AllowedYUnits(data).First(unit => unit.LongName == displayInfo.YUnit);
            }
            else {
                xUnit = this.DefaultXUnit;
                yUnit = this.DefaultYUnit;
            }

            // These must be set before the trace below is built, since the conversion lambdas read
            // the properties.
            this.XUnit = xUnit;
            this.YUnit = yUnit;

            // Only the first data set feeds the caption; First throws when DataSets is empty.
            var dataSet = data.DataSets.First();

            // Point sets and markers keep the same index order as DataSets and Markers, which the
            // list items rely on when they index TraceData by IndexOf results; marker values are
            // converted from source units into XUnit.
            var newTraceData = new TraceData() {
                PointSets = data.DataSets.Select(this.PackageDataPoints).Select(PackageDataSet).ToList(),
                Markers = this.ModeDataForDataFormat(data).Markers.Select((marker, i) => new Marker() {
                    Color = this.ColorProvider.MarkerColorForIndex(i).ToEtoColor(),
                    ColorApplication = MarkerColorApplication.None,
                    Value = this.XUnit.ConvertFromSourceUnit(marker.XValue),
                }).ToList(),
                Caption = string.Format("{0} - ({1})",
                    dataSet.Metadata.Title,
                    dataSet.Metadata.Calibrated ? Properties.Resources.CalibrationON : Properties.Resources.CalibrationOFF
                ),
                XLabels = new AutoLabelsXAxis(50),
                YLabels = new AutoLabelsYAxis(8),
                XLabelFormatter = new XAxisFormatter(xUnit),
                YLabelFormatter = new YAxisFormatter(yUnit),
            };

            // With saved info the stored ranges are restored; otherwise ranges are computed from
            // the data and saved, so the next load of the same format takes the first branch.
            if(this.DisplayInfoForDataFormat(data) != null) {
                GraphData.LoadDisplayInfo(
                    newTraceData,
                    this.DisplayInfoForDataFormat(data),
                    this.XUnit,
                    this.YUnit
                );
            }
            else {
                // Ranges have to be computed before SaveDisplayInfo reads the DataRange
                // properties.
                newTraceData.UpdateDataRangeValues();
                this.SetDisplayInfoForDataFormat(
                    data,
                    GraphData.SaveDisplayInfo(
                        newTraceData,
                        this.XUnit,
                        this.YUnit
                    )
                );
            }

            var limitLineInfo = this.ModeDataForDataFormat(data).LimitLine;
            bool enabled = limitLineInfo?.Enabled ?? true;
            // Without a stored limit line the default sits midway between the saved Y bounds in
            // source units, e.g. YMin -60 and YMax 0 give -30; this relies on display info being
            // readable after the save above.
            var yValue = limitLineInfo?.YValue ?? (this.DisplayInfoForDataFormat(data).YMax + this.DisplayInfoForDataFormat(data).YMin) / 2;
            var direction = limitLineInfo?.Direction ?? LimitLineInfoDirection.None;

            // The default is written back with direction None, so later loads find a stored limit
            // line and skip this path.
            if(limitLineInfo == null) {
                this.ModeDataForDataFormat(data).LimitLine = new LimitLineInfo(enabled, yValue, LimitLineInfoDirection.None);
            }

            // Exactly one limit line is built, and MarkerListItemDeltaLimitLine reads it as
            // LimitLines[0].
            newTraceData.LimitLines = new GraphComponent.LimitLine[]
            {
                new GraphComponent.LimitLine()
                {
                    Color = ColorProvider.LimitLineColorForIndex(0).ToEtoColor(),
                    ColorApplication = LimitLineInfoDirectionToColorApplication(direction),
                    Value = this.YUnit.ConvertFromSourceUnit(yValue),
                    Enabled = enabled,
                }
            };

            // Captions are set last because a subclass label may format the finished X range with
            // the X formatter.
            newTraceData.XAxisCaption = this.XAxisLabel(newTraceData);
            newTraceData.YAxisCaption = this.YAxisLabel(newTraceData);

            // The trace is swapped in before CurrentData changes, and Invalidate then redraws the
            // new trace.
            this.compositeGraph.TraceData = newTraceData;
            this.CurrentData = data;

            this.compositeGraph.Invalidate();
        }

        /// <summary>
        /// The i comes from the indexed Select overload, so trace colors follow data set order.
        /// </summary>
        private PointSet PackageDataSet(IEnumerable<DataPoint> dataSet, int i) {
            return new PointSet() {
                IsVisible = true,
                Points = new SortedList<DataPoint>(
                    dataSet.Select(ConvertDataPointUnits)
                ),
                Color = this.ColorProvider.TraceColorForIndex(i).ToEtoColor(),
            };
        }

        /// <summary>
        /// Converts both coordinates from source units into the currently chosen display units.
        /// </summary>
        private DataPoint ConvertDataPointUnits(DataPoint entry) {
            return new DataPoint(
                this.XUnit.ConvertFromSourceUnit(entry.X),
                this.YUnit.ConvertFromSourceUnit(entry.Y)
            );
        }

        /// <summary>
        /// Converts the visible ranges back to source units so the saved info does not depend on
        /// which unit was active; LoadDisplayInfo is its inverse.
        /// </summary>
        public static DataFormatDisplayInfo SaveDisplayInfo(TraceData trace, Units.UnitInfo xUnit, Units.UnitInfo yUnit) {
            return new DataFormatDisplayInfo(
                yMax: yUnit.ConvertToSourceUnit(trace.DataRangeYMax),
                yMin: yUnit.ConvertToSourceUnit(trace.DataRangeYMin),

                xMax: xUnit.ConvertToSourceUnit(trace.DataRangeXMax),
                xMin: xUnit.ConvertToSourceUnit(trace.DataRangeXMin),

                xUnit: xUnit.LongName,
                yUnit: yUnit.LongName
            );
        }

        /// <summary>
        /// Restores ranges saved by SaveDisplayInfo, converting them into the units being loaded.
        /// </summary>
        public static void LoadDisplayInfo(TraceData trace, DataFormatDisplayInfo displayInfo, Units.UnitInfo xUnit, Units.UnitInfo yUnit) {
            trace.DataRangeYMax = yUnit.ConvertFromSourceUnit(displayInfo.YMax);
            trace.DataRangeYMin = yUnit.ConvertFromSourceUnit(displayInfo.YMin);

            trace.DataRangeXMax = xUnit.ConvertFromSourceUnit(displayInfo.XMax);
            trace.DataRangeXMin = xUnit.ConvertFromSourceUnit(displayInfo.XMin);
        }

        public IReadOnlyList<MarkerListItem> MarkerListItems => this.markerListItems;

        /// <summary>
        /// Emits one row per marker per data set, where all rows of one marker share a background,
        /// then one row per delta; the shading continues across both loops, e.g. 2 markers, 3 data
        /// sets and 1 delta give rows 1-3 main, 4-6 alt, row 7 main.
        /// </summary>
        public void UpdateMarkerList() {
            this.markerListItems.Clear();

            bool useAltColor = false;
            var mainColor = this.ColorProvider.ListMainColor;
            var altColor = this.ColorProvider.ListAltColor;

            foreach(var marker in this.ModeDataForDataFormat(this.CurrentData).Markers) {
                var bgColor = useAltColor ? altColor : mainColor;

                foreach(var dataSet in this.CurrentData.DataSets) {
                    this.markerListItems.Add(new MarkerListItemMarkerTracePair(
                        parent: this,
                        marker: marker,
                        dataSet: dataSet,
                        backColor: bgColor
                    ));
                }

                // Toggled per marker, not per row, so each marker's group of rows reads as one
                // band.
                useAltColor = !useAltColor;
            }

            foreach(var deltaInfo in this.ModeDataForDataFormat(this.CurrentData).Deltas) {
                var bgColor = useAltColor ? altColor : mainColor;

                // The delta picks its own list item type by visiting the factory.
                this.markerListItems.Add(deltaInfo.Visit(
                    new MarkerListItemDeltaFactory(
                        parent: this,
                        backColor: bgColor
                    )
                ));

                useAltColor = !useAltColor;
            }
        }

        /// <summary>
        /// Base for list rows; its protected properties read the parent's state live instead of
        /// holding copies.
        /// </summary>
        public abstract class MarkerListItem {
            private readonly GraphData parent;

            internal MarkerListItem(GraphData parent) {
                this.parent = parent;
            }

            public abstract MarkerItemData MarkerItemData { get; }

            protected DataFormat CurrentData => this.parent.CurrentData;
            protected TraceData TraceData => this.parent.compositeGraph.TraceData;
            protected IList<MarkerInfo> MarkerList => this.parent.ModeDataForDataFormat(this.parent.CurrentData).Markers;
            protected IGraphColorProvider ColorProvider => this.parent.ColorProvider;

            /// <summary>
            /// Returns the Y of the point with the smallest X at or above the marker, e.g. points
            /// at X 100, 200, 300 and marker 150 give the Y at 200; returns null when the marker
            /// lies beyond the last point.
            /// </summary>
            protected static double? FindMarkerYValue(double markerValue, PointSet pointSet) {
                return pointSet
                    .Points
                    .Where(point => point.X >= markerValue)
                    .OrderBy(point => point.X)
                    .Select(point => new double?(point.Y))
                    .FirstOrDefault();
            }

            /// <summary>
            /// Lets callers handle marker rows and delta rows separately without type checks.
            /// </summary>
            public abstract TResult Visit<TResult>(IMarkerListItemVisitor<TResult> visitor);
        }

        /// <summary>
        /// One row showing a single marker's position and the trace value there for one data set.
        /// </summary>
        public sealed class MarkerListItemMarkerTracePair : MarkerListItem {
            public MarkerListItemMarkerTracePair(GraphData parent, MarkerInfo marker, DataSetInfo dataSet, Color backColor)
                : base(parent) {
                this.Marker = marker;
                this.DataSet = dataSet;
                this.BackColor = backColor;
            }

            public MarkerInfo Marker { get; }
            public DataSetInfo DataSet { get; }

            private Color BackColor { get; }

            public override TResult Visit<TResult>(IMarkerListItemVisitor<TResult> visitor) {
                return visitor.VisitMarkerListItemMarkerTracePair(this);
            }

            public override MarkerItemData MarkerItemData {
                get {
                    // IndexOf is -1 once the marker or data set has been removed from the lists
                    // since the row was built, and a dash row is returned instead of indexing out
                    // of range.
                    var markerIndex = this.MarkerList.IndexOf(this.Marker);
                    var dataIndex = this.CurrentData.DataSets.IndexOf(this.DataSet);

                    if(markerIndex < 0 || dataIndex < 0) {
                        return new MarkerItemData("-", "-", "-", "-",
                            this.ColorProvider.ListTextColor,
                            this.ColorProvider.ListTextColor,
                            this.BackColor
                        );
                    }

                    // Indexes match because LoadDataFormat builds Markers and PointSets in the
                    // same order as MarkerList and DataSets.
                    var marker = this.TraceData.Markers[markerIndex];
                    var markerColor = this.ColorProvider.MarkerColorForIndex(markerIndex);

                    var pointSet = this.TraceData.PointSets[dataIndex];
                    var color = this.ColorProvider.TraceColorForIndex(dataIndex);

                    var actualY = FindMarkerYValue(marker.Value, pointSet);

                    // Displayed IDs are 1-based, so index 0 shows as "1".
                    return new MarkerItemData(
                        id: (markerIndex + 1).ToString(),
                        traceId: (dataIndex + 1).ToString(),
                        x: this.TraceData.XLabelFormatter.FormatDouble(this.TraceData, marker.Value),
                        y: !actualY.HasValue ? "-" : this.TraceData.YLabelFormatter.FormatDouble(this.TraceData, actualY.Value),
                        markerColor: markerColor,
                        traceColor: color,
                        backColor: this.BackColor
                    );
                }
            }
        }

        /// <summary>
        /// All delta kinds share one visitor entry point through the sealed Visit.
        /// </summary>
        public abstract class MarkerListItemDeltaBase : MarkerListItem {
            protected Color BackColor { get; }

            internal MarkerListItemDeltaBase(GraphData parent, Color backColor) : base(parent) {
                this.BackColor = backColor;
            }

            public override sealed TResult Visit<TResult>(IMarkerListItemVisitor<TResult> visitor) {
                return visitor.VisitMarkerListItemDelta(this);
            }

            public abstract DeltaInfo Delta { get; }
        }

        /// <summary>
        /// Difference between two markers on the same trace: X is B minus A and Y is the trace
        /// value at B minus that at A, e.g. A at 100 with Y -3 and B at 150 with Y -5 give 50 and
        /// -2, with ID "1-2".
        /// </summary>
        private class MarkerListItemDeltaMarker : MarkerListItemDeltaBase {
            private readonly DeltaInfoMarker delta;

            public MarkerListItemDeltaMarker(GraphData parent, DeltaInfoMarker delta, Color backColor) : base(parent, backColor) {
                this.delta = delta;
            }

            public override DeltaInfo Delta => this.delta;

            public override MarkerItemData MarkerItemData {
                get {
                    var markerAIndex = this.MarkerList.IndexOf(this.delta.Marker);
                    var dataIndex = this.CurrentData.DataSets.IndexOf(this.delta.DataSet);
                    var markerBIndex = this.MarkerList.IndexOf(this.delta.OtherMarker);

                    // Any of the three lookups being -1 yields a dash row.
                    if(markerAIndex < 0 || dataIndex < 0 || markerBIndex < 0) {
                        return new MarkerItemData("-", "-", "-", "-",
                            this.ColorProvider.ListTextColor,
                            this.ColorProvider.ListTextColor,
                            this.BackColor
                        );
                    }

                    var markerA = this.TraceData.Markers[markerAIndex];

                    var pointSet = this.TraceData.PointSets[dataIndex];

                    var markerB = this.TraceData.Markers[markerBIndex];

                    var actualYA = FindMarkerYValue(markerA.Value, pointSet);
                    var actualYB = FindMarkerYValue(markerB.Value, pointSet);

                    // Y is shown as a dash if either marker lies beyond the trace's last point.
                    var actualYDelta = actualYA.HasValue && actualYB.HasValue
                        ? actualYB.Value - actualYA.Value
                        : new double?()
                    ;

                    return new MarkerItemData(
                        id: string.Format("{0}-{1}", markerAIndex + 1, markerBIndex + 1),
                        traceId: (dataIndex + 1).ToString(),
                        x: this.TraceData.XLabelFormatter.FormatDouble(this.TraceData, markerB.Value - markerA.Value),
                        y: !actualYDelta.HasValue ? "-" : this.TraceData.YLabelFormatter.FormatDouble(this.TraceData, actualYDelta.Value),
                        markerColor: this.ColorProvider.ListTextColor,
                        traceColor: this.ColorProvider.ListTextColor,
                        backColor: this.BackColor
                    );
                }
            }
        }

        /// <summary>
        /// Gap between the limit line and the trace value at a marker, computed as limit minus
        /// trace, e.g. limit -10 and trace -4 give -6; the X column is always "-".
        /// </summary>
        private class MarkerListItemDeltaLimitLine : MarkerListItemDeltaBase {
            private readonly DeltaInfoLimitLine delta;

            public MarkerListItemDeltaLimitLine(GraphData parent, DeltaInfoLimitLine delta, Color backColor) : base(parent, backColor) {
                this.delta = delta;
            }

            public override DeltaInfo Delta => this.delta;

            public override MarkerItemData MarkerItemData {
                get {
                    var markerIndex = this.MarkerList.IndexOf(this.delta.Marker);
                    var dataIndex = this.CurrentData.DataSets.IndexOf(this.delta.DataSet);

                    if(markerIndex < 0 || dataIndex < 0) {
                        return new MarkerItemData("-", "-", "-", "-",
                            this.ColorProvider.ListTextColor,
                            this.ColorProvider.ListTextColor,
                            this.BackColor
                        );

                    }

                    var marker = this.TraceData.Markers[markerIndex];

                    var pointSet = this.TraceData.PointSets[dataIndex];

                    // Both the limit value and the trace point are already in YUnit, so they
                    // subtract directly.
                    var limitLineValue = this.TraceData.LimitLines[0].Value;

                    var actualY = FindMarkerYValue(marker.Value, pointSet);

                    var actualYDelta = actualY.HasValue
                        ? limitLineValue - actualY.Value
                        : new double?()
                    ;

                    return new MarkerItemData(
                        id: string.Format("{0}-L", markerIndex + 1),
                        traceId: (dataIndex + 1).ToString(),
                        x: "-",
                        y: !actualYDelta.HasValue ? "-" : this.TraceData.YLabelFormatter.FormatDouble(this.TraceData, actualYDelta.Value),
                        markerColor: this.ColorProvider.ListTextColor,
                        traceColor: this.ColorProvider.ListTextColor,
                        backColor: this.BackColor
                    );
                }
            }
        }

        /// <summary>
        /// Difference between two traces at one marker's X, computed as trace B minus trace A, with
        /// trace ID shown as "A-B".
        /// </summary>
        private class MarkerListItemDeltaTrace : MarkerListItemDeltaBase {
            private readonly DeltaInfoTrace delta;

            public MarkerListItemDeltaTrace(GraphData parent, DeltaInfoTrace delta, Color backColor) : base(parent, backColor) {
                this.delta = delta;
            }

            public override DeltaInfo Delta => this.delta;

            public override MarkerItemData MarkerItemData {
                get {
                    var markerIndex = this.MarkerList.IndexOf(this.delta.Marker);
                    var dataIndexA = this.CurrentData.DataSets.IndexOf(this.delta.DataSet);
                    var dataIndexB = this.CurrentData.DataSets.IndexOf(this.delta.OtherDataSet);

                    if(markerIndex < 0 || dataIndexA < 0 || dataIndexB < 0) {
                        return new MarkerItemData("-", "-", "-", "-",
                            this.ColorProvider.ListTextColor,
                            this.ColorProvider.ListTextColor,
                            this.BackColor
                        );
                    }

                    var marker = this.TraceData.Markers[markerIndex];

                    var markerX = marker.Value;

                    var pointSetA = this.TraceData.PointSets[dataIndexA];
                    var pointSetB = this.TraceData.PointSets[dataIndexB];

                    var actualYB = FindMarkerYValue(markerX, pointSetB);
                    var actualYA = FindMarkerYValue(markerX, pointSetA);

                    var actualYDelta = actualYA.HasValue && actualYB.HasValue
                        ? actualYB.Value - actualYA.Value
                        : new double?()
                    ;

                    return new MarkerItemData(
                        id: (markerIndex + 1).ToString(),
                        traceId: string.Format("{0}-{1}", dataIndexA + 1, dataIndexB + 1),
                        x: "-",
                        y: !actualYDelta.HasValue ? "-" : this.TraceData.YLabelFormatter.FormatDouble(this.TraceData, actualYDelta.Value),
                        markerColor: this.ColorProvider.ListTextColor,
                        traceColor: this.ColorProvider.ListTextColor,
                        backColor: this.BackColor
                    );
                }
            }
        }

        /// <summary>
        /// Maps each delta kind to its list item type, giving all of them the same background
        /// color.
        /// </summary>
        private class MarkerListItemDeltaFactory : IDeltaInfoVisitor<MarkerListItem> {
            private readonly GraphData parent;
            private readonly Color backColor;

            public MarkerListItemDeltaFactory(GraphData parent, Color backColor) {
                this.parent = parent;
                this.backColor = backColor;
            }

            public MarkerListItem VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo) {
                return new MarkerListItemDeltaMarker(this.parent, deltaInfo, this.backColor);
            }

            public MarkerListItem VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo) {
                return new MarkerListItemDeltaLimitLine(this.parent, deltaInfo, this.backColor);
            }

            public MarkerListItem VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo) {
                return new MarkerListItemDeltaTrace(this.parent, deltaInfo, this.backColor);
            }
        }

        /// <summary>
        /// Preformatted strings and colors for one row of the marker list.
        /// </summary>
        public struct MarkerItemData {
            public MarkerItemData(
                string id,
                string traceId,
                string x,
                string y,
                System.Drawing.Color markerColor,
                System.Drawing.Color traceColor,
                System.Drawing.Color backColor
            ) {
                ID = id;
                TraceID = traceId;

                X = x;
                Y = y;

                MarkerColor = markerColor;
                TraceColor = traceColor;

                BackColor = backColor;
            }

            public string ID { get; }
            public string TraceID { get; }

            public string X { get; }
            public string Y { get; }

            public System.Drawing.Color MarkerColor { get; }
            public System.Drawing.Color TraceColor { get; }

            public System.Drawing.Color BackColor { get; }
        }

        public interface IMarkerListItemVisitor<out TResult> {
            TResult VisitMarkerListItemMarkerTracePair(MarkerListItemMarkerTracePair item);
            TResult VisitMarkerListItemDelta(MarkerListItemDeltaBase item);
        }

        /// <summary>
        /// Inverse of LimitLineInfoDirectionToColorApplication: BeforeMarker maps to Below,
        /// AfterMarker maps to Above, and anything else maps to None.
        /// </summary>
        public static LimitLineInfoDirection ColorApplicationToLimitLineInfoDirection(MarkerColorApplication colorApp) {
            switch(colorApp) {
                case MarkerColorApplication.BeforeMarker: return LimitLineInfoDirection.Below;
                case MarkerColorApplication.AfterMarker: return LimitLineInfoDirection.Above;

                default: return LimitLineInfoDirection.None;
            }
        }

        public static MarkerColorApplication LimitLineInfoDirectionToColorApplication(LimitLineInfoDirection direction) {
            switch(direction) {
                case LimitLineInfoDirection.Below: return MarkerColorApplication.BeforeMarker;
                case LimitLineInfoDirection.Above: return MarkerColorApplication.AfterMarker;

                default: return MarkerColorApplication.None;
            }
        }
    }
}
