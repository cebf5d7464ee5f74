/*
 * Holds everything one graph trace needs to draw: point sets, markers, limit lines, captions, axis
 * labels and label formatters, plus the X and Y data bounds. The update methods scan all points to
 * refresh those bounds, and CurrentDisplayRange turns the stored bounds and a pixel size into a
 * DisplayRange. Copy produces an independent duplicate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Eto.Drawing;
namespace GraphComponent
{
	public class TraceData
	{
        #region Constructor

        /// <summary>
        /// Lists start empty, so the range updates fall back to zeros until points are added; the
        /// two label formatters are left unset.
        /// </summary>
        public TraceData()
		{
			PointSets = new List<PointSet>();
			Markers = new List<Marker> ();
			LimitLines = new List<LimitLine> ();

			XLabels = new XAxisLabelsList ();
			YLabels = new YAxisLabelsList();

			Caption = "";
			YAxisCaption = "";
			XAxisCaption = "";

		}

        #endregion

        #region Properties

        public IList<PointSet> PointSets
		{
			get;
			set;
		}

		public IList<Marker> Markers
		{
			get;
			set;
		}

		public IList<LimitLine> LimitLines {
			get;
			set;
		}

		/// <summary>
		/// The update methods write the range fields directly; each keeps its value until an update
		/// method or setter changes it.
		/// </summary>
		double dataRangeXMin;
		public double DataRangeXMin
        {
			get { return dataRangeXMin; }
			set { dataRangeXMin = value; }
        }

		double dataRangeYMin;
		public double DataRangeYMin
		{
			get { return dataRangeYMin; }
			set { dataRangeYMin = value; }
		}

		double dataRangeXMax;
		public double DataRangeXMax
		{
			get { return dataRangeXMax; }
			set { dataRangeXMax = value; }
		}

		double dataRangeYMax;
		public double DataRangeYMax
		{
			get { return dataRangeYMax; }
			set { dataRangeYMax = value; }
		}

		public string Caption{get;set;}

		public string YAxisCaption{get;set;}

		public string XAxisCaption{get;set;}

		public IXAxisLabels XLabels{ get; set; }

		public IYAxisLabels YLabels{ get; set; }

		public ILabelFormatter XLabelFormatter
        {
			get;
			set;
        }

		public ILabelFormatter YLabelFormatter
		{
			get;
			set;
		}

        #endregion

        #region Methods

        /// <summary>
        /// Flattens every point of every set and takes the minimum and maximum of X and Y, one pass
        /// each. For example, points (1,5) and (3,-2) give X 1..3 and Y -2..5.
        /// </summary>
        public void UpdateDataRangeValues()
		{
			try 
			{
				dataRangeXMin = PointSets.SelectMany (pointSet => pointSet.Points).Min (point => point.X);
				dataRangeYMin = PointSets.SelectMany (pointSet => pointSet.Points).Min (point => point.Y);

				dataRangeXMax = PointSets.SelectMany (pointSet => pointSet.Points).Max (point => point.X);
				dataRangeYMax = PointSets.SelectMany (pointSet => pointSet.Points).Max (point => point.Y);
			}
			catch (InvalidOperationException) 
			{
				// Min and Max throw when there are no points at all, so an empty trace gets 0..0
				// on both axes.
				dataRangeXMin = 0;
				dataRangeYMin = 0;

				dataRangeXMax = 0;
				dataRangeYMax = 0;

			}
		}
		/// <summary>
		/// Refreshes only the X bounds and resets them to 0..0 when there are no points; the Y
		/// bounds are left untouched.
		/// </summary>
		public void UpdateDataRangeValuesX()
		{
			try 
			{
				dataRangeXMin = PointSets.SelectMany (pointSet => pointSet.Points).Min (point => point.X);
				dataRangeXMax = PointSets.SelectMany (pointSet => pointSet.Points).Max (point => point.X);
			}
			catch (InvalidOperationException) 
			{
				dataRangeXMin = 0;
				dataRangeXMax = 0;

			}
		}
		/// <summary>
		/// Y counterpart of the X update: the X bounds are left untouched.
		/// </summary>
		public void UpdateDataRangeValuesY()
		{
			try 
			{
				dataRangeYMin = PointSets.SelectMany (pointSet => pointSet.Points).Min (point => point.Y);
				dataRangeYMax = PointSets.SelectMany (pointSet => pointSet.Points).Max (point => point.Y);
			}
			catch (InvalidOperationException) 
			{
				dataRangeYMin = 0;
				dataRangeYMax = 0;

			}
		}

		/// <summary>
		/// Uses the stored bounds, passed max before min, so run an update method first if points
		/// have changed.
		/// </summary>
		public DisplayRange CurrentDisplayRange(Size size)
		{
			return new DisplayRange
                (size, DataRangeXMax,DataRangeXMin,DataRangeYMax,DataRangeYMin);
				

		}
		/// <summary>
		/// Copies each list element, each label list and each formatter through its own Copy, and
		/// copies the bounds as stored. Both formatters must be assigned first, since the
		/// constructor leaves them null.
		/// </summary>
		public TraceData Copy()
		{
			return new TraceData() {
				PointSets = PointSets.Select (pointSet => pointSet.Copy()).ToList (),
				Markers = Markers.Select (marker => marker.Copy()).ToList (),
				LimitLines = LimitLines.Select (limitLine => limitLine.Copy()).ToList (),
				DataRangeXMax = DataRangeXMax,
				DataRangeXMin = DataRangeXMin,
				DataRangeYMax = DataRangeYMax,
				DataRangeYMin = DataRangeYMin,
				Caption = Caption,
				YAxisCaption = YAxisCaption,
				XAxisCaption = XAxisCaption,
				XLabels = XLabels.Copy(),
				YLabels = YLabels.Copy(),
				XLabelFormatter = XLabelFormatter.Copy(),
				YLabelFormatter = YLabelFormatter.Copy()
			};
		}

        #endregion

    }
}
