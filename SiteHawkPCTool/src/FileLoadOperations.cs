/*
 * Loads measurement data from .s1p or .spd files, picking the reader from the file extension, and
 * wraps that in open-file dialogs that report failures in message boxes. LoadDataFromFile does the
 * reading and may throw; LoadDataFromFileErrorDialog turns every failure into a message and a null
 * result; the two dialog methods feed the chosen paths into it. Only an .spd file yields a
 * non-null saveFileName, which is its own path.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SiteHawkPCTool.Data;
using SiteHawkPCTool.Properties;
using System;

namespace SiteHawkPCTool
{
    internal static class FileLoadOperations
    {
        /// <summary>
        /// Label and pattern pairs separated by '|'; the first pair, covering both extensions, is
        /// the initial choice.
        /// </summary>
        private const string OpenFileFilter =
            "All Supported Files|*.s1p;*.spd|" +
            "S1P Files (*.s1p)|*.s1p|" +
            "Site Hawk PC Tool Data (*.spd)|*.spd";

        public static DataFormat LoadDataFromFile(string filename, out string saveFileName)
        {
            // The comparisons below are case-sensitive, so "cable.S1P" gives ".S1P", matches
            // neither branch and returns null.
            string extension = Path.GetExtension(filename);

            if (extension == ".s1p")
            {
                using (StreamReader reader = File.OpenText(filename))
                {
                    // The name handed to the reader is the bare file name: "C:\data\cable.s1p"
                    // becomes "cable".
                    var data = SiteHawkFileReader.ReadS1P(Path.GetFileNameWithoutExtension(filename), reader);
                    saveFileName = null;
                    return data;
                }
            }
            else if (extension == ".spd")
            {
                using (StreamReader reader = File.OpenText(filename))
                {
                    var data = PCToolFileHandler.LoadFile(reader);
                    saveFileName = filename;
                    return data;
                }
            }
            else
            {
                saveFileName = null;
                return null;
            }
        }

        /// <summary>
        /// Shows the exception text for a FileFormatException, a generic message for any other
        /// exception and an unknown-format message when the extension is not recognised; each of
        /// these cases returns null.
        /// </summary>
        private static DataFormat LoadDataFromFileErrorDialog(IWin32Window window, string filename, out string saveFileName)
        {
            DataFormat dataFormat;
            try
            {
                dataFormat = LoadDataFromFile(filename, out saveFileName);
            }
            catch (FileFormatException exception)
            {
                MessageBox.Show(window, exception.Message, Resources.ErrorLoadingFile);
                saveFileName = null;
                return null;
            }
            catch (Exception)
            {
                MessageBox.Show(window, Resources.ErrorLoadingFileMessage, Resources.ErrorLoadingFile);
                saveFileName = null;
                return null;
            }

            if (dataFormat == null)
            {
                // saveFileName was already set to null by LoadDataFromFile on this path.
                MessageBox.Show(window, Resources.UnknownFileFormatMessage, Resources.UnknownFileFormat);
                return null;
            }

            return dataFormat;
        }

        public static DataFormat LoadDataOpenFile(IWin32Window window, out string saveFileName)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = OpenFileFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return LoadDataFromFileErrorDialog(window, dialog.FileName, out saveFileName);
                }
                else
                {
                    saveFileName = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns null on cancel and also as soon as any file fails; files already loaded are
        /// dropped and later ones are not read.
        /// </summary>
        public static IReadOnlyList<Tuple<string, DataFormat>> LoadDataOpenFiles(IWin32Window window)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = OpenFileFilter;
                dialog.Multiselect = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    var result = new List<Tuple<string, DataFormat>>();
                    foreach (var filename in dialog.FileNames)
                    {
                        string saveFileName;
                        var dataFormat = LoadDataFromFileErrorDialog(window, filename, out saveFileName);

                        if (dataFormat == null)
                        {
                            return null;
                        }

                        result.Add(Tuple.Create(filename, dataFormat));
                    }

                    return result;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
