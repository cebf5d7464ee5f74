/*
 * Prints a picture of one control on a page. Each PrintPage event takes a fresh bitmap of the
 * control, scales it to fit the page margins with its aspect ratio kept, and draws it at the
 * top-left margin corner. Print prints through the document built in the constructor, which is
 * also exposed for callers to use directly.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
	internal class WindowPrinter
	{
		private readonly Control control = null;
		private readonly PrintDocument printDocument = null;
		public WindowPrinter(Control control)
		{
			this.control = control;
			this.printDocument = new PrintDocument();
			this.printDocument.PrintPage += new PrintPageEventHandler(printer_PrintPage);
		}

		public PrintDocument PrintDocument
		{
			get { return this.printDocument; }
		}

		void printer_PrintPage(object sender, PrintPageEventArgs e)
		{
			var image = Snapshot(control);
			int width, height;
			// Fits whichever side is relatively larger: a 800x600 control and 650x900 margins give
			// 1.23 > 0.67, so width 650 and height 600*650/800 = 487.
			if ((double)control.Width / e.MarginBounds.Width > (double)control.Height / e.MarginBounds.Height)
			{
				width = e.MarginBounds.Width;
				height = (int)(control.Height * ((double)e.MarginBounds.Width / control.Width));
			}
			else
			{
				width = (int)(control.Width * ((double)e.MarginBounds.Height / control.Height));
				height = e.MarginBounds.Height;
			}

			e.Graphics.DrawImage(image, new Rectangle(e.MarginBounds.Location, new Size(width, height)));
			// A snapshot is made for each page and freed once it has been drawn.
			image.Dispose();
		}

		/// <summary>
		/// The control as it shows on screen. Mono's DrawToBitmap paints only the control it is called
		/// on, so there each visible child, the parts Mono builds its own controls from included, is
		/// painted over it at its place, the lowest first, within its parent's area.
		/// </summary>
		public static Bitmap Snapshot(Control control)
		{
			var image = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
			// Under Mono, the presence of the Mono.Runtime type triggers painting each child
			// separately.
			if (Type.GetType("Mono.Runtime") != null)
			{
				DrawChildren(control, control, new Rectangle(Point.Empty, control.ClientSize), image);
			}
			return image;
		}

		static void DrawChildren(Control window, Control parent, Rectangle area, Bitmap image)
		{
			// Reflection reaches the collection's non-public GetAllControls, which yields children
			// that the public collection does not list.
			var allControls = parent.Controls.GetType().GetMethod("GetAllControls", BindingFlags.Instance | BindingFlags.NonPublic);
			var children = (Control[])allControls.Invoke(parent.Controls, null);
			// Walking from the end paints lower controls first, so earlier, higher ones are
			// painted over them.
			for (int i = children.Length - 1; i >= 0; i--)
			{
				var child = children[i];
				// Going through screen coordinates places a nested child in the window's bitmap
				// whatever its depth.
				var place = new Rectangle(window.PointToClient(child.PointToScreen(Point.Empty)), child.ClientSize);
				var shown = Rectangle.Intersect(place, area);
				// Hidden or fully clipped children are skipped together with all their
				// descendants.
				if (!child.Visible || shown.Width == 0 || shown.Height == 0)
				{
					continue;
				}
				child.DrawToBitmap(image, shown);
				// The clipped rectangle becomes the next area, so grandchildren never paint
				// outside their parent's shown part.
				DrawChildren(window, child, shown, image);
			}
		}

		public void Print()
		{
			this.printDocument.Print();
		}

	}
}
