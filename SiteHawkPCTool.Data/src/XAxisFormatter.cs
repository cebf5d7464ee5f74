/*
 * Formats x-axis labels as the value with two decimals plus the unit's short name; Copy returns
 * this same instance, since the only field is readonly.
 */
using GraphComponent;

namespace SiteHawkPCTool.Data
{
	class XAxisFormatter : ILabelFormatter
	{
		private readonly Units.UnitInfo unit;

		public XAxisFormatter(Units.UnitInfo unit)
		{
			this.unit = unit;
		}

		#region ILabelFormatter implementation

		public string FormatDouble(TraceData traceData, double value)
		{
			return value.ToString("F2") + " " + this.unit.ShortName;
		}

		ILabelFormatter ILabelFormatter.Copy()
		{
			return this;
		}

		#endregion
	}
}
