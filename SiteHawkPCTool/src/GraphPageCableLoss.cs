/*
 * Supplies a cable-loss graph data object, created on first access from the holder's composite
 * graph and the shared color helper, then reused.
 */
using SiteHawkPCTool.Data;

namespace SiteHawkPCTool
{
    internal class GraphPageCableLoss : GraphPage
    {
        private GraphData graphData;

        internal override GraphData GraphData
        {
            get
            {
                if (this.graphData == null)
                {
                    this.graphData = new GraphDataCableLoss(
                        this.GraphComponentHolder.CompositeGraph,
                        ColorHelper.Instance);
                }

                return this.graphData;
            }
        }
    }
}
