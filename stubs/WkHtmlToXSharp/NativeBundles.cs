// Stand-in for WkHtmlToXSharp's native library bundles. A bundle here does not unpack a library;
// the one for this machine finds the wkhtmltopdf program that does the conversion.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WkHtmlToXSharp
{
	public interface INativeLibraryBundle
	{
		bool SupportsCurrentPlatform { get; }

		/// <summary>
		/// Full path of the converter program, or null when it is not installed.
		/// </summary>
		string LocateConverter();
	}

	public abstract class NativeBundle : INativeLibraryBundle
	{
		readonly bool windows;
		readonly bool is64Bit;

		protected NativeBundle(bool windows, bool is64Bit)
		{
			this.windows = windows;
			this.is64Bit = is64Bit;
		}

		public bool SupportsCurrentPlatform
		{
			get
			{
				bool onWindows = Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX;
				return onWindows == windows && Environment.Is64BitProcess == is64Bit;
			}
		}

		public string LocateConverter()
		{
			string program = windows ? "wkhtmltopdf.exe" : "wkhtmltopdf";
			return (Environment.GetEnvironmentVariable("PATH") ?? "")
				.Split(Path.PathSeparator)
				.Where(directory => directory.Length > 0)
				.Select(directory => Path.Combine(directory, program))
				.FirstOrDefault(File.Exists);
		}
	}

	public class Linux32NativeBundle : NativeBundle
	{
		public Linux32NativeBundle() : base(false, false) { }
	}

	public class Linux64NativeBundle : NativeBundle
	{
		public Linux64NativeBundle() : base(false, true) { }
	}

	public class Win32NativeBundle : NativeBundle
	{
		public Win32NativeBundle() : base(true, false) { }
	}

	public class Win64NativeBundle : NativeBundle
	{
		public Win64NativeBundle() : base(true, true) { }
	}

	public static class WkHtmlToXLibrariesManager
	{
		static readonly List<INativeLibraryBundle> bundles = new List<INativeLibraryBundle>();

		public static void Register(INativeLibraryBundle bundle)
		{
			bundles.Add(bundle);
		}

		/// <summary>
		/// The converter program of the first registered bundle for this machine.
		/// </summary>
		internal static string LocateConverter()
		{
			var bundle = bundles.FirstOrDefault(candidate => candidate.SupportsCurrentPlatform);
			if (bundle == null)
				throw new InvalidOperationException("No native bundle is registered for this platform.");
			var path = bundle.LocateConverter();
			if (path == null)
				throw new FileNotFoundException("The wkhtmltopdf program was not found on the PATH.");
			return path;
		}
	}
}
