using System.Drawing;
using System.Drawing.Printing;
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

		/// <summary>
		/// Scales the control's snapshot to fit the margin bounds, keeping its aspect ratio, at the
		/// top-left margin. For an 800x400 control on a 650x900 area, the width ratio 1.23 wins,
		/// printing 650x325.
		/// </summary>
		void printer_PrintPage(object sender, PrintPageEventArgs e)
		{
			var image = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
			int width, height;
			if ((double)control.Width / (double)e.MarginBounds.Width > (double)control.Height / (double)e.MarginBounds.Height)
			{
				width = e.MarginBounds.Width;
				height = (int)(control.Height * ((double)e.MarginBounds.Width / (double)control.Width));
			}
			else
			{
				width = (int)(control.Width * ((double)e.MarginBounds.Height / (double)control.Height));
				height = e.MarginBounds.Height;
			}

			e.Graphics.DrawImage(image, new Rectangle(e.MarginBounds.Location, new Size(width, height)));
		}

		public void Print()
		{
			this.printDocument.Print();
		}

	}
}
