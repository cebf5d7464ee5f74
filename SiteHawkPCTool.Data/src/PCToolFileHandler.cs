/*
 * Reads and writes the PCTool's XML plot files, converting between an XDocument rooted at a
 * PlotData element and the DataFormat model. LoadFile reads the display settings, then every
 * DataSet, then the markers, limit line and deltas for the frequency, distance and cable loss
 * modes. Any parse failure reaches the caller as a FileFormatException. A delta is stored as
 * integer indices into its mode's marker list and into the data set list, so data sets and markers
 * must be parsed before deltas. SaveFile writes the same structure back, turning object references
 * into those indices and leaving out deltas whose references cannot be found.
 */
using System;
using System.Numerics;
using System.IO;
using System.Collections.Generic;

using System.Xml.Linq;
using System.Linq;

namespace SiteHawkPCTool.Data
{
    public static class PCToolFileHandler
    {
        // The names of the XML tags and attributes of files saved by the PCTool

        private const string PlotDataTag = "PlotData";
        /// <summary>
        /// Stored under the root as true or false; a missing element loads as false.
        /// </summary>
        private const string PlotDataShareDTFParameters = "ShareDTFParameters";

        /// <summary>
        /// The same child tag names are used for all three display info elements (DisplayInfo,
        /// DistanceDisplayInfo and CableLossDisplayInfo).
        /// </summary>
        private const string PlotDisplayInfoTag = "DisplayInfo";
        private const string PlotDisplayInfoYMinTag = "YMin";
        private const string PlotDisplayInfoYMaxTag = "YMax";

        private const string PlotDisplayInfoXMinTag = "XMin";
        private const string PlotDisplayInfoXMaxTag = "XMax";
        private const string PlotDisplayInfoXUnitTag = "XUnit";
        private const string PlotDisplayInfoYUnitTag = "YUnit";

        private const string DataSetTag = "DataSet";

        /// <summary>
        /// Title appears both under the root, as a fallback for every data set, and under each
        /// DataSet element.
        /// </summary>
        private const string DataSetTitleTag = "Title";

        private const string DataSetModelTag = "Model";
        private const string DataSetDateTag = "Date";
        private const string DataSetTimeTag = "Time";
        private const string DataSetSerialNumberTag = "SerialNumber";
        private const string DataSetProjectNameTag = "ProjectName";

        private const string DataSetLocationTag = "Location";

        private const string DataSetRFSystemInfoTag = "RFSystemInfo";
        private const string DataSetCalibrationStatusTag = "Calibrated";
        private const string DataSetStartFrequencyTag = "StartFrequency";
        private const string DataSetEndFrequencyTag = "EndFrequency";
        /// <summary>
        /// Each DataPoint holds one complex sample. Points are read and written in document order,
        /// so their positions in the list are preserved.
        /// </summary>
        private const string DataSetDataPointTag = "DataPoint";
        private const string DataSetDataPointRealTag = "Real";
        private const string DataSetDataPointImaginaryTag = "Imaginary";

        private const string DataSetDTFParametersTag = "DTFParameters";
        private const string DataSetDTFParametersVelocityOfPropagationTag = "VelocityOfPropagation";
        private const string DataSetDTFParametersStartDistanceTag = "StartDistance";
        private const string DataSetDTFParametersStopDistanceTag = "StopDistance";
        private const string DataSetDTFParametersLossPerMeterTag = "LossPerMeter";
        private const string DataSetDTFParametersSmoothingTag = "Smoothing";

        private const string MarkerTag = "Marker";
        private const string MarkerXValueTag = "XValue";
        /// <summary>
        /// Markers and limit lines share the tag name "Enabled"; each is only looked up inside its
        /// own parent element.
        /// </summary>
        private const string MarkerEnabledTag = "Enabled";

        private const string LimitLineTag = "LimitLine";
        private const string LimitLineYValueTag = "YValue";
        private const string LimitLineEnabledTag = "Enabled";
        private const string LimitLineDirectionTag = "Direction";

        private const string DeltaTag = "Delta";
        /// <summary>
        /// Delta children hold zero-based positions in the marker and data set lists rather than
        /// copies of those objects.
        /// </summary>
        private const string DeltaMarkerIndexTag = "MarkerIndex";
        private const string DeltaDataSetIndexTag = "DataSetIndex";
        private const string DeltaOtherMarkerIndexTag = "OtherMarkerIndex";
        private const string DeltaLimitLineIndexTag = "LimitLineIndex";
        private const string DeltaOtherDataSetIndexTag = "OtherDataSetIndex";

        // The prefix for each tag in data formats saved by the PCTool
        private const string FrequencyPrefix = "";
        /// <summary>
        /// Each prefix is prepended to Marker, LimitLine and Delta to keep the three modes apart in
        /// one root element. For example, the distance mode uses DistanceMarker, while the
        /// frequency mode, with an empty prefix, uses plain Marker.
        /// </summary>
        private const string DistancePrefix = "Distance";
        private const string CableLossPrefix = "CableLoss";

        /// <summary>
        /// Parses a whole file; the reader is consumed by XDocument.Load. A missing PlotData root,
        /// or any failed conversion below it, is turned into a FileFormatException.
        /// </summary>
        public static DataFormat LoadFile(TextReader reader)
        {
            try {
                var root = ChildElement(XDocument.Load(reader), PlotDataTag);

                var defaultTitle = (string) root.Element(DataSetTitleTag);
                // The bool? cast yields null when the element is absent, so older files without it
                // default to not sharing.
                var shareDTFParameters = (bool?) root.Element(PlotDataShareDTFParameters) ?? false;

                // Each display info is optional and becomes null when its element is missing. When
                // present, missing unit tags fall back to the unit names passed here.
                var displayInfo = ParseDataFormatDisplayInfoTag(
                    root.Element(PlotDisplayInfoTag),
                    new Units.Frequency.Megahertz().LongName,
                    new Units.Match.ReturnLoss().LongName
                );

                // This element name is also written as a literal in SaveFile, and the two must
                // stay identical for files to round-trip.
                var distanceDisplayInfo = ParseDataFormatDisplayInfoTag(
                    root.Element("DistanceDisplayInfo"),
                    new Units.Distance.Meters().LongName,
                    new Units.Match.ReturnLoss().LongName
                );

                var cableLossDisplayInfo = ParseDataFormatDisplayInfoTag(
                    root.Element("CableLossDisplayInfo"),
                    new Units.Frequency.Megahertz().LongName,
                    new Units.CableLoss.Decibels().LongName
                );

                // Parse the list of data sets
                var dataSets = root.Elements(DataSetTag)
                    .Select(dataSetElem => ParseDataSetTag(dataSetElem, defaultTitle))
                    .ToList();

                // Parse the markers, limit lines, and deltas
                var frequencyData = ParseModeData(root, FrequencyPrefix, dataSets);
                // The same parser runs once per mode. Only the tag prefix differs, and all three
                // modes resolve delta indices against the one shared data set list.
                var distanceData = ParseModeData(root, DistancePrefix, dataSets);
                var cableLossData = ParseModeData(root, CableLossPrefix, dataSets);

                return new DataFormat(
                    new DataFormatMetadata(shareDTFParameters, displayInfo, distanceDisplayInfo, cableLossDisplayInfo),
                    dataSets,
                    frequencyData,
                    distanceData,
                    cableLossData
                );
            }
            catch (FileFormatException) {
                // FileFormatException already carries the intended message, for example from
                // ChildElement, so it is passed on unchanged instead of being wrapped again.
                throw;
            }
            catch (Exception e) {
                // Every other failure, such as a bad number in a double cast, XML syntax errors or
                // the index checks in ParseDeltaInfoTag, becomes a FileFormatException with the
                // generic invalid-file message and the original as inner exception.
                throw new FileFormatException(Properties.Resources.InvalidFile, e);
            }
        }

        /// <summary>
        /// Builds one mode's markers, limit line and deltas from the elements carrying that mode's
        /// prefix.
        /// </summary>
        private static DataFormatModeData ParseModeData(XElement rootElem, string prefix, IList<DataSetInfo> dataSets)
        {
            // Markers are materialised into a list first because delta indices are checked against
            // markers.Count and used to index into it.
            var markers = rootElem.Elements(prefix + MarkerTag).Select(ParseMarkerInfoTag).ToList();
            // Only the first limit line element is used, so a mode has at most one limit line.
            // This matches SaveFile, which writes at most one and always gives deltas limit line
            // index 0.
            var limitLine = rootElem.Elements(prefix + LimitLineTag).Select(ParseLimitLineInfoTag).FirstOrDefault();

            var deltas = rootElem.Elements(prefix + DeltaTag)
                .Select(deltaElem => ParseDeltaInfoTag(deltaElem, dataSets, markers, limitLine));

            return new DataFormatModeData(markers, limitLine, deltas);
        }

        /// <summary>
        /// Accepts any XContainer so it works on the XDocument as well as on elements. It is used
        /// for children whose absence makes the file unusable.
        /// </summary>
        private static XElement ChildElement(XContainer elem, XName name)
        {
            var childElem = elem.Element(name);
            if (childElem == null)
                throw new FileFormatException(Properties.Resources.InvalidFile);

            return childElem;
        }

        /// <returns>The parsed data, or null if necessary data couldn't be found.</returns>
        private static DataFormatDisplayInfo ParseDataFormatDisplayInfoTag(XElement elem,
                                                                           string defaultXUnit, string defaultYUnit)
        {
            // An absent display info element is allowed and yields null, which SaveFile in turn
            // omits.
            if (elem == null)
                return null;

            // The four axis bounds are required and go through ChildElement. Only the unit strings
            // may be missing.
            return new DataFormatDisplayInfo(
                (double) ChildElement(elem, PlotDisplayInfoYMaxTag),
                (double) ChildElement(elem, PlotDisplayInfoYMinTag),
                (double) ChildElement(elem, PlotDisplayInfoXMaxTag),
                (double) ChildElement(elem, PlotDisplayInfoXMinTag),
                (string) elem.Element(PlotDisplayInfoXUnitTag) ?? defaultXUnit,
                (string) elem.Element(PlotDisplayInfoYUnitTag) ?? defaultYUnit
            );
        }

        /// <summary>
        /// Builds one data set. Descriptive text fields default to empty strings, while the
        /// frequency range is required.
        /// </summary>
        private static DataSetInfo ParseDataSetTag(XElement elem, string defaultTitle)
        {
            // Parse the data set information
            var title = (string) elem.Element(DataSetTitleTag) ?? (defaultTitle ?? "Untitled");
            // The title falls back from the data set's own Title to the root Title and then to
            // "Untitled". For example, a data set with no Title under a root titled "Run A" gets
            // "Run A".
            var model = (string) elem.Element(DataSetModelTag) ?? "";
            var date = (string) elem.Element(DataSetDateTag) ?? "";
            var time = (string) elem.Element(DataSetTimeTag) ?? "";
            var serialNumber = (string) elem.Element(DataSetSerialNumberTag) ?? "";
            // Calibration status defaults to false when the element is missing.
            var calibrated = (bool?) elem.Element(DataSetCalibrationStatusTag) ?? false;

            var projectName = (string) elem.Element(DataSetProjectNameTag) ?? "";
            var location = (string) elem.Element(DataSetLocationTag) ?? "";
            var rfSystemInfo = (string) elem.Element(DataSetRFSystemInfoTag) ?? "";
            // DTF parameters are optional, and a missing element yields null metadata here.
            var dtfParameters = ParseDataSetDTFParametersTag(elem.Element(DataSetDTFParametersTag));

            // Missing frequency bounds throw the invalid-file FileFormatException from
            // ChildElement.
            var startFrequency = (double) ChildElement(elem, DataSetStartFrequencyTag);
            var endFrequency = (double) ChildElement(elem, DataSetEndFrequencyTag);
            var data = elem.Elements(DataSetDataPointTag).Select(ParseDataPointTag);

            var metadata = new DataSetMetadata(
                title, model, date, time, serialNumber, calibrated,
                projectName, location, rfSystemInfo, dtfParameters
            );

            return new DataSetInfo(metadata, startFrequency, endFrequency, data);
        }

        /// <returns>The parsed data, or null if necessary data couldn't be found.</returns>
        private static DataSetMetadata.DTFParameterData ParseDataSetDTFParametersTag(XElement elem)
        {
            // Files without a DTFParameters element are accepted and produce null.
            if (elem == null)
                return null;

            // Read as a string so that an absent Smoothing element reaches
            // SmoothingSettings.ParseOrNone as null instead of failing a cast.
            var smoothingString = (string) elem.Element(DataSetDTFParametersSmoothingTag);

            // Unlike Smoothing, the four numeric values use a non-nullable double cast, so a
            // missing child throws and LoadFile reports the file as invalid.
            return new DataSetMetadata.DTFParameterData(
                (double) elem.Element(DataSetDTFParametersVelocityOfPropagationTag),
                (double) elem.Element(DataSetDTFParametersStartDistanceTag),
                (double) elem.Element(DataSetDTFParametersStopDistanceTag),
                (double) elem.Element(DataSetDTFParametersLossPerMeterTag),
                DataSetMetadata.DTFParameterData.SmoothingSettings.ParseOrNone(smoothingString)
            );
        }

        /// <summary>
        /// Both parts are required. For example, Real 0.5 and Imaginary -0.25 produce the complex
        /// value 0.5 - 0.25i.
        /// </summary>
        private static Complex ParseDataPointTag(XElement elem)
        {
            var re = (double) ChildElement(elem, DataSetDataPointRealTag);
            var im = (double) ChildElement(elem, DataSetDataPointImaginaryTag);

            return new Complex(re, im);
        }

        /// <returns>The parsed marker.</returns>
        private static MarkerInfo ParseMarkerInfoTag(XElement elem)
        {
            // Markers without an Enabled element are treated as enabled.
            var enabled = (bool?) elem.Element(MarkerEnabledTag) ?? true;
            var xValue = (double) ChildElement(elem, MarkerXValueTag);

            return new MarkerInfo(enabled, xValue);
        }
        
        /// <returns>The parsed limit line.</returns>
        private static LimitLineInfo ParseLimitLineInfoTag(XElement elem)
        {
            // A limit line without an Enabled element is treated as enabled.
            var enabled = (bool?) elem.Element(LimitLineEnabledTag) ?? true;
            var yValue = (double) ChildElement(elem, LimitLineYValueTag);

            // A missing or unrecognised direction name falls back to None rather than failing the
            // load. Enum.TryParse is case-sensitive here and also accepts numeric strings.
            var directionString = (string) elem.Element(LimitLineDirectionTag);
            LimitLineInfoDirection direction;
            if (directionString == null || !Enum.TryParse(directionString, out direction))
                direction = LimitLineInfoDirection.None;

            return new LimitLineInfo(enabled, yValue, direction);
        }

        /// <returns>The parsed Delta.</returns>
        private static DeltaInfo ParseDeltaInfoTag(
            XElement elem,
            IList<DataSetInfo> dataSets,
            IList<MarkerInfo> markers,
            LimitLineInfo limitLine)
        {
            // All deltas are with respect to the data set on which they were taken, so it's stored directly
            var markerIndex = (int) elem.Element(DeltaMarkerIndexTag);
            // Indices are zero-based. With two markers, a MarkerIndex of 2 is rejected.
            if (markerIndex < 0 || markerIndex >= markers.Count)
                throw new Exception(Properties.Resources.InvalidMarkerNumber);

            // The int cast throws if the element is missing, which LoadFile also reports as an
            // invalid file.
            var dataSetIndex = (int) elem.Element(DeltaDataSetIndexTag);
            if (dataSetIndex < 0 || dataSetIndex >= dataSets.Count)
                throw new Exception(Properties.Resources.InvalidDatasetNumber);

            // The delta kind is chosen by which element is present, checked in order:
            // OtherMarkerIndex, then LimitLineIndex, then OtherDataSetIndex. The first one found
            // wins.
            var otherMarker = elem.Element(DeltaOtherMarkerIndexTag);
            if (otherMarker != null) {
                var otherMarkerIndex = (int) otherMarker;
                if (otherMarkerIndex < 0 || otherMarkerIndex >= markers.Count)
                    throw new Exception(Properties.Resources.InvalidMarkerNumber);

                return new DeltaInfoMarker(
                    markers[markerIndex],
                    dataSets[dataSetIndex],
                    markers[otherMarkerIndex]
                );
            }

            // Only the presence of LimitLineIndex matters; its value is never read because a mode
            // has at most one limit line.
            var limitLineElem = elem.Element(DeltaLimitLineIndexTag);
            if (limitLineElem != null) {
                // A limit line delta is invalid if the mode's file section contained no limit
                // line.
                if (limitLine == null)
                    throw new Exception(Properties.Resources.InvalidLimitLineNumber);

                return new DeltaInfoLimitLine(
                    markers[markerIndex],
                    dataSets[dataSetIndex],
                    limitLine
                );
            }

            var otherDataSet = elem.Element(DeltaOtherDataSetIndexTag);
            if (otherDataSet != null) {
                var otherDataSetIndex = (int) otherDataSet;
                if (otherDataSetIndex < 0 || otherDataSetIndex >= dataSets.Count)
                    throw new Exception(Properties.Resources.InvalidDatasetNumber);

                return new DeltaInfoTrace(
                    markers[markerIndex],
                    dataSets[dataSetIndex],
                    dataSets[otherDataSetIndex]
                );
            }

            // A Delta element with none of the three kind elements cannot be interpreted.
            throw new Exception(Properties.Resources.UnknownDeltaKind);
        }

        #region SaveFile

        /// <summary>
        /// Serialises the model into the layout LoadFile expects and saves it to the writer. No
        /// root Title is written, so loading relies on each data set's own Title.
        /// </summary>
        public static void SaveFile(TextWriter writer, DataFormat data)
        {
            // Null children, such as missing display info or DTF parameters, are skipped by the
            // XElement constructor, so optional sections simply do not appear.
            var fileXml = new XDocument(
                new XElement(PlotDataTag,
                    new XElement(PlotDataShareDTFParameters, data.Metadata.ShareDTFParameters),
                    DataFormatDisplayToXml(PlotDisplayInfoTag, data.Metadata.DisplayInfo),
                    DataFormatDisplayToXml("DistanceDisplayInfo", data.Metadata.DistanceDisplayInfo),
                    DataFormatDisplayToXml("CableLossDisplayInfo", data.Metadata.CableLossDisplayInfo),
                    data.DataSets.Select(DataSetToXml),
                    ModeDataToXml(FrequencyPrefix, data.FrequencyData, data),
                    ModeDataToXml(DistancePrefix, data.DistanceData, data),
                    ModeDataToXml(CableLossPrefix, data.CableLossData, data)
                )
            );

            fileXml.Save(writer);
        }

        /// <summary>
        /// Returns one mode's elements in the order markers, limit line, deltas. Null entries in
        /// the list are ignored when it is added as XElement content.
        /// </summary>
        private static List<XElement> ModeDataToXml(string prefix, DataFormatModeData modeData, DataFormat data)
        {
            var xml = new List<XElement>();
            xml.AddRange(modeData.Markers.Select(marker => MarkerToXml(prefix + MarkerTag, marker)));
            // A null limit line adds a null entry, so no LimitLine element is written for this
            // mode.
            xml.Add(modeData.LimitLine == null ? null : LimitLineToXml(prefix + LimitLineTag, modeData.LimitLine));
            // Deltas for which DeltaToXml returns null are dropped from the output in the same
            // way.
            xml.AddRange(modeData.Deltas.Select(delta => DeltaToXml(prefix + DeltaTag, delta, data, modeData)));

            return xml;
        }

        /// <returns>The converted XML, or null if displayInfo is null.</returns>
        private static XElement DataFormatDisplayToXml(string tagName, DataFormatDisplayInfo displayInfo)
        {
            // Returning null leaves the whole element out of the file, and LoadFile then reads
            // that display info back as null.
            if (displayInfo == null)
                return null;

            // Values are written in the same child tags that ParseDataFormatDisplayInfoTag reads,
            // so numbers round-trip through the double casts.
            return new XElement(tagName,
                new XElement(PlotDisplayInfoYMaxTag, displayInfo.YMax),
                new XElement(PlotDisplayInfoYMinTag, displayInfo.YMin),
                new XElement(PlotDisplayInfoXMaxTag, displayInfo.XMax),
                new XElement(PlotDisplayInfoXMinTag, displayInfo.XMin),
                new XElement(PlotDisplayInfoXUnitTag, displayInfo.XUnit),
                new XElement(PlotDisplayInfoYUnitTag, displayInfo.YUnit)
            );
        }

        /// <summary>
        /// Writes every metadata field, even empty strings. Element order differs slightly from the
        /// read order, which does not matter because LoadFile looks children up by name.
        /// </summary>
        private static XElement DataSetToXml(DataSetInfo dataSet)
        {
            return new XElement(DataSetTag,
                new XElement(DataSetTitleTag, dataSet.Metadata.Title),
                new XElement(DataSetModelTag, dataSet.Metadata.Model),
                new XElement(DataSetDateTag, dataSet.Metadata.Date),
                new XElement(DataSetTimeTag, dataSet.Metadata.Time),
                new XElement(DataSetSerialNumberTag, dataSet.Metadata.SerialNumber),

                new XElement(DataSetProjectNameTag, dataSet.Metadata.ProjectName),
                new XElement(DataSetLocationTag, dataSet.Metadata.Location),
                new XElement(DataSetRFSystemInfoTag, dataSet.Metadata.RFSystemInfo),
                DTFParametersToXml(dataSet.Metadata.DTFParameters),
                new XElement(DataSetCalibrationStatusTag, dataSet.Metadata.Calibrated),

                new XElement(DataSetStartFrequencyTag, dataSet.StartFrequency),
                new XElement(DataSetEndFrequencyTag, dataSet.EndFrequency),

                dataSet.ComplexData.Select(DataPointToXml)
            );
        }

        /// <returns>The converted data, or null if dtfParameter is null.</returns>
        private static XElement DTFParametersToXml(DataSetMetadata.DTFParameterData dtfParameters)
        {
            // Omits the element entirely, which reloads as null DTF parameters.
            if (dtfParameters == null)
                return null;

            // The smoothing setting is stored by its name and read back through
            // SmoothingSettings.ParseOrNone.
            return new XElement(DataSetDTFParametersTag,
                new XElement(DataSetDTFParametersVelocityOfPropagationTag, dtfParameters.VelocityOfPropagation),
                new XElement(DataSetDTFParametersStartDistanceTag, dtfParameters.StartDistance),
                new XElement(DataSetDTFParametersStopDistanceTag, dtfParameters.StopDistance),
                new XElement(DataSetDTFParametersLossPerMeterTag, dtfParameters.LossPerMeter),
                new XElement(DataSetDTFParametersSmoothingTag, dtfParameters.Smoothing.name)
            );
        }

        private static XElement DataPointToXml(Complex dataPoint)
        {
            return new XElement(DataSetDataPointTag,
                new XElement(DataSetDataPointRealTag, dataPoint.Real),
                new XElement(DataSetDataPointImaginaryTag, dataPoint.Imaginary)
            );
        }

        /// <summary>
        /// The tag name is passed in so the caller can apply the mode prefix.
        /// </summary>
        private static XElement MarkerToXml(string tagName, MarkerInfo marker)
        {
            return new XElement(tagName,
                new XElement(MarkerEnabledTag, marker.Enabled),
                new XElement(MarkerXValueTag, marker.XValue)
            );
        }

        /// <summary>
        /// Direction is written by enum name, which Enum.TryParse in ParseLimitLineInfoTag converts
        /// back.
        /// </summary>
        private static XElement LimitLineToXml(string tagName, LimitLineInfo limitLine)
        {
            return new XElement(tagName,
                new XElement(LimitLineEnabledTag, limitLine.Enabled),
                new XElement(LimitLineYValueTag, limitLine.YValue),
                new XElement(LimitLineDirectionTag, limitLine.Direction.ToString())
            );
        }

        /// <returns>The converted delta, or null on failure.</returns>
        private static XElement DeltaToXml(string tagName, DeltaInfo delta, DataFormat data, DataFormatModeData modeData)
        {
            // References are turned into positions in the lists being saved. For example, a delta
            // on the second marker of the first data set is written with MarkerIndex 1 and
            // DataSetIndex 0. A marker or data set not in those lists gives -1, and the delta is
            // then skipped.
            var markerIndex = modeData.Markers.IndexOf(delta.Marker);
            if (markerIndex < 0)
                return null;

            var dataSetIndex = data.DataSets.IndexOf(delta.DataSet);
            if (dataSetIndex < 0)
                return null;

            // The visitor picks the element layout for the concrete delta kind, reusing the two
            // indices already resolved here.
            return delta.Visit(new DeltaToXmlConverterVisitor(tagName, data, modeData, markerIndex, dataSetIndex));
        }

        /// <returns>The converted delta, or null if deltaInfo's other data set couldn't be found.</returns>
        private class DeltaToXmlConverterVisitor : IDeltaInfoVisitor<XElement>
        {
            /// <summary>
            /// Holds the context each visit method needs; it is filled once by the constructor and
            /// not changed afterwards.
            /// </summary>
            private readonly string tagName;
            private readonly DataFormat data;
            private readonly DataFormatModeData modeData;
            private readonly int markerIndex, dataSetIndex;

            public DeltaToXmlConverterVisitor(string tagName, DataFormat data, DataFormatModeData modeData, int markerIndex, int dataSetIndex)
            {
                this.tagName = tagName;
                this.data = data;
                this.modeData = modeData;
                this.markerIndex = markerIndex;
                this.dataSetIndex = dataSetIndex;
            }

            public XElement VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo)
            {
                // Returns null, so the delta is dropped, if the other marker is not in this mode's
                // marker list.
                var otherMarkerIndex = modeData.Markers.IndexOf(deltaInfo.OtherMarker);
                if (otherMarkerIndex < 0)
                    return null;

                return new XElement(tagName,
                    new XElement(DeltaMarkerIndexTag, markerIndex),
                    new XElement(DeltaDataSetIndexTag, dataSetIndex),
                    new XElement(DeltaOtherMarkerIndexTag, otherMarkerIndex)
                );
            }

            /// <summary>
            /// Writes the fixed index 0, which is consistent with LoadFile reading at most one
            /// limit line per mode and ignoring this value.
            /// </summary>
            public XElement VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo)
            {
                // Limit lines have only one line and are guaranteed at the time of this sub to have an index of 0
                return new XElement(tagName,
                    new XElement(DeltaMarkerIndexTag, markerIndex),
                    new XElement(DeltaDataSetIndexTag, dataSetIndex),
                    new XElement(DeltaLimitLineIndexTag, 0)
                );
            }

            public XElement VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo)
            {
                // Returns null, so the delta is dropped, if the compared data set is not among the
                // data sets being saved.
                var otherDataSetIndex = data.DataSets.IndexOf(deltaInfo.OtherDataSet);
                if (otherDataSetIndex < 0)
                    return null;

                return new XElement(tagName,
                    new XElement(DeltaMarkerIndexTag, markerIndex),
                    new XElement(DeltaDataSetIndexTag, dataSetIndex),
                    new XElement(DeltaOtherDataSetIndexTag, otherDataSetIndex)
                );
            }
        }
        
        /// <summary>
        /// Returns null both for null input and for text DateTime.TryParse cannot read, which uses
        /// the current culture's formats.
        /// </summary>
        private static DateTime? TryParseDateTime(string str)
        {
            if (str == null)
                return null;

            DateTime dateTime;
            return DateTime.TryParse(str, out dateTime) ? dateTime : (DateTime?) null;
        }
        #endregion
    }
}
