/*
 * Parses a one-port S-parameter text file into a DataFormat with a single data set. ReadS1P reads
 * line by line: "!" lines supply the model, serial number, calibration date and flag, unit mode
 * and location, and are then skipped along with "#" lines. Every other nonblank line must hold
 * three tab-separated numbers, which the unit mode set earlier turns into a complex value, so the
 * unit line has to precede the first data row. Bad numbers, wrong column counts, missing units, no
 * rows or a bad frequency range throw FileFormatException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using SiteHawkPCTool.Data.Properties;

namespace SiteHawkPCTool.Data
{
	public static class SiteHawkFileReader
	{
		private enum S1PUnitMode
		{
			None,
			RealImaginary,
			MagnitudeAngle,
			dBAngle
		}
		private const string ModelLinePrefix = "! ";
		private const string DateLinePrefix = "! Date: ";
		private const string DataLinePrefix = "! Data: ";
		private const string FrequencyLinePrefix = "! Frequency";
		private const string LocationLinePrefix = "! Location:";
		private const string EmptyLocationValue = "0.0000000,0.0000000";
		public static DataFormat ReadS1P(string title, TextReader reader)
		{
			var unitMode = S1PUnitMode.None;
			var data = new List<DataEntry>();
			string model = null;
			string serialNumber = "";
			string location = null;
			DateTime? calibrationDate = null;
			var externalCalibration = false;
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				// The first "! " line is split on commas as the header. Model stays null until a
				// line with at least two fields arrives, and while it is null a date, data,
				// frequency or location line is caught here instead of by its own branch.
				if (model == null && line.StartsWith(ModelLinePrefix))
				{
					var fields = line.Substring(ModelLinePrefix.Length).Split(',');
					if (fields.Length >= 2)
					{
						model = fields[1].Trim();
					}
					if (fields.Length >= 4)
					{
						Version firmwareVersion;
						// The serial number is taken only when the fourth field parses as a
						// version of at least 1.46; otherwise it stays empty.
						if (Version.TryParse(fields[3].Trim(), out firmwareVersion) && firmwareVersion >= new Version(1, 46))
						{
							serialNumber = fields[2].Trim();
						}
					}
				}
				else if (line.StartsWith(DateLinePrefix))
				{
					// Month and day may have one or two digits; a mismatch throws FormatException,
					// which is not caught here.
					calibrationDate = DateTime.ParseExact(line.Substring(DateLinePrefix.Length), "yyyy/M/d HH:mm:ss", CultureInfo.InvariantCulture);
				}
				else if (line.StartsWith(DataLinePrefix))
				{
					externalCalibration = line.Contains("Calibration ON");
				}
				else if (line.StartsWith(FrequencyLinePrefix))
				{
					// Any unit text other than these three throws, so an unknown format stops the
					// read.
					if (line.Contains("S11: Re/Im"))
					{
						unitMode = S1PUnitMode.RealImaginary;
					}
					else if (line.Contains("S11: Mag/Ang"))
					{
						unitMode = S1PUnitMode.MagnitudeAngle;
					}
					else if (line.Contains("S11: dB/Ang"))
					{
						unitMode = S1PUnitMode.dBAngle;
					}
					else
					{
						throw new FileFormatException("Invalid unit specification.");
					}
				}
				else if (line.StartsWith(LocationLinePrefix))
				{
					if (location == null)
					{
						var locationValue = line.Substring(LocationLinePrefix.Length).Trim();
						// Some files don't include a location, but do have location info, with a dummy lat/long. So just don't include lat or long.
						if (locationValue != EmptyLocationValue)
						{
							location = locationValue;
						}
					}
				}

				// Metadata lines handled above fall through to here and are skipped.
				if (line.StartsWith("!") || line.StartsWith("#"))
				{
					continue;
				}

				var columns = line.Split('\t');
				if (columns.Length == 0 || string.IsNullOrWhiteSpace(line))
				{
					continue;
				}

				double[] doubles;
				try
				{
					// Invariant culture means a period is the decimal separator whatever the
					// machine's locale.
					doubles = (from str in columns select str.Trim() into str select double.Parse(str, CultureInfo.InvariantCulture)).ToArray();
				}
				catch (FormatException innerException)
				{
					throw new FileFormatException(Resources.InvalidNumberInFile, innerException);
				}

				if (doubles.Length != 3)
				{
					throw new FileFormatException(Resources.InvalidRowEntry);
				}

				var frequency = doubles[0];
				var val1 = doubles[1];
				var val2 = doubles[2];
				switch (unitMode)
				{
					case S1PUnitMode.RealImaginary:
						data.Add(new DataEntry(frequency, new Complex(val1, val2)));
						break;
					case S1PUnitMode.MagnitudeAngle:
						// The angle column is in degrees; FromPolarCoordinates takes radians.
						data.Add(new DataEntry(frequency, Complex.FromPolarCoordinates(val1, val2 * Math.PI / 180)));
						break;
					case S1PUnitMode.dBAngle:
						// Decibels become a linear magnitude before the polar conversion: -20 dB
						// gives 10^(-1) = 0.1.
						val1 = Math.Pow(10, val1 / 20);
						goto case S1PUnitMode.MagnitudeAngle;
					default:
						throw new FileFormatException(Resources.UnspecifiedUnits);
				}
			}

			if (data.Count == 0)
			{
				throw new FileFormatException(Resources.FileHasNoData);
			}

			var startFreq = data.First().Frequency;
			var endFreq = data.Last().Frequency;
			// Only the endpoints are checked: the first frequency must be positive and the last no
			// lower than it.
			if (!(startFreq > 0) || endFreq < startFreq)
			{
				throw new FileFormatException(Resources.InvalidFile);
			}

			var formatMetadata = new DataFormatMetadata(false, null, null, null);
			// With no date line, the date and time strings are empty; the time uses H:mm:ss, so
			// single-digit hours have no leading zero.
			var dataSets = new[] {
				new DataSetInfo(
					new DataSetMetadata(title, model, calibrationDate == null ? "" : calibrationDate.Value.ToString("yyyy/MM/dd"), calibrationDate == null ? "" : calibrationDate.Value.ToString("H:mm:ss"), serialNumber, externalCalibration, "", location ?? "", "", null),
					startFreq, endFreq, data.Select((entry) => entry.Number)
				)
			};
			return new DataFormat(formatMetadata, dataSets, null, null, null);
		}
	}
}
