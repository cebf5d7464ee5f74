/*
 * Declares a limit-line direction enum and two visitor interfaces over delta info, one returning a
 * result and one void, with one method each for markers, limit lines and traces.
 */
using GraphComponent;
using SiteHawkPCTool.Data.Properties;

namespace SiteHawkPCTool.Data
{
	public enum LimitLineInfoDirection {
		None,
		Above,
		Below
	}

	public interface IDeltaInfoVisitor<out TResult>
	{
		TResult VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo);
		TResult VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo);
		TResult VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo);
	}

	public interface IDeltaInfoVisitor
	{
		void VisitDeltaInfoMarker(DeltaInfoMarker deltaInfo);
		void VisitDeltaInfoLimitLine(DeltaInfoLimitLine deltaInfo);
		void VisitDeltaInfoTrace(DeltaInfoTrace deltaInfo);
	}
}
