// Part of the stand-in for the Eto WinForms platform: pens, solid brushes, fonts and bitmaps as
// their System.Drawing counterparts.
using System.IO;
using Eto.Drawing;
using sd = System.Drawing;

namespace Eto.WinForms
{
	partial class PenHandler : Pen.IHandler
	{
		public object Create(Brush brush, float thickness)
		{
			return new sd.Pen((sd.Brush)brush.ControlObject, thickness);
		}

		public Brush GetBrush(Pen widget)
		{
			return new SolidBrush(((sd.Pen)widget.ControlObject).Color.ToEto());
		}

		public float GetThickness(Pen widget)
		{
			return ((sd.Pen)widget.ControlObject).Width;
		}

		public void SetThickness(Pen widget, float thickness)
		{
			((sd.Pen)widget.ControlObject).Width = thickness;
		}
	}

	partial class SolidBrushHandler : SolidBrush.IHandler
	{
		public object Create(Color color)
		{
			return new sd.SolidBrush(color.ToSD());
		}

		public Color GetColor(SolidBrush widget)
		{
			return ((sd.SolidBrush)widget.ControlObject).Color.ToEto();
		}

		public void SetColor(SolidBrush widget, Color color)
		{
			((sd.SolidBrush)widget.ControlObject).Color = color.ToSD();
		}
	}

	partial class FontHandler : WidgetHandler<sd.Font, Font>, Font.IHandler
	{
		/// <summary>
		/// Every system font is the WinForms default family at the given size in points.
		/// </summary>
		public void Create(SystemFont systemFont, float? size, FontDecoration decoration)
		{
			var defaultFont = sd.SystemFonts.DefaultFont;
			// The decoration argument is not applied in this stub. Eto's WinForms handler gives
			// the font the underline or strikeout style that the decoration names.
			Control = new sd.Font(defaultFont.FontFamily, size ?? defaultFont.SizeInPoints, sd.GraphicsUnit.Point);
		}

		public float Size
		{
			get { return Control.SizeInPoints; }
		}

		public string FamilyName
		{
			get { return Control.FontFamily.Name; }
		}
	}

	partial class BitmapHandler : WidgetHandler<sd.Bitmap, Bitmap>, Bitmap.IHandler
	{
		public void Create(int width, int height, PixelFormat pixelFormat)
		{
			Control = new sd.Bitmap(width, height, pixelFormat == PixelFormat.Format24bppRgb
				? sd.Imaging.PixelFormat.Format24bppRgb
				: sd.Imaging.PixelFormat.Format32bppArgb);
		}

		public Size Size
		{
			get { return Control.Size.ToEto(); }
		}

		public Color GetPixel(int x, int y)
		{
			return Control.GetPixel(x, y).ToEto();
		}

		public void Save(Stream stream, ImageFormat format)
		{
			Control.Save(stream, ToSD(format));
		}

		public void Save(string fileName, ImageFormat format)
		{
			Control.Save(fileName, ToSD(format));
		}

		static sd.Imaging.ImageFormat ToSD(ImageFormat format)
		{
			switch (format)
			{
				case ImageFormat.Jpeg:
					return sd.Imaging.ImageFormat.Jpeg;
				case ImageFormat.Bitmap:
					return sd.Imaging.ImageFormat.Bmp;
				case ImageFormat.Gif:
					return sd.Imaging.ImageFormat.Gif;
				case ImageFormat.Tiff:
					return sd.Imaging.ImageFormat.Tiff;
				default:
					return sd.Imaging.ImageFormat.Png;
			}
		}
	}
}
