/*
 * Supplies graph colors: fixed ones for list rows and list text, and one color per index for
 * markers, limit lines and traces.
 */
using System.Drawing;

namespace SiteHawkPCTool.Data
{
	public interface IGraphColorProvider
	{
		Color ListMainColor { get; }
		Color ListAltColor { get; }
		Color ListTextColor { get; }

		Color MarkerColorForIndex(int i);
		Color LimitLineColorForIndex(int i);
		Color TraceColorForIndex(int i);
	}
}
