using System.Collections.Generic;
using GraphComponent;

namespace SiteHawkPCTool.Math
{
	/// <summary>
	/// Finds a trace's peaks and dips. A point counts only once the trace has swung away from it by
	/// more than the threshold, so ripple smaller than that is ignored.
	/// </summary>
	internal static class MinMaxSearch
	{
		public enum MinMaxPointType
		{
			Max,
			Min
		}

		public struct MinMaxPoint
		{
			public MinMaxPoint(MinMaxPointType type, DataPoint point)
			{
				Type = type;
				Point = point;
			}

			public MinMaxPointType Type { get; }

			public DataPoint Point { get; }
		}

		/// <summary>
		/// Peaks and dips alternate, in X order. The ends of the trace count only when the trace
		/// swings back from them; a last extreme with no swing after it is not given.
		/// </summary>
		public static IEnumerable<MinMaxPoint> FindLocalMinMaxPoints(IEnumerable<DataPoint> points, double threshold)
		{
			bool first = true;
			DataPoint max = default(DataPoint);
			DataPoint min = default(DataPoint);
			// Null until the first swing tells which extreme comes first.
			bool? lookingForMax = null;

			foreach (var point in points)
			{
				if (first || point.Y > max.Y)
					max = point;
				if (first || point.Y < min.Y)
					min = point;
				first = false;

				if (lookingForMax != false && point.Y < max.Y - threshold)
				{
					yield return new MinMaxPoint(MinMaxPointType.Max, max);
					min = point;
					lookingForMax = false;
				}
				else if (lookingForMax != true && point.Y > min.Y + threshold)
				{
					yield return new MinMaxPoint(MinMaxPointType.Min, min);
					max = point;
					lookingForMax = true;
				}
			}
		}
	}
}
