/*
 * Plots measured data directly against frequency, turning each entry into one point with its
 * frequency as x and its complex value's magnitude as y. Megahertz is the only X unit offered,
 * while the Y choices match the distance view. Display info is read from and written to the
 * general Metadata.DisplayInfo slot rather than a mode-specific one.
 */
using System.Linq;
using GraphComponent;
using System.Collections.Generic;
using System;

namespace SiteHawkPCTool.Data {
    public class GraphDataFrequency : GraphData {
        public GraphDataFrequency(CompositeGraph compositeGraph, IGraphColorProvider colorProvider) : base(compositeGraph, colorProvider) {
        }

        public override Units.UnitInfo DefaultXUnit => new Units.Frequency.Megahertz();
        public override Units.UnitInfo DefaultYUnit => new Units.Match.ReturnLoss();

        /// <summary>
        /// A static single-item list that is allocated once and shared, so the frequency view never
        /// offers another X unit.
        /// </summary>
        private readonly static IReadOnlyList<Units.UnitInfo> allowedXUnits = new List<Units.UnitInfo>() {
            new Units.Frequency.Megahertz()
        }.AsReadOnly();
        public override IReadOnlyList<Units.UnitInfo> AllowedXUnits(DataFormat data) => allowedXUnits;

        private readonly static IReadOnlyList<Units.UnitInfo> allowedYUnits = new List<Units.UnitInfo>() {
            new Units.Match.ReflectionCoefficient(),
            new Units.Match.ReturnLoss(),
            new Units.Match.VSWR()
        }.AsReadOnly();
        public override IReadOnlyList<Units.UnitInfo> AllowedYUnits(DataFormat data) => allowedYUnits;

        public override DataFormatModeData ModeDataForDataFormat(DataFormat data) => data.FrequencyData;
        public override DataFormatDisplayInfo DisplayInfoForDataFormat(DataFormat data) => data.Metadata.DisplayInfo;
        public override void SetDisplayInfoForDataFormat(DataFormat data, DataFormatDisplayInfo displayInfo) => data.Metadata.DisplayInfo = displayInfo;

        protected override IEnumerable<DataPoint> PackageDataPoints(DataSetInfo dataSet) {
            // The Select is lazy and produces one point per entry in the entries' own order.
            return dataSet.Entries.Select(PackageDataEntry);
        }

        private DataPoint PackageDataEntry(DataEntry entry) {
            // Only the magnitude of the complex number is kept, so phase is dropped in this view.
            return new DataPoint(xValue: entry.Frequency, yValue: entry.Number.Magnitude);
        }

        protected override string XAxisLabel(TraceData data) {
            // The label comes from a resource format string, filled with the data range's minimum
            // and maximum as formatted by the trace's X label formatter.
            return String.Format(Properties.Resources.FrequencyAxisLabel,
                data.XLabelFormatter.FormatDouble(data, data.DataRangeXMin),
                data.XLabelFormatter.FormatDouble(data, data.DataRangeXMax));
        }

        protected override string YAxisLabel(TraceData data) {
            return YUnit.LongName;
        }
    }
}
