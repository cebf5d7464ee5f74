// Part of the stand-in for the Eto WinForms platform: ToNative, which hands a WinForms host the
// native control behind an Eto control.
namespace Eto.Forms
{
	public static class WinFormsHelpers
	{
		/// <summary>
		/// The native control is the widget's own, made with it, so it is attached already
		/// whatever attach says.
		/// </summary>
		public static System.Windows.Forms.Control ToNative(this Control control, bool attach = false)
		{
			return (System.Windows.Forms.Control)control.ControlObject;
		}
	}
}
