using System;
using System.Linq;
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

        /// <summary>
        /// Runs open, which shows a modal form, and hands that form to the first act once it is up;
        /// each further act gets the next modal form that comes up.
        /// </summary>
        public static void Modal(Action open, params Action<swf.Form>[] acts)
        {
            var timer = new swf.Timer { Interval = 50 };
            int next = 0;
            swf.Form last = null;
            timer.Tick += (sender, e) =>
            {
                var form = swf.Application.OpenForms.Cast<swf.Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null || form == last)
                    return;
                last = form;
                if (++next == acts.Length)
                    timer.Stop();
                acts[next - 1](form);
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Dispose();
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Types a path into Mono's open or save file dialog and confirms it.
        /// </summary>
        public static void ChooseFile(swf.Form dialog, string path)
        {
            All(dialog).OfType<swf.ComboBox>().Single(box => box.GetType() == typeof(swf.ComboBox) && box.DropDownStyle == swf.ComboBoxStyle.DropDown).Text = path;
            All(dialog).OfType<swf.Button>().Single(button => button.Text == "Open" || button.Text == "Save").PerformClick();
        }

        public static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
        }

        static System.Collections.Generic.IEnumerable<swf.Control> All(swf.Control parent)
        {
            foreach (swf.Control child in parent.Controls)
            {
                yield return child;
                foreach (var inner in All(child))
                    yield return inner;
            }
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(owner, args);
            }
            throw new MissingMethodException(name);
        }

        public static void Click(object owner, string handler)
        {
            Call(owner, handler, owner, EventArgs.Empty);
        }
    }
}
