// Stand-in for WkHtmlToXSharp's converters: the HTML is handed to the wkhtmltopdf program, with
// the web settings passed on as its options, and the PDF it writes is returned.
using System;
using System.Diagnostics;
using System.IO;

namespace WkHtmlToXSharp
{
	public class WebSettings
	{
		public WebSettings()
		{
			EnablePlugins = true;
			EnableJavascript = true;
		}

		public bool EnablePlugins { get; set; }

		public bool EnableJavascript { get; set; }
	}

	public class ObjectSettings
	{
		public ObjectSettings()
		{
			Web = new WebSettings();
		}

		public WebSettings Web { get; private set; }
	}

	public class WkHtmlToPdfConverter : IDisposable
	{
		readonly string converterPath;

		/// <summary>
		/// Fails when no registered bundle finds the converter program.
		/// </summary>
		public WkHtmlToPdfConverter()
		{
			converterPath = WkHtmlToXLibrariesManager.LocateConverter();
			ObjectSettings = new ObjectSettings();
		}

		public ObjectSettings ObjectSettings { get; private set; }

		public byte[] Convert(string html)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			try
			{
				string input = Path.Combine(folder, "input.html");
				string output = Path.Combine(folder, "output.pdf");
				File.WriteAllText(input, html);

				var startInfo = new ProcessStartInfo(converterPath, string.Format("--quiet {0} {1} \"{2}\" \"{3}\"",
					ObjectSettings.Web.EnablePlugins ? "--enable-plugins" : "--disable-plugins",
					ObjectSettings.Web.EnableJavascript ? "--enable-javascript" : "--disable-javascript",
					input, output))
				{
					UseShellExecute = false,
					RedirectStandardError = true,
					CreateNoWindow = true,
				};
				using (var process = Process.Start(startInfo))
				{
					string errors = process.StandardError.ReadToEnd();
					process.WaitForExit();
					if (!File.Exists(output))
						throw new InvalidOperationException("wkhtmltopdf failed: " + errors);
				}
				return File.ReadAllBytes(output);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Hands each conversion on to one WkHtmlToPdfConverter.
	/// </summary>
	public class MultiplexingConverter : IDisposable
	{
		readonly WkHtmlToPdfConverter converter = new WkHtmlToPdfConverter();

		public ObjectSettings ObjectSettings
		{
			get { return converter.ObjectSettings; }
		}

		public byte[] Convert(string html)
		{
			return converter.Convert(html);
		}

		public void Dispose()
		{
			converter.Dispose();
		}
	}
}
