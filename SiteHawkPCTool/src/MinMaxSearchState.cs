/*
 * Steps a graph marker through the local maxima or minima of its point set. CurrentMarkerChanged
 * stores the marker, its data and its points, and clears earlier results. Next calls reuse the
 * previous result list while the same kind is requested, and First calls always search again. Each
 * step moves the marker, stores its x value in source units and refreshes the page.
 */
using SiteHawkPCTool.Math;
using System.Collections.Generic;
using System.Linq;
using GraphComponent;

namespace SiteHawkPCTool
{
	internal sealed class MinMaxSearchState
	{
		private enum LastSearch
		{
			None,
			Max,
			Min
		}

		private readonly GraphPage graphPage;
		private readonly List<double> foundXPositions = new List<double>();
		private LastSearch lastSearch;
		private GraphComponent.Marker uiMarker;
		private SiteHawkPCTool.Data.MarkerInfo markerData;
		private PointSet pointSet;
		private int nextXPositionIndex;

		public MinMaxSearchState(GraphPage graphPage)
		{
			this.graphPage = graphPage;
		}

		public bool HasValidMarker
		{ 
			get { return pointSet != null && markerData != null && uiMarker != null; }
		}

		public void CurrentMarkerChanged(GraphComponent.Marker uiMarker, SiteHawkPCTool.Data.MarkerInfo markerData, PointSet pointSet)
		{
			// Resetting lastSearch makes the next Next call search the new point set.
			lastSearch = LastSearch.None;
			this.uiMarker = uiMarker;
			this.markerData = markerData;
			this.pointSet = pointSet;
			this.foundXPositions.Clear();
		}

		public void NextLocalMax()
		{
			if (lastSearch != LastSearch.Max)
				RunMaxSearch();
			NextXPosition();
		}

		public void NextLocalMin()
		{
			if (lastSearch != LastSearch.Min)
				RunMinSearch();
			NextXPosition();
		}

		public void FirstLocalMax()
		{
			RunMaxSearch();
			NextXPosition();
		}

		public void FirstLocalMin()
		{
			RunMinSearch();
			NextXPosition();
		}

		private void NextXPosition()
		{
			// With no results, the marker and the file's changed state are left as they are.
			if (!foundXPositions.Any())
				return;

			graphPage.MarkFileChanged();

			// Results are visited in turn: with three positions the index goes 0, 1, 2 and then
			// back to 0.
			var xPosition = this.foundXPositions[this.nextXPositionIndex];
			this.nextXPositionIndex++;
			if (this.nextXPositionIndex >= this.foundXPositions.Count)
				this.nextXPositionIndex = 0;

			this.uiMarker.Value = xPosition;
			// The marker shows the x value in graph units, while the stored value is converted
			// back to the source unit.
			this.markerData.XValue = graphPage.GraphData.XUnit.ConvertToSourceUnit(xPosition);
			this.graphPage.UpdateMarkerList();
			this.graphPage.InvalidateGraph();
		}

		private void RunMaxSearch()
		{
			foundXPositions.Clear();
			if (!HasValidMarker)
				return;
			var maxValue = pointSet.Points.Select(p => p.Y).Max();
			var minValue = pointSet.Points.Select(p => p.Y).Min();
			// The search threshold is a tenth of the Y range, so Y values from -80 to -20 give 6.
			foundXPositions.AddRange(MinMaxSearch.FindLocalMinMaxPoints(this.pointSet.Points, (maxValue - minValue) * 0.1)
				.Where(point => point.Type == MinMaxSearch.MinMaxPointType.Max)
				.OrderByDescending(point => point.Point.Y)
				.Select(point => point.Point.X));
			this.nextXPositionIndex = 0;
			this.lastSearch = LastSearch.Max;
		}

		private void RunMinSearch()
		{
			foundXPositions.Clear();
			if (!HasValidMarker)
				return;
			var maxValue = pointSet.Points.Select(p => p.Y).Max();
			var minValue = pointSet.Points.Select(p => p.Y).Min();
			this.foundXPositions.AddRange(MinMaxSearch.FindLocalMinMaxPoints(this.pointSet.Points, (maxValue - minValue) * 0.1)
				.Where(point => point.Type == MinMaxSearch.MinMaxPointType.Min)
				.OrderBy(point => point.Point.Y)
				.Select(point => point.Point.X));
			this.nextXPositionIndex = 0;
			this.lastSearch = LastSearch.Min;
		}
	}
}
