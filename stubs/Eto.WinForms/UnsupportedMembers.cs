// Part of the stand-in for the Eto WinForms platform: the interface members that nothing in the
// project reaches. Each throws NotSupportedException.
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;

namespace Eto.WinForms
{
	partial class ApplicationHandler
	{
		Keys Eto.Forms.Application.IHandler.AlternateModifier
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Eto's WinForms handler queues the action on the UI thread and returns at once; in this
		/// stub any call throws.
		/// </summary>
		void Eto.Forms.Application.IHandler.AsyncInvoke(Action action)
		{
			throw new NotSupportedException();
		}

		string Eto.Forms.Application.IHandler.BadgeLabel
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		Keys Eto.Forms.Application.IHandler.CommonModifier
		{
			get { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Application.IHandler.IsActive
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Application.IHandler.OnMainFormChanged()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Application.IHandler.Open(string url)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Application.IHandler.Quit()
		{
			throw new NotSupportedException();
		}

		bool Eto.Forms.Application.IHandler.QuitIsSupported
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Application.IHandler.Restart()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Application.Run throws here, where Eto's WinForms handler runs the WinForms message loop
		/// for the main form.
		/// </summary>
		void Eto.Forms.Application.IHandler.Run()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Application.IHandler.RunIteration()
		{
			throw new NotSupportedException();
		}

		Theme Eto.Forms.Application.IHandler.Theme
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}
	}

	partial class BitmapHandler
	{
		Bitmap Eto.Drawing.Bitmap.IHandler.Clone(Rectangle? rectangle)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Bitmap.IHandler.Create(Image image, int width, int height, ImageInterpolation interpolation)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Bitmap.IHandler.Create(System.IO.Stream stream)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Bitmap.IHandler.Create(int width, int height, Graphics graphics)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Bitmap.IHandler.Create(string fileName)
		{
			throw new NotSupportedException();
		}

		BitmapData Eto.Drawing.ILockableImage.Lock()
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.ILockableImage.Unlock(BitmapData bitmapData)
		{
			throw new NotSupportedException();
		}
	}

	partial class DrawableHandler
	{
		/// <summary>
		/// In Eto this reads and sets the native control's ClientSize.
		/// </summary>
		Eto.Drawing.Size Eto.Forms.Container.IHandler.ClientSize
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Container.IHandler.RecurseToChildren
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Control.IHandler.AddGesture(Gesture item)
		{
			throw new NotSupportedException();
		}

		bool Eto.Forms.Control.IHandler.AllowDrop
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Control.IHandler.CaptureMouse()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.ClearGestures()
		{
			throw new NotSupportedException();
		}

		Cursor Eto.Forms.Control.IHandler.Cursor
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		void Eto.Forms.Control.IHandler.DoDragDrop(DataObject data, DragEffects allowedEffects, Eto.Drawing.Image image, Eto.Drawing.PointF cursorOffset)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Eto's WinForms handler moves focus to the native control; here it throws.
		/// </summary>
		void Eto.Forms.Control.IHandler.Focus()
		{
			throw new NotSupportedException();
		}

		Window Eto.Forms.Control.IHandler.GetNativeParentWindow()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Eto measures the native control here, so layout code that asks a Drawable for its
		/// preferred size gets an exception in this stub.
		/// </summary>
		Eto.Drawing.SizeF Eto.Forms.Control.IHandler.GetPreferredSize(Eto.Drawing.SizeF availableSize)
		{
			throw new NotSupportedException();
		}

		bool Eto.Forms.Control.IHandler.HasFocus
		{
			get { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Control.IHandler.IsMouseCaptured
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Control.IHandler.MapPlatformCommand(string systemCommand, Command command)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.OnLoad(EventArgs e)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.OnLoadComplete(EventArgs e)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.OnPreLoad(EventArgs e)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.OnUnLoad(EventArgs e)
		{
			throw new NotSupportedException();
		}

		Eto.Drawing.PointF Eto.Forms.Control.IHandler.PointFromScreen(Eto.Drawing.PointF point)
		{
			throw new NotSupportedException();
		}

		Eto.Drawing.PointF Eto.Forms.Control.IHandler.PointToScreen(Eto.Drawing.PointF point)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.ReleaseMouseCapture()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.RemoveGesture(Gesture item)
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.ResumeLayout()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Control.IHandler.SetParent(Container oldParent, Container newParent)
		{
			throw new NotSupportedException();
		}

		System.Collections.Generic.IEnumerable<string> Eto.Forms.Control.IHandler.SupportedPlatformCommands
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Control.IHandler.SuspendLayout()
		{
			throw new NotSupportedException();
		}

		int Eto.Forms.Control.IHandler.TabIndex
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Control.IHandler.TabStop
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		string Eto.Forms.Control.IHandler.ToolTip
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		void Eto.Forms.Control.IHandler.UpdateLayout()
		{
			throw new NotSupportedException();
		}

		System.Collections.Generic.IEnumerable<Control> Eto.Forms.Control.IHandler.VisualControls
		{
			get { throw new NotSupportedException(); }
		}

		bool Eto.Forms.Drawable.IHandler.CanFocus
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		void Eto.Forms.Drawable.IHandler.CancelTextComposition()
		{
			throw new NotSupportedException();
		}

		void Eto.Forms.Drawable.IHandler.CommitTextComposition()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Eto's WinForms Drawable can make a Graphics that draws straight onto the control; in
		/// this stub drawing is only possible inside Paint.
		/// </summary>
		Eto.Drawing.Graphics Eto.Forms.Drawable.IHandler.CreateGraphics()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Eto reports true here for WinForms; this stub throws instead of reporting false.
		/// </summary>
		bool Eto.Forms.Drawable.IHandler.SupportsCreateGraphics
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Forms.Drawable.IHandler.Update(Eto.Drawing.Rectangle region)
		{
			throw new NotSupportedException();
		}

		ContextMenu Eto.Forms.IContextMenuHost.ContextMenu
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		Control Eto.Forms.Panel.IHandler.Content
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		Eto.Drawing.Size Eto.Forms.Panel.IHandler.MinimumSize
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		Eto.Drawing.Padding Eto.Forms.Panel.IHandler.Padding
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}
	}

	partial class FontHandler
	{
		float Eto.Drawing.Font.IHandler.Ascent
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.Baseline
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Only the SystemFont overload works in this stub. Making a font from a family or typeface
		/// throws, where Eto builds a System.Drawing font.
		/// </summary>
		void Eto.Drawing.Font.IHandler.Create(FontFamily family, float size, FontStyle style, FontDecoration decoration)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Font.IHandler.Create(FontTypeface typeface, float size, FontDecoration decoration)
		{
			throw new NotSupportedException();
		}

		float Eto.Drawing.Font.IHandler.Descent
		{
			get { throw new NotSupportedException(); }
		}

		FontFamily Eto.Drawing.Font.IHandler.Family
		{
			get { throw new NotSupportedException(); }
		}

		FontDecoration Eto.Drawing.Font.IHandler.FontDecoration
		{
			get { throw new NotSupportedException(); }
		}

		FontStyle Eto.Drawing.Font.IHandler.FontStyle
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.Leading
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.LineHeight
		{
			get { throw new NotSupportedException(); }
		}

		SizeF Eto.Drawing.Font.IHandler.MeasureString(string text)
		{
			throw new NotSupportedException();
		}

		FontTypeface Eto.Drawing.Font.IHandler.Typeface
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.UnderlinePosition
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.UnderlineThickness
		{
			get { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Font.IHandler.XHeight
		{
			get { throw new NotSupportedException(); }
		}
	}

	partial class GraphicsHandler
	{
		/// <summary>
		/// Eto fills the clip area with the brush colour; here it throws.
		/// </summary>
		void Eto.Drawing.Graphics.IHandler.Clear(SolidBrush brush)
		{
			throw new NotSupportedException();
		}

		RectangleF Eto.Drawing.Graphics.IHandler.ClipBounds
		{
			get { throw new NotSupportedException(); }
		}

		IMatrix Eto.Drawing.Graphics.IHandler.CurrentTransform
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Drawing.Graphics.IHandler.DrawArc(Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawImage(Image image, RectangleF source, RectangleF destination)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawImage(Image image, float x, float y)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawImage(Image image, float x, float y, float width, float height)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawLines(Pen pen, System.Collections.Generic.IEnumerable<PointF> points)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawPath(Pen pen, IGraphicsPath path)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawPolygon(Pen pen, System.Collections.Generic.IEnumerable<PointF> points)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.DrawText(FormattedText formattedText, PointF location)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only the outline is drawn in this stub, through DrawEllipse; Eto also fills ellipses.
		/// </summary>
		void Eto.Drawing.Graphics.IHandler.FillEllipse(Brush brush, float x, float y, float width, float height)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.FillPath(Brush brush, IGraphicsPath path)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.FillPie(Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
		{
			throw new NotSupportedException();
		}

		ImageInterpolation Eto.Drawing.Graphics.IHandler.ImageInterpolation
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		bool Eto.Drawing.Graphics.IHandler.IsRetained
		{
			get { throw new NotSupportedException(); }
		}

		void Eto.Drawing.Graphics.IHandler.MultiplyTransform(IMatrix matrix)
		{
			throw new NotSupportedException();
		}

		PixelOffsetMode Eto.Drawing.Graphics.IHandler.PixelOffsetMode
		{
			get { throw new NotSupportedException(); } set { throw new NotSupportedException(); }
		}

		float Eto.Drawing.Graphics.IHandler.PointsPerPixel
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Only translate and rotate are carried through to System.Drawing; Eto also scales.
		/// </summary>
		void Eto.Drawing.Graphics.IHandler.ScaleTransform(float scaleX, float scaleY)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Graphics.IHandler.SetClip(IGraphicsPath path)
		{
			throw new NotSupportedException();
		}
	}

	partial class PenHandler
	{
		PenLineCap Eto.Drawing.Pen.IHandler.GetLineCap(Pen widget)
		{
			throw new NotSupportedException();
		}

		PenLineJoin Eto.Drawing.Pen.IHandler.GetLineJoin(Pen widget)
		{
			throw new NotSupportedException();
		}

		float Eto.Drawing.Pen.IHandler.GetMiterLimit(Pen widget)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Pens in this stub stay solid, because setting a dash style throws, where Eto applies the
		/// dash pattern.
		/// </summary>
		void Eto.Drawing.Pen.IHandler.SetDashStyle(Pen widget, DashStyle dashStyle)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Pen.IHandler.SetLineCap(Pen widget, PenLineCap lineCap)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Pen.IHandler.SetLineJoin(Pen widget, PenLineJoin lineJoin)
		{
			throw new NotSupportedException();
		}

		void Eto.Drawing.Pen.IHandler.SetMiterLimit(Pen widget, float miterLimit)
		{
			throw new NotSupportedException();
		}
	}
}
