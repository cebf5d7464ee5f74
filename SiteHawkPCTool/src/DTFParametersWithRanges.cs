using SiteHawkPCTool.Data;

namespace SiteHawkPCTool
{
	/// <summary>
	/// One trace's DTF parameters as the distance dialog edits them, with the sweep's frequency
	/// span and point count that bound its maximum distance.
	/// </summary>
	internal class DTFParametersWithRanges
	{
		public DTFParametersWithRanges(DataSetMetadata.DTFParameterData dtfParameters, double deltaF, int numPoints)
		{
			DTFParameters = dtfParameters;
			DeltaF = deltaF;
			NumPoints = numPoints;
		}

		public DataSetMetadata.DTFParameterData DTFParameters { get; set; }

		public double DeltaF { get; private set; }

		public int NumPoints { get; private set; }
	}
}
