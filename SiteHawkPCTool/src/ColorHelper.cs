using System.Drawing;
using SiteHawkPCTool.Data;

namespace SiteHawkPCTool
{
	/// <summary>
	/// The program's colours. The lists are black with white text, so every indexed colour is
	/// bright enough to read there and dark enough to show on the white graph.
	/// </summary>
	internal sealed class ColorHelper : IGraphColorProvider
	{
		public static ColorHelper Instance { get; } = new ColorHelper();

		private static readonly Color[] markerColors = {
			Color.FromArgb(0xFF, 0x40, 0x40), Color.FromArgb(0xB0, 0x70, 0xFF), Color.FromArgb(0x20, 0xB2, 0xAA),
			Color.FromArgb(0xFF, 0x69, 0xB4), Color.FromArgb(0xCD, 0x85, 0x3F), Color.FromArgb(0x9A, 0xCD, 0x32),
		};

		private static readonly Color[] traceColors = {
			Color.FromArgb(0x1E, 0x90, 0xFF), Color.FromArgb(0xFF, 0x8C, 0x00), Color.FromArgb(0x32, 0xCD, 0x32),
			Color.FromArgb(0xFF, 0x00, 0xFF), Color.FromArgb(0x00, 0xCE, 0xD1), Color.FromArgb(0xDA, 0xA5, 0x20),
		};

		private ColorHelper()
		{
		}

		public Color ListMainColor => Color.Black;

		public Color ListAltColor => Color.FromArgb(0x30, 0x30, 0x30);

		public Color ListTextColor => Color.White;

		/// <summary>
		/// Indexes past the end of a palette start it again.
		/// </summary>
		public Color MarkerColorForIndex(int i) => markerColors[i % markerColors.Length];

		public Color LimitLineColorForIndex(int i) => Color.Red;

		public Color TraceColorForIndex(int i) => traceColors[i % traceColors.Length];
	}
}
