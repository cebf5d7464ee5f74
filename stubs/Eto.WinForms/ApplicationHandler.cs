// Part of the stand-in for the Eto WinForms platform: the application handler. Attach leaves the
// message loop to System.Windows.Forms.Application, which the program runs itself.
using System;
using Eto.Forms;

namespace Eto.WinForms
{
	partial class ApplicationHandler : WidgetHandler<object, Application, Application.ICallback>, Application.IHandler
	{
		public void Attach(object context)
		{
		}

		public void Invoke(Action action)
		{
			action();
		}

		public override void AttachEvent(string id)
		{
		}
	}
}
