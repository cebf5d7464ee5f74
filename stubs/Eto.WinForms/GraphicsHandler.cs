// Part of the stand-in for the Eto WinForms platform: Eto Graphics drawn through a
// System.Drawing.Graphics, either one a WinForms Paint hands over or one made on a bitmap.
using System.Collections.Generic;
using Eto.Drawing;
using sd = System.Drawing;

namespace Eto.WinForms
{
	partial class GraphicsHandler : WidgetHandler<sd.Graphics, Graphics>, Graphics.IHandler
	{
		readonly bool ownsGraphics;
		readonly Stack<sd.Drawing2D.Matrix> savedTransforms = new Stack<sd.Drawing2D.Matrix>();

		public GraphicsHandler()
		{
			ownsGraphics = true;
		}

		/// <summary>
		/// The Graphics of a Paint event belongs to WinForms and is not disposed here.
		/// </summary>
		public GraphicsHandler(sd.Graphics graphics)
		{
			Control = graphics;
		}

		protected override bool DisposeControl
		{
			get { return ownsGraphics; }
		}

		public void CreateFromImage(Bitmap image)
		{
			Control = sd.Graphics.FromImage((sd.Image)image.ControlObject);
		}

		static sd.Pen ToSD(Pen pen)
		{
			return (sd.Pen)pen.ControlObject;
		}

		static sd.Brush ToSD(Brush brush)
		{
			return (sd.Brush)brush.ControlObject;
		}

		static sd.Font ToSD(Font font)
		{
			return (sd.Font)font.ControlObject;
		}

		public void DrawLine(Pen pen, float startx, float starty, float endx, float endy)
		{
			Control.DrawLine(ToSD(pen), startx, starty, endx, endy);
		}

		public void DrawRectangle(Pen pen, float x, float y, float width, float height)
		{
			Control.DrawRectangle(ToSD(pen), x, y, width, height);
		}

		public void FillRectangle(Brush brush, float x, float y, float width, float height)
		{
			Control.FillRectangle(ToSD(brush), x, y, width, height);
		}

		public void DrawEllipse(Pen pen, float x, float y, float width, float height)
		{
			Control.DrawEllipse(ToSD(pen), x, y, width, height);
		}

		public void DrawText(Font font, Brush brush, float x, float y, string text)
		{
			Control.DrawString(text, ToSD(font), ToSD(brush), x, y);
		}

		public SizeF MeasureString(Font font, string text)
		{
			var size = Control.MeasureString(text, ToSD(font));
			return new SizeF(size.Width, size.Height);
		}

		public void TranslateTransform(float offsetX, float offsetY)
		{
			Control.TranslateTransform(offsetX, offsetY);
		}

		public void RotateTransform(float angle)
		{
			Control.RotateTransform(angle);
		}

		public void SaveTransform()
		{
			savedTransforms.Push(Control.Transform);
		}

		public void RestoreTransform()
		{
			Control.Transform = savedTransforms.Pop();
		}

		public void SetClip(RectangleF rectangle)
		{
			Control.SetClip(new sd.RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height));
		}

		public void ResetClip()
		{
			Control.ResetClip();
		}

		public bool AntiAlias
		{
			get { return Control.SmoothingMode == sd.Drawing2D.SmoothingMode.AntiAlias; }
			set { Control.SmoothingMode = value ? sd.Drawing2D.SmoothingMode.AntiAlias : sd.Drawing2D.SmoothingMode.None; }
		}

		public void Flush()
		{
			Control.Flush();
		}
	}
}
