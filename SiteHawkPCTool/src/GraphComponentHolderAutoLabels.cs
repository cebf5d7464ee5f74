/*
 * Hosts a CompositeGraph in a panel by turning it into a native control that fills the panel, and
 * exposes both the graph and that control. At design time the constructor stops early, so both
 * fields stay null and both properties return null.
 */
using Eto.Drawing;
using Eto.Forms;
using GraphComponent;

namespace SiteHawkPCTool
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public class GraphComponentHolderAutoLabels : Panel
	{
		private readonly CompositeGraph compositeGraph = null;
		private readonly System.Windows.Forms.Control compositeGraphNative = null;

		public GraphComponentHolderAutoLabels()
		{
			// Returning here skips building the graph, so nothing is added to Controls in the
			// designer.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				// Disable control drawing at design time.
				return;
			}
			var graph = new CompositeGraph(8f, 10f, 7.5f)
			{
				YAxisLabelsWidth = 100,
				XAxisLabelsHeight = 50,
				TopPadding = 20,
				RightPadding = 40,
			};
			graph.BackgroundColor = Colors.White;
			this.compositeGraph = graph;
			this.compositeGraphNative = compositeGraph.ToNative(true);
			// Fill docking keeps the native graph sized to the whole panel as it resizes.
			compositeGraphNative.Dock = DockStyle.Fill;
			Controls.Add(compositeGraphNative);
		}

		internal CompositeGraph CompositeGraph
		{
			get { return this.compositeGraph; }
		}

		public System.Windows.Forms.Control CompositeGraphNative
		{
			get { return this.compositeGraphNative; }
		}

		public void InvalidateGraph()
		{
			compositeGraph.Invalidate();
		}
	}
}
