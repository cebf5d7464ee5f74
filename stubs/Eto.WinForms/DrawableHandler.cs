// Part of the stand-in for the Eto WinForms platform: a Drawable backed by a double-buffered
// WinForms control. Its Paint and mouse events are handed on to the Eto widget.
using System;
using Eto.Drawing;
using Eto.Forms;
using swf = System.Windows.Forms;

namespace Eto.WinForms
{
	partial class DrawableHandler : WidgetHandler<swf.Control, Drawable, Drawable.ICallback>, Drawable.IHandler
	{
		class NativeDrawable : swf.Control
		{
			public NativeDrawable()
			{
				SetStyle(swf.ControlStyles.UserPaint | swf.ControlStyles.AllPaintingInWmPaint
					| swf.ControlStyles.OptimizedDoubleBuffer | swf.ControlStyles.ResizeRedraw, true);
			}
		}

		public void Create()
		{
			Control = new NativeDrawable();
			Control.Paint += Control_Paint;
			Control.MouseDown += (sender, e) => Callback.OnMouseDown(Widget, ToEto(e));
			Control.MouseMove += (sender, e) => Callback.OnMouseMove(Widget, ToEto(e));
			Control.MouseUp += (sender, e) => Callback.OnMouseUp(Widget, ToEto(e));
		}

		public void Create(bool largeCanvas)
		{
			Create();
		}

		void Control_Paint(object sender, swf.PaintEventArgs e)
		{
			using (var graphics = new Graphics(new GraphicsHandler(e.Graphics)))
			{
				var clip = e.ClipRectangle;
				Callback.OnPaint(Widget, new PaintEventArgs(graphics, new RectangleF(clip.X, clip.Y, clip.Width, clip.Height)));
			}
		}

		static MouseEventArgs ToEto(swf.MouseEventArgs e)
		{
			var buttons = MouseButtons.None;
			if ((e.Button & swf.MouseButtons.Left) != 0)
				buttons |= MouseButtons.Primary;
			if ((e.Button & swf.MouseButtons.Right) != 0)
				buttons |= MouseButtons.Alternate;
			if ((e.Button & swf.MouseButtons.Middle) != 0)
				buttons |= MouseButtons.Middle;

			var modifiers = Keys.None;
			var nativeModifiers = swf.Control.ModifierKeys;
			if ((nativeModifiers & swf.Keys.Shift) != 0)
				modifiers |= Keys.Shift;
			if ((nativeModifiers & swf.Keys.Control) != 0)
				modifiers |= Keys.Control;
			if ((nativeModifiers & swf.Keys.Alt) != 0)
				modifiers |= Keys.Alt;

			return new MouseEventArgs(buttons, modifiers, new PointF(e.X, e.Y), null, 1f);
		}

		/// <summary>
		/// Paint and the mouse events are always handed on, so subscribing needs nothing more.
		/// </summary>
		public override void AttachEvent(string id)
		{
		}

		public Color BackgroundColor
		{
			get { return Control.BackColor.ToEto(); }
			set { Control.BackColor = value.ToSD(); }
		}

		public Size Size
		{
			get { return Control.Size.ToEto(); }
			set { Control.Size = value.ToSD(); }
		}

		public int Width
		{
			get { return Control.Width; }
			set { Control.Width = value; }
		}

		public int Height
		{
			get { return Control.Height; }
			set { Control.Height = value; }
		}

		public bool Enabled
		{
			get { return Control.Enabled; }
			set { Control.Enabled = value; }
		}

		public bool Visible
		{
			get { return Control.Visible; }
			set { Control.Visible = value; }
		}

		public Point Location
		{
			get { return new Point(Control.Left, Control.Top); }
		}

		public void Invalidate(bool invalidateChildren)
		{
			Control.Invalidate(invalidateChildren);
		}

		public void Invalidate(Rectangle rect, bool invalidateChildren)
		{
			Control.Invalidate(new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width, rect.Height), invalidateChildren);
		}
	}
}
