/*
 * Formats y-axis labels, choosing the number of decimals from the trace's y data range and
 * appending the unit's short name.
 */
using System;
using GraphComponent;

namespace SiteHawkPCTool.Data
{
	class YAxisFormatter : ILabelFormatter
	{
		private readonly Units.UnitInfo unit;

		public YAxisFormatter(Units.UnitInfo unit)
		{
			this.unit = unit;
		}

		#region ILabelFormatter implementation

		public string FormatDouble(TraceData traceData, double value)
		{
			var diff = traceData.DataRangeYMax - traceData.DataRangeYMin;
			String fmt;
			// Wider ranges get fewer decimals: a range of 25 selects F2, so 12.3456 prints as
			// 12.35.
			if (diff >= 100)
			{
				fmt = "F1";
			}
			else if (diff >= 10)
			{
				fmt = "F2";
			}
			else if (diff >= 1)
			{
				fmt = "F3";
			}
			else
			{
				fmt = "F4";
			}

			return value.ToString(fmt) + " " + this.unit.ShortName;
		}

		ILabelFormatter ILabelFormatter.Copy()
		{
			return this;
		}

		#endregion
	}
}
