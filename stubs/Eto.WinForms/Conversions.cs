// Part of the stand-in for the Eto WinForms platform: colour and geometry conversions between
// Eto.Drawing and System.Drawing.
namespace Eto.WinForms
{
	static class Conversions
	{
		public static System.Drawing.Color ToSD(this Eto.Drawing.Color color)
		{
			return System.Drawing.Color.FromArgb(color.ToArgb());
		}

		public static Eto.Drawing.Color ToEto(this System.Drawing.Color color)
		{
			return Eto.Drawing.Color.FromArgb(color.ToArgb());
		}

		public static Eto.Drawing.Size ToEto(this System.Drawing.Size size)
		{
			return new Eto.Drawing.Size(size.Width, size.Height);
		}

		public static System.Drawing.Size ToSD(this Eto.Drawing.Size size)
		{
			return new System.Drawing.Size(size.Width, size.Height);
		}
	}
}
