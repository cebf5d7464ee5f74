/*
 * Plots measured data against distance by turning each data set's frequency-domain complex samples
 * into distance-domain values with a chirp-Z based DTF, then placing them on an evenly spaced
 * distance axis. The base class hooks are overridden so that units, mode data and display info all
 * come from the distance-specific parts of a DataFormat.
 */
using System.Linq;
using GraphComponent;
using System.Collections.Generic;

namespace SiteHawkPCTool.Data {
    public class GraphDataDistance : GraphData {
        public GraphDataDistance(CompositeGraph compositeGraph, IGraphColorProvider colorProvider) : base(compositeGraph, colorProvider) {
        }

        public override Units.UnitInfo DefaultXUnit => new Units.Distance.Meters();
        public override Units.UnitInfo DefaultYUnit => new Units.Match.ReturnLoss();

        /// <summary>
        /// The nanoseconds unit depends on the first data set's DTF parameters, so First() throws
        /// if the DataFormat holds no data sets.
        /// </summary>
        public override IReadOnlyList<Units.UnitInfo> AllowedXUnits(DataFormat data) {
            return new List<Units.UnitInfo>() {
                new Units.Distance.Meters(),
                new Units.Distance.Feet(),
                new Units.Distance.Nanoseconds(data.DataSets.First().Metadata.DTFParameters)
            }.AsReadOnly();
        }

        /// <summary>
        /// The list is built once and shared by every instance, since the Y choices do not depend
        /// on the data.
        /// </summary>
        private readonly static IReadOnlyList<Units.UnitInfo> allowedYUnits = new List<Units.UnitInfo>() {
            new Units.Match.ReflectionCoefficient(),
            new Units.Match.ReturnLoss(),
            new Units.Match.VSWR()
        }.AsReadOnly();
        public override IReadOnlyList<Units.UnitInfo> AllowedYUnits(DataFormat data) => allowedYUnits;

        public override DataFormatModeData ModeDataForDataFormat(DataFormat data) => data.DistanceData;
        public override DataFormatDisplayInfo DisplayInfoForDataFormat(DataFormat data) => data.Metadata.DistanceDisplayInfo;
        public override void SetDisplayInfoForDataFormat(DataFormat data, DataFormatDisplayInfo displayInfo) => data.Metadata.DistanceDisplayInfo = displayInfo;

        protected override IEnumerable<DataPoint> PackageDataPoints(DataSetInfo dataSet) {
            var dtf = dataSet.Metadata.DTFParameters;
            // The first and last entries' frequencies are passed as the sweep limits for the
            // transform.
            var points = ChirpZTransformation.ComputeDtf(dtf, dataSet.Entries.First().Frequency, dataSet.Entries.Last().Frequency, dataSet.ComplexData);
            var dtfStart = dtf.StartDistance;
            // The span is divided by the entry count rather than count minus one; for example,
            // start 0, stop 100 and 50 entries give a step of 2.
            var dtfStep = (dtf.StopDistance - dtf.StartDistance) / dataSet.Entries.Count;
            // Each transformed point gets x = start + index × step, so the example above runs from
            // 0 to 98.
            return points.Select((point, i) => new DataPoint(dtfStart + i * dtfStep, point));
        }

        protected override string XAxisLabel(TraceData data) {
            return "Distance";
        }

        protected override string YAxisLabel(TraceData data) {
            return YUnit.LongName;
        }
    }
}
