using System.Reflection;
using swf = System.Windows.Forms;

namespace SiteHawkPCTool.Tests
{
    /// <summary>
    /// Starts Eto on the WinForms platform once, as Program.Main does, and drives native controls
    /// the way a user would.
    /// </summary>
    public static class TestHost
    {
        static TestHost()
        {
            new Eto.Forms.Application(new Eto.WinForms.Platform()).Attach();
        }

        public static void Start()
        {
        }

        /// <summary>
        /// Raises a WinForms mouse event ("OnMouseDown", "OnMouseMove", "OnMouseUp") on a control.
        /// </summary>
        public static void Mouse(swf.Control control, string handler, int x, int y, swf.MouseButtons button = swf.MouseButtons.Left)
        {
            typeof(swf.Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new swf.MouseEventArgs(button, 1, x, y, 0) });
        }

        public static System.Drawing.Bitmap Snapshot(swf.Control control)
        {
            var bitmap = new System.Drawing.Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }
    }
}
