/*
 * Starts the application after registering the native wkhtmltox bundles for 32- and 64-bit Linux
 * and Windows. A recognised first argument runs a maintenance task and exits without opening any
 * window. Otherwise it applies the saved UI language, attaches Eto to the WinForms platform and
 * runs MainForm.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using SiteHawkPCTool.Properties;
using WkHtmlToXSharp;

namespace SiteHawkPCTool
{
	static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			WkHtmlToXLibrariesManager.Register(new Linux32NativeBundle());
			WkHtmlToXLibrariesManager.Register(new Linux64NativeBundle());
			WkHtmlToXLibrariesManager.Register(new Win32NativeBundle());
			WkHtmlToXLibrariesManager.Register(new Win64NativeBundle());

			if (args.Length > 0)
			{
				// Only the first argument is checked, and an unrecognised one falls through to the
				// normal start.
				switch (args[0])
				{
					case "-extractNativeLibraries":
						ExtractNativeLibraries();
						return;
					case "-deleteNativeLibraries":
						DeleteNativeLibraries();
						return;
				}
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// An invalid saved culture name throws, and the empty catch lets the UI keep its
			// default language.
			try
			{
				var languageName = Settings.Default.LanguageName;
				if (!String.IsNullOrEmpty(languageName))
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageName);
				}
			}
			catch
			{ }

			// Attaching Eto lets its controls run inside the WinForms message loop started on the
			// next line.
			new Eto.Forms.Application(new Eto.WinForms.Platform()).Attach();
			Application.Run(new MainForm());
			Environment.Exit(0);
		}

		static void ExtractNativeLibraries()
		{
			using(new WkHtmlToPdfConverter()) {}
		}

		static void DeleteNativeLibraries()
		{
			var directory = Path.GetDirectoryName(Application.ExecutablePath);
			// Deletes every file in the executable's folder whose name contains "wkhtmltox0.".
			foreach (var file in Directory.EnumerateFiles(directory, "*wkhtmltox0.*"))
			{
				File.Delete(file);
			}
		}
	}
}
