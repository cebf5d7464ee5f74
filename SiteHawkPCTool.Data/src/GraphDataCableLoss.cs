/*
 * Cable-loss mode of the graph, with frequency in megahertz on X and decibels on Y as the only
 * unit choices. Its mode data and saved display info live in the cable-loss slots of the data
 * format. Each point is the return-loss value of an entry, averaged over a 10-entry window and
 * halved.
 */
using Eto.Drawing;
using GraphComponent;
using SiteHawkPCTool.Data;
using static SiteHawkPCTool.Data.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SiteHawkPCTool.Data {
    public class GraphDataCableLoss : GraphData {
        /// <summary>
        /// Each list holds a single unit, so a restore by LongName in LoadDataFormat succeeds only
        /// for these names.
        /// </summary>
        private static readonly IReadOnlyList<UnitInfo> allowedXUnits
            = new List<UnitInfo>() { new Units.Frequency.Megahertz(), }.AsReadOnly();

        private static readonly IReadOnlyList<UnitInfo> allowedYUnits
            = new List<UnitInfo>() { new Units.CableLoss.Decibels() }.AsReadOnly();

        public GraphDataCableLoss(CompositeGraph compositeGraph, IGraphColorProvider colorProvider)
            : base(compositeGraph, colorProvider) {
        }

        public override UnitInfo DefaultXUnit => new Units.Frequency.Megahertz();
        public override UnitInfo DefaultYUnit => new Units.CableLoss.Decibels();

        public override IReadOnlyList<UnitInfo> AllowedXUnits(DataFormat data) => allowedXUnits;
        public override IReadOnlyList<UnitInfo> AllowedYUnits(DataFormat data) => allowedYUnits;

        public override DataFormatModeData ModeDataForDataFormat(DataFormat data) => data.CableLossData;
        public override DataFormatDisplayInfo DisplayInfoForDataFormat(DataFormat data) => data.Metadata.CableLossDisplayInfo;

        public override void SetDisplayInfoForDataFormat(DataFormat data, DataFormatDisplayInfo displayInfo) {
            data.Metadata.CableLossDisplayInfo = displayInfo;
        }

        /// <summary>
        /// The window start scales linearly from 0 at the first entry to Count-10 at the last,
        /// which keeps all 10 entries in range; e.g. with 101 entries, index 50 gives
        /// Math.Round(45.5) = 46, so entries 46-55 are averaged.
        /// </summary>
        protected override IEnumerable<DataPoint> PackageDataPoints(DataSetInfo dataSet) {
            var rlUnit = new Units.Match.ReturnLoss();

            // Converted once up front so each window reuses the converted values instead of
            // converting them again.
            var convertedValues = dataSet.Entries.Select(entry => rlUnit.ConvertFromSourceUnit(entry.Number.Magnitude)).ToList();

            return from entryIndexPair in dataSet.Entries.Select((entry, i) => Tuple.Create(entry, i))
                   let entry = entryIndexPair.Item1
                   let index = entryIndexPair.Item2
                   let windowStart = (Int32)Math.Round((double)index * (dataSet.Entries.Count - 10) / (dataSet.Entries.Count - 1))
                   let averagedValue = convertedValues.Skip(windowStart).Take(10).Average()
                   select new DataPoint(entry.Frequency, averagedValue / 2);
        }

        /// <summary>
        /// Fills the resource format with the formatted minimum and maximum of the current X range.
        /// </summary>
        protected override string XAxisLabel(TraceData data) {
            return string.Format(Properties.Resources.FrequencyAxisLabel,
                data.XLabelFormatter.FormatDouble(data, data.DataRangeXMin),
                data.XLabelFormatter.FormatDouble(data, data.DataRangeXMax)
            );
        }

        protected override string YAxisLabel(TraceData data) => YUnit.LongName;
    }
}
