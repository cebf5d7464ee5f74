// Stand-in for the Eto WinForms platform (Eto.Platform.Windows, not served by the registry).
// It registers handlers only for the widgets and drawing objects this project uses.
namespace Eto.WinForms
{
	public class Platform : Eto.Platform
	{
		public Platform()
		{
			Add<Eto.Forms.Application.IHandler>(() => new ApplicationHandler());
			Add<Eto.Forms.Drawable.IHandler>(() => new DrawableHandler());
			Add<Eto.Drawing.Graphics.IHandler>(() => new GraphicsHandler());
			Add<Eto.Drawing.Pen.IHandler>(() => new PenHandler());
			Add<Eto.Drawing.SolidBrush.IHandler>(() => new SolidBrushHandler());
			Add<Eto.Drawing.Font.IHandler>(() => new FontHandler());
			Add<Eto.Drawing.Bitmap.IHandler>(() => new BitmapHandler());
		}

		public override string ID
		{
			get { return "WinForms"; }
		}

		public override bool IsDesktop
		{
			get { return true; }
		}

		public override bool IsWinForms
		{
			get { return true; }
		}
	}
}
