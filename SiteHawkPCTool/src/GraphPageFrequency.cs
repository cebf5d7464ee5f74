/*
 * Supplies a frequency graph page whose graph data is created on first access and then reused.
 */
using SiteHawkPCTool.Data;

namespace SiteHawkPCTool
{
	class GraphPageFrequency : GraphPage
	{
		GraphData graphData;
		internal override GraphData GraphData
		{ 
			get
			{
				if (graphData == null)
					graphData = new GraphDataFrequency(GraphComponentHolder.CompositeGraph, ColorHelper.Instance);
				return graphData;
			}
		}
	}
}
