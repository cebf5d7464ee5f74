/*
 * Builds Touchstone S1P text with the analyzer's header lines and parses it with
 * SiteHawkFileReader. ReflectionS1P makes a sweep whose only echo sits at a chosen distance, and
 * Read turns any such text into a DataFormat. Write saves text to a new temporary file and returns
 * its path; nothing here deletes it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using SiteHawkPCTool.Data;

namespace SiteHawkPCTool.Tests
{
    /// <summary>
    /// Small sweeps written the way the analyzer writes them.
    /// </summary>
    public static class TestFiles
    {
        public const double SpeedOfLight = 299792458;

        /// <summary>
        /// Four header comment lines are always written. A null unitLine leaves out the
        /// column-format line, and the rows are appended exactly as given.
        /// </summary>
        public static string S1P(string unitLine, string firmware, params string[] rows)
        {
            var text = new StringBuilder();
            text.AppendLine("! Analyzer,SH-100,A1234567," + firmware);
            text.AppendLine("! Date: 2024/3/5 14:07:09");
            text.AppendLine("! Data: Calibration ON");
            text.AppendLine("! Location: 37.5,-122.25");
            if (unitLine != null)
                text.AppendLine("! Frequency(Hz) S11: " + unitLine);
            foreach (var row in rows)
                text.AppendLine(row);
            return text.ToString();
        }

        /// <summary>
        /// A sweep of 1 to 2 GHz over 201 points whose only reflection (0.3) lies the given
        /// number of metres away at velocity factor 1.
        /// </summary>
        public static string ReflectionS1P(double metres)
        {
            var rows = Enumerable.Range(0, 201).Select(i =>
            {
                // i runs from 0 to 200 in steps of 5 MHz, covering 1e9 to 2e9 Hz.
                double frequency = 1e9 + i * 5e6;
                // The round trip takes 2*metres/c, so the phase is -2πf times that delay; for 10 m
                // the delay is about 66.7 ns, and the phase turns once about every 15 MHz.
                var value = 0.3 * Complex.Exp(new Complex(0, -2 * System.Math.PI * frequency * 2 * metres / SpeedOfLight));
                // The invariant culture keeps '.' as the decimal point whatever the machine's
                // locale is.
                return string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", frequency, value.Real, value.Imaginary);
            }).ToArray();
            return S1P("Re/Im", "1.46", rows);
        }

        public static DataFormat Read(string s1p, string title = "sweep")
        {
            return SiteHawkFileReader.ReadS1P(title, new StringReader(s1p));
        }

        public static string Write(string text, string extension)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            File.WriteAllText(path, text);
            return path;
        }
    }
}
