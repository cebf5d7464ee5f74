/*
 * Distance page that lazily builds a GraphDataDistance in the same way and lets the user edit
 * per-trace DTF parameters through a dialog, writing the results back to each data set on OK.
 */
using System.Linq;
using System.Windows.Forms;
using SiteHawkPCTool.Data;

namespace SiteHawkPCTool
{
    internal class GraphPageDistance : GraphPage
    {
        private GraphData graphData;

        internal override GraphData GraphData
        {
            get
            {
                if (this.graphData == null)
                {
                    this.graphData = new GraphDataDistance(
                        this.GraphComponentHolder.CompositeGraph,
                        ColorHelper.Instance);
                }

                return this.graphData;
            }
        }

        public void EditDTFParameters()
        {
            // Each entry pairs a data set's parameters with its frequency span and point count;
            // StartFrequency 100 and EndFrequency 600 give a span of 500.
            var parametersWithRanges = this.GraphData.CurrentData.DataSets.Select(dataSet =>
                new DTFParametersWithRanges(
                    dataSet.Metadata.DTFParameters,
                    dataSet.EndFrequency - dataSet.StartFrequency,
                    dataSet.Entries.Count)).ToArray();

            using (var dialog = new DistanceParameterDialog())
            {
                dialog.DistanceUnit = this.GraphData.XUnit;
                dialog.DTFParameterList = parametersWithRanges;
                dialog.ShareParameters = this.GraphData.CurrentData.Metadata.ShareDTFParameters;

                // The values written back are whatever the dialog left in the entries it was
                // given.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Flagged whenever OK is pressed, even if nothing was edited.
                    this.MarkFileChanged();
                    for (int traceIndex = 0; traceIndex < this.GraphData.CurrentData.DataSets.Count; traceIndex++)
                    {
                        // Copies back by index, which relies on parametersWithRanges matching DataSets in
                        // order and count.
                        this.GraphData.CurrentData.DataSets[traceIndex].Metadata.DTFParameters = parametersWithRanges[traceIndex].DTFParameters;
                    }

                    this.GraphData.CurrentData.Metadata.ShareDTFParameters = dialog.ShareParameters;
                }

                // Runs after both OK and cancel, reloading the current data into the page.
                this.LoadDataFormat(this.GraphData.CurrentData);
            }
        }
    }
}
