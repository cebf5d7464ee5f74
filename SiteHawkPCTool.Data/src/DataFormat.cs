/*
 * Holds the in-memory model of a set of measurements and their display state. DataFormat gathers
 * format-wide metadata, the data sets and one DataFormatModeData each for frequency, distance and
 * cable loss. Each mode holds its own markers, an optional limit line and deltas. DataSetInfo
 * keeps a trace as complex samples plus start and end frequency, builds DataEntry values with
 * interpolated frequencies only when read, and on construction gives its metadata default DTF
 * parameters if none are set. DTFParameterData and SmoothingSettings carry what ComputeDtf reads,
 * and the DeltaInfo subclasses dispatch to a visitor by kind.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Linq;

namespace SiteHawkPCTool.Data
{

    /// <summary>
    /// The fields are readonly, but DataSets returns the internal list itself, so adding or
    /// removing through it changes this format.
    /// </summary>
    public class DataFormat
    {
        readonly DataFormatMetadata metadata;
        readonly List<DataSetInfo> dataSets;
        readonly DataFormatModeData frequencyData;
        readonly DataFormatModeData distanceData;
        readonly DataFormatModeData cableLossData;

        public DataFormat(DataFormatMetadata metadata,
            IEnumerable<DataSetInfo> dataSets,
            DataFormatModeData frequencyData = null,
            DataFormatModeData distanceData = null,
            DataFormatModeData cableLossData = null)
        {
            this.metadata = metadata;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this format.
            this.dataSets = dataSets.ToList();
            // Null modes become empty DataFormatModeData, so FrequencyData, DistanceData and
            // CableLossData never return null.
            this.frequencyData = frequencyData ?? new DataFormatModeData();
            this.distanceData = distanceData ?? new DataFormatModeData();
            this.cableLossData = cableLossData ?? new DataFormatModeData();
        }

        public DataFormatMetadata Metadata {
            get { return metadata; }
        }

        public System.Collections.Generic.IList<DataSetInfo> DataSets {
            get { return dataSets; }
        }

        public DataFormatModeData FrequencyData {
            get { return frequencyData; }
        }

        public DataFormatModeData DistanceData {
            get { return distanceData; }
        }

        public DataFormatModeData CableLossData {
            get { return cableLossData; }
        }

        /// <summary>
        /// Builds a new three-element array on each call, always in the order frequency, distance,
        /// cable loss.
        /// </summary>
        public IEnumerable<DataFormatModeData> ModesData {
            get {
                return new DataFormatModeData[] { FrequencyData, DistanceData, CableLossData };
            }
        }
    }

    /// <summary>
    /// The display infos default to null and nothing here replaces them, so readers must allow for
    /// a missing one.
    /// </summary>
    public class DataFormatMetadata
    {
        public DataFormatMetadata(bool shareDTFParameters = false,
                            DataFormatDisplayInfo displayInfo = null,
                            DataFormatDisplayInfo distanceDisplayInfo = null,
                            DataFormatDisplayInfo cableLossDisplayInfo = null)
        {
            ShareDTFParameters = shareDTFParameters;
            DisplayInfo = displayInfo;
            DistanceDisplayInfo = distanceDisplayInfo;
            CableLossDisplayInfo = cableLossDisplayInfo;
        }

        public bool ShareDTFParameters { get; set; }

        public DataFormatDisplayInfo DisplayInfo { get; set; }

        public DataFormatDisplayInfo DistanceDisplayInfo { get; set; }

        public DataFormatDisplayInfo CableLossDisplayInfo { get; set; }
    }

    [System.Serializable]
    public class DataSetInfo
    {
        readonly DataSetMetadata metadata;
        readonly DataEntryList entries;

        /// <summary>
        /// Read-only list that keeps only the raw samples and the two end frequencies. Each read
        /// creates a fresh DataEntry, and every mutating member throws NotSupportedException, in
        /// line with IsReadOnly.
        /// </summary>
        [Serializable]
        private class DataEntryList : IList<DataEntry>, IReadOnlyList<DataEntry>
        {
            readonly Complex[] data;
            readonly double startFrequency;
            readonly double endFrequency;

            public DataEntryList(double startFrequency, double endFrequency, IEnumerable<Complex> data)
            {
                this.startFrequency = startFrequency;
                this.endFrequency = endFrequency;
                // Copies into a private array, so later changes to the source sequence do not
                // alter this list.
                this.data = data.ToArray();
            }

            public System.Collections.Generic.IReadOnlyList<Complex> ComplexData {
                // Wraps the array in a new ReadOnlyCollection on each call, so callers can read
                // the samples but not write them.
                get { return new System.Collections.ObjectModel.ReadOnlyCollection<Complex>(data); }
            }

            public double StartFrequency {
                get { return startFrequency; }
            }

            public double EndFrequency {
                get { return endFrequency; }
            }

            /// <summary>
            /// Spaces frequencies evenly from start (index 0) to end (last index) by linear
            /// interpolation. From 1e9 to 2e9 over 5 points, index 2 gives delta 0.5 and 1.5e9. The
            /// index is not range-checked here.
            /// </summary>
            public double FrequencyAt(int index)
            {
                double delta = ((double)index) / (data.Length - 1);
                return startFrequency * (1.0 - delta) + endFrequency * delta;
            }

            /// <summary>
            /// Linear scan that builds each entry and compares it with DataEntry.Equals, which
            /// needs exact equality of frequency and value. Returns the first match, or −1 if none.
            /// </summary>
            public int IndexOf(DataEntry item)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (item.Equals(this[i]))
                    {
                        return i;
                    }
                }

                return -1;
            }

            /// <summary>
            /// The mutators are explicit interface members, so they appear only through IList or
            /// ICollection, and each one refuses the call.
            /// </summary>
            void IList<DataEntry>.Insert(int index, DataEntry item)
            {
                throw new NotSupportedException();
            }

            void IList<DataEntry>.RemoveAt(int index)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Builds the entry on demand; an index outside 0..Count−1 throws from the array
            /// access.
            /// </summary>
            public DataEntry this [int index] {
                get { return new DataEntry(FrequencyAt(index), data [index]); }
                set { throw new NotSupportedException(); }
            }

            void ICollection<DataEntry>.Add(DataEntry item)
            {
                throw new NotSupportedException();
            }

            void ICollection<DataEntry>.Clear()
            {
                throw new NotSupportedException();
            }

            public bool Contains(DataEntry item)
            {
                return IndexOf(item) >= 0;
            }

            /// <summary>
            /// Writes entries in order from arrayIndex without checking space. If the array is too
            /// short, the first write past its end throws after the earlier entries have been
            /// stored.
            /// </summary>
            public void CopyTo(DataEntry[] array, int arrayIndex)
            {
                foreach (var value in this)
                {
                    array [arrayIndex] = value;
                    arrayIndex += 1;
                }
            }

            public int Count {
                get { return data.Length; }
            }

            public bool IsReadOnly {
                get { return true; }
            }

            bool ICollection<DataEntry>.Remove(DataEntry item)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Yields entries lazily through the indexer, so each pass rebuilds them.
            /// </summary>
            public IEnumerator<DataEntry> GetEnumerator()
            {
                for (int i = 0; i < Count; i++)
                {
                    yield return this [i];
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Writes default DTF parameters into the caller's metadata object when it has none. A
        /// metadata instance shared by several data sets therefore keeps the defaults computed from
        /// the first one built.
        /// </summary>
        public DataSetInfo(DataSetMetadata metadata, double startFrequency, double endFrequency, IEnumerable<System.Numerics.Complex> data)
        {
            this.metadata = metadata;
            entries = new DataEntryList(startFrequency, endFrequency, data);
            if (metadata.DTFParameters == null)
            {
                metadata.DTFParameters = DataSetMetadata.DTFParameterData.DefaultValue(startFrequency, endFrequency, entries.Count);
            }
        }

        public DataSetMetadata Metadata {
            get { return metadata; }
        }

        public System.Collections.Generic.IReadOnlyList<DataEntry> Entries {
            get { return entries; }
        }

        public System.Collections.Generic.IReadOnlyList<Complex> ComplexData {
            get { return entries.ComplexData; }
        }

        public double StartFrequency {
            get { return entries.StartFrequency; }
        }

        public double EndFrequency {
            get { return entries.EndFrequency; }
        }

        /// <summary>
        /// Lazy: each enumeration of Frequencies recomputes its values through FrequencyAt.
        /// </summary>
        IEnumerable<double> FrequenciesInternal()
        {
            for (int i = 0; i < entries.Count; i++)
            {
                yield return entries.FrequencyAt(i);
            }
        }

        public IEnumerable<double> Frequencies {
            get { return FrequenciesInternal(); }
        }
    }

    /// <summary>
    /// Value that pairs one frequency with its complex sample.
    /// </summary>
    [System.Serializable]
    public struct DataEntry : IEquatable<DataEntry>
    {
        readonly double frequency;
        readonly System.Numerics.Complex number;

        public DataEntry(double frequency, System.Numerics.Complex number)
        {
            this.frequency = frequency;
            this.number = number;
        }

        public double Frequency {
            get { return frequency; }
        }

        public Complex Number {
            get { return number; }
        }

        public bool Equals(DataEntry other)
        {
            // Uses exact double comparison, so entries whose values came from slightly different
            // arithmetic do not match.
            return Frequency == other.Frequency && Number == other.Number;
        }

        public override bool Equals(object obj)
        {
            // The as-cast yields null for null or for any boxed type other than DataEntry, so
            // those compare unequal.
            var value = obj as DataEntry?;
            if (value == null)
            {
                return false;
            }

            return Equals(value.Value);
        }

        public override int GetHashCode()
        {
            // Built from the same two fields as Equals, so equal entries get equal hashes.
            return Frequency.GetHashCode() * 7 + Number.GetHashCode();
        }
    }

    /// <summary>
    /// The string fields default to empty text and DTFParameters to null; DataSetInfo fills in the
    /// null on construction.
    /// </summary>
    [System.Serializable]
    public class DataSetMetadata
    {
        public DataSetMetadata(string title = "",
                           string model = "",
                           string date = "",
                           string time = "",
                           string serialNumber = "",
                           bool calibrated = false,
                           string projectName = "",
                           string location = "",
                           string rfSystemInfo = "",
                           DTFParameterData dtfParameters = null)
        {
            Title = title;
            Model = model;
            Date = date;
            Time = time;
            SerialNumber = serialNumber;
            Calibrated = calibrated;
            ProjectName = projectName;
            Location = location;
            RFSystemInfo = rfSystemInfo;
            DTFParameters = dtfParameters;
        }

        public string Title { get; set; }

        public string Model { get; set; }

        public string Date { get; set; }

        public string Time { get; set; }

        public string SerialNumber { get; set; }

        public bool Calibrated { get; set; }

        public string ProjectName { get; set; }

        public string Location { get; set; }

        public string RFSystemInfo { get; set; }

        public DTFParameterData DTFParameters { get; set; }

        /// <summary>
        /// Inputs for converting frequency samples to distance: ComputeDtf reads the velocity
        /// factor, the distance window, the loss in dB per metre and the window shape.
        /// </summary>
        [System.Serializable]
        public class DTFParameterData
        {
            public DTFParameterData(double velocityOfPropagation, double startDistance, double stopDistance, double lossPerMeter, SmoothingSettings smoothing)
            {
                VelocityOfPropagation = velocityOfPropagation;
                StartDistance = startDistance;
                StopDistance = stopDistance;
                LossPerMeter = lossPerMeter;
                Smoothing = smoothing;
            }

            /// <summary>
            /// Defaults that span the whole range the data allows. The stop distance equals the
            /// maximum distance for velocity 1, so for a nonzero frequency span ComputeDtf gets
            /// chirp start 0 and span 1, the plain inverse DFT of all points, with no loss or
            /// smoothing.
            /// </summary>
            public static DTFParameterData DefaultValue(double startFrequency, double endFrequency, int numPoints)
            {
                return new DTFParameterData(
                    velocityOfPropagation: 1.0,
                    startDistance: 0.0,
                    stopDistance: CalculateMaximumDistance(1.0, endFrequency - startFrequency, numPoints),
                    lossPerMeter: 0.0,
                    smoothing: SmoothingSettings.None);
            }

            public double VelocityOfPropagation { get; set; }

            public double StartDistance { get; set; }

            public double StopDistance { get; set; }

            public double LossPerMeter { get; set; }

            public SmoothingSettings Smoothing { get; set; }

            /// <summary>
            /// Computes velocity × the constant × (numPoints − 1) / (2·deltaF). Velocity 1, 101
            /// points and deltaF = 1e9 give about 14.99. A zero deltaF returns 0 instead of
            /// dividing by zero, and ComputeDtf tests for that 0.
            /// </summary>
            public static double CalculateMaximumDistance(double velocityOfPropagation, double deltaF, int numPoints)
            {
                if (deltaF == 0.0)
                {
                    return 0.0;
                }

                return velocityOfPropagation * 2.99792458e+08 * (numPoints - 1) / (2.0 * deltaF);
            }

            /// <summary>
            /// Holds coefficients a0 to a3 of the cosine-sum window in SmoothingFactor; name is
            /// only a label.
            /// </summary>
            [System.Serializable]
            public struct SmoothingSettings : IEquatable<SmoothingSettings>
            {
                public readonly string name;
                public readonly double a0;
                public readonly double a1;
                public readonly double a2;
                public readonly double a3;

                public SmoothingSettings(string name, double a0, double a1, double a2, double a3)
                {
                    this.name = name;
                    this.a0 = a0;
                    this.a1 = a1;
                    this.a2 = a2;
                    this.a3 = a3;
                }

                /// <summary>
                /// name is left out of equality and of GetHashCode, so settings with equal
                /// coefficients compare equal whatever their names.
                /// </summary>
                public bool Equals(SmoothingSettings other)
                {
                    return a0 == other.a0 &&
                    a1 == other.a1 &&
                    a2 == other.a2 &&
                    a3 == other.a3;
                }

                public override bool Equals(object obj)
                {
                    var value = obj as SmoothingSettings?;
                    if (value == null)
                    {
                        return false;
                    }

                    return Equals(value.Value);
                }

                public override int GetHashCode()
                {
                    return a0.GetHashCode() + a1.GetHashCode() * 3 + a2.GetHashCode() * 7 + a3.GetHashCode() * 13;
                }

                public override string ToString()
                {
                    return name;
                }

                /// <summary>
                /// Matches name case-sensitively against AllSettings. A null or unknown name falls
                /// back to None rather than failing.
                /// </summary>
                public static SmoothingSettings ParseOrNone(string name)
                {
                    foreach (var setting in AllSettings)
                    {
                        if (setting.name == name)
                        {
                            return setting;
                        }
                    }
                    return SmoothingSettings.None;
                }

                /// <summary>
                /// None keeps every magnitude (a0 = 1, the rest 0). At the ends of the data,
                /// Minimum scales by 0.08696 and Normal by 0.0049, while both give 1.0 in the
                /// middle.
                /// </summary>
                public static SmoothingSettings None = new SmoothingSettings("None", 1.0, 0, 0, 0);
                public static SmoothingSettings Minimum = new SmoothingSettings("Minimum", 0.54348, 0.45652, 0, 0);
                public static SmoothingSettings Normal = new SmoothingSettings("Normal", 0.42323, 0.49755, 0.07922, 0);
                public static SmoothingSettings Maximum = new SmoothingSettings("Maximum", 0.35875, 0.48829, 0.14128, 0.01168);

                /// <summary>
                /// Static initializers run in textual order, so this list must stay after the four
                /// fields above or it would capture uninitialized structs. Its order is also the
                /// order in which ParseOrNone searches.
                /// </summary>
                public static System.Collections.Generic.IReadOnlyList<SmoothingSettings> AllSettings = new List<SmoothingSettings> { None, Minimum, Normal, Maximum }.AsReadOnly();
            }
        }
    }

    /// <summary>
    /// Mutable marker state: whether the marker is enabled, and its x value, both set at
    /// construction and changeable later.
    /// </summary>
    public class MarkerInfo
    {
        double xValue;

        public MarkerInfo(bool enabled, double xValue)
        {
            Enabled = enabled;
            this.xValue = xValue;
        }

        public bool Enabled { get; set; }

        public double XValue {
            get { return xValue; }
            set { xValue = value; }
        }
    }

    /// <summary>
    /// Plain mutable holder; all three values are set at construction and can be changed
    /// afterwards.
    /// </summary>
    public class LimitLineInfo
    {
        public LimitLineInfo(bool enabled, double yValue, LimitLineInfoDirection direction)
        {
            Enabled = enabled;
            YValue = yValue;
            Direction = direction;
        }

        public bool Enabled { get; set; }

        public double YValue { get; set; }

        public LimitLineInfoDirection Direction { get; set; }
    }

    /// <summary>
    /// Base of the delta kinds. The internal constructor keeps subclasses inside this assembly, and
    /// each subclass implements both Visit overloads by calling the visitor method for its own
    /// kind, so callers can branch on kind without type checks.
    /// </summary>
    public abstract class DeltaInfo
    {
        public abstract void Visit(IDeltaInfoVisitor visitor);

        public abstract TResult Visit<TResult>(IDeltaInfoVisitor<TResult> visitor);

        internal DeltaInfo(MarkerInfo marker, DataSetInfo dataSet)
        {
            Marker = marker;
            DataSet = dataSet;
        }

        public MarkerInfo Marker { get; set; }

        public DataSetInfo DataSet { get; set; }
    }

    /// <summary>
    /// Pairs the base marker with a second marker.
    /// </summary>
    public class DeltaInfoMarker : DeltaInfo
    {
        public DeltaInfoMarker(MarkerInfo marker, DataSetInfo dataSet, MarkerInfo otherMarker)
            : base(marker, dataSet)
        {
            OtherMarker = otherMarker;
        }

        public MarkerInfo OtherMarker { get; set; }

        public override void Visit(IDeltaInfoVisitor visitor)
        {
            visitor.VisitDeltaInfoMarker(this);
        }

        public override TResult Visit<TResult>(IDeltaInfoVisitor<TResult> visitor)
        {
            return visitor.VisitDeltaInfoMarker(this);
        }
    }

    /// <summary>
    /// Pairs the base marker with a limit line.
    /// </summary>
    public class DeltaInfoLimitLine : DeltaInfo
    {
        public DeltaInfoLimitLine(MarkerInfo marker, DataSetInfo dataSet, LimitLineInfo limitLine)
            : base(marker, dataSet)
        {
            LimitLine = limitLine;
        }

        public LimitLineInfo LimitLine { get; set; }

        public override void Visit(IDeltaInfoVisitor visitor)
        {
            visitor.VisitDeltaInfoLimitLine(this);
        }

        public override TResult Visit<TResult>(IDeltaInfoVisitor<TResult> visitor)
        {
            return visitor.VisitDeltaInfoLimitLine(this);
        }
    }

    /// <summary>
    /// Pairs the base data set with a second data set.
    /// </summary>
    public class DeltaInfoTrace : DeltaInfo
    {

        public DeltaInfoTrace(MarkerInfo marker, DataSetInfo dataSet, DataSetInfo otherDataSet)
            : base(marker, dataSet)
        {
            OtherDataSet = otherDataSet;
        }

        public DataSetInfo OtherDataSet { get; set; }

        public override void Visit(IDeltaInfoVisitor visitor)
        {
            visitor.VisitDeltaInfoTrace(this);
        }

        public override TResult Visit<TResult>(IDeltaInfoVisitor<TResult> visitor)
        {
            return visitor.VisitDeltaInfoTrace(this);
        }
    }

    /// <summary>
    /// Copies the marker and delta sequences into its own lists, using empty ones for null. Markers
    /// and Deltas return those lists for callers to edit, while LimitLine may stay null.
    /// </summary>
    public class DataFormatModeData
    {
        readonly IList<MarkerInfo> markers;
        readonly IList<DeltaInfo> deltas;

        public DataFormatModeData(IEnumerable<MarkerInfo> markers = null, LimitLineInfo limitLine = null, IEnumerable<DeltaInfo> deltas = null)
        {
            this.markers = (markers ?? new MarkerInfo[0]).ToList();
            LimitLine = limitLine;
            this.deltas = (deltas ?? new DeltaInfo[0]).ToList();
        }

        public IList<MarkerInfo> Markers {
            get { return markers; }
        }

        public LimitLineInfo LimitLine { get; set; }

        public IList<DeltaInfo> Deltas {
            get { return deltas; }
        }
    }

    /// <summary>
    /// Axis ranges and unit labels. The constructor takes the maxima before the minima and y before
    /// x, so arguments are easy to swap.
    /// </summary>
    public class DataFormatDisplayInfo
    {
        public DataFormatDisplayInfo(double yMax, double yMin, double xMax, double xMin, string xUnit, string yUnit)
        {
            YMax = yMax;
            YMin = yMin;
            XMax = xMax;
            XMin = xMin;
            XUnit = xUnit;
            YUnit = yUnit;
        }

        public double YMax { get; set; }

        public double YMin { get; set; }

        public double XMax { get; set; }

        public double XMin { get; set; }

        public string XUnit { get; set; }

        public string YUnit { get; set; }
    }

    /// <summary>
    /// Exception with the three usual constructors, each passing its arguments on to Exception.
    /// </summary>
    public class FileFormatException : Exception
    {
        public FileFormatException()
        {
        }

        public FileFormatException(string message)
            : base(message)
        {
        }

        public FileFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
