/*
 * A chart series that owns a list of StatisticalDataSource wrappers, an optional array of raw
 * series, a DefaultLabelProvider holding the marker, series style and per-point styles, and a
 * point namer. The style properties forward to the label provider instead of keeping their own
 * fields. GetLine and GetBackdrop pick a point's own style when one exists and fall back to the
 * series style. ParentLayer is kept in step by SeriesCollection2's insert, remove and clear hooks.
 */
using System;
using DataDynamics.SharpGraph.Graphics;
using Charting;

namespace Charting2
{
	internal class Series2 : CoreFill
	{
		public DataDynamics.SharpGraph.Graphics.IMouseHandler Renderer
		{
			get {return renderer;}
			set {renderer = value;}
		}

		public bool IsVisible
		{
			get {return isVisible;}
			set {isVisible = value;}
		}


		private DataDynamics.SharpGraph.Graphics.IMouseHandler	renderer;
		private bool	isVisible = true;

		public Series2()
		{
		}

		public Series2(IDataSeries seriesData) 
		{
			// The raw series is wrapped, so everything read through DataSources goes through
			// StatisticalDataSource's null and range checks.
			dataSources.Add(new StatisticalDataSource(seriesData));
		}

		/// <summary>
		/// ¬озвращает или устанавливает коллекцию источников данных дл€ этой серии.
		/// </summary>
		public DataSourceCollection DataSources
		{
			get {return dataSources;}	
		}

		internal DataSourceCollection dataSources = new DataSourceCollection();

		/// <summary>
		/// ¬озвращает или устанавливает дополнительные источники данных дл€ этой серии.
		/// </summary>
		public IDataSeries[] RawDataSources
		{
			get {return rawDataSources;}
			set {rawDataSources = value;}
		}

		private IDataSeries[]	rawDataSources = null;

		/// <summary>
		/// CollectionBase throws ArgumentOutOfRangeException here when the series has no data
		/// sources.
		/// </summary>
		public StatisticalDataSource FirstDataSource
		{
			get {return dataSources[0];}
		}

		/// <summary>
		/// Returns the length of the shortest source; for sources of 12 and 8 points it returns 8.
		/// It returns 0 when there are no sources, instead of int.MaxValue.
		/// </summary>
		public int MinimumPointCount
		{
			get
			{
				if(dataSources.Count == 0)
					return 0;

				int	length = int.MaxValue;
				foreach(StatisticalDataSource dataProvider in dataSources)
					length = Math.Min(length, dataProvider.PointCount);

				return length;
			}
		}

		#region Style properties

		/// <summary>
		/// ¬озвращает или устанавливает стиль данных.
		/// </summary>
		public Marker2 Style
		{
			// The marker lives in dataPoints, so setting Style changes what DataPoints.Marker
			// returns.
			get {return dataPoints.Marker;}
			set {dataPoints.Marker = value;}
		}
		private DefaultLabelProvider	dataPoints = new DefaultLabelProvider();	

		public DefaultLabelProvider DataPoints
		{
			get {return this.dataPoints;}
		}

		public IPointNamer CurveFitter
		{
			get {return curveFitter;}
			set {curveFitter = value;}
		}
		private IPointNamer	curveFitter = new PointNameProvider();


		/// <summary>
		/// ¬озвращает или устанавливает стиль серии.
		/// </summary>
		public StyleBase LabelSettings
		{
			// LabelSettings is the label provider's series style, and LabelVisible and LabelText
			// read and write its Visible and Name.
			get {return dataPoints.SeriesStyle;}
			set {dataPoints.SeriesStyle = value;}
		}

		public bool LabelVisible
		{
			get {return LabelSettings.Visible;}
			set {LabelSettings.Visible = value;}
		}

		public string LabelText
		{
			get {return LabelSettings.Name;}
			set {LabelSettings.Name = value;}
		}

		#endregion

		#region Misc service properties

		internal ChartLayer ParentLayer
		{
			get {return parentLayer;}
			set {parentLayer = value;}
		}
		private ChartLayer parentLayer = null;
		#endregion

		/// <summary>
		/// ¬ыдает стиль линии дл€ указанной точки. ≈сли стиль линии у точки не указан, вернет null.
		/// </summary>
		public Line GetLine(int pointIndex)
		{
			// A point's own style wins only if DataPoints reports one for that index; either style
			// is cast with "as", so a style that is not a LineStyle gives null, just like a style
			// with no SecondaryLine.
			LineStyle	pointStyle = ((DataPoints != null && DataPoints.HasPointSeriesStyle(pointIndex)) ? DataPoints[pointIndex].SeriesStyle as LineStyle : this.LabelSettings as LineStyle);
			if(pointStyle != null)
				if(pointStyle.SecondaryLine != null)
					return pointStyle.SecondaryLine;

			return null;
		}

		public Backdrop GetBackdrop(int pointIndex, System.Drawing.RectangleF rectangleToFeet, bool invertY)
		{
			// The same per-point or series style lookup as GetLine is used, and a style that is
			// not a LineStyle, or has no Fill, yields null.
			LineStyle	pointStyle = (DataPoints != null && DataPoints.HasPointSeriesStyle(pointIndex)) ? DataPoints[pointIndex].SeriesStyle as LineStyle : LabelSettings as LineStyle;
			if(pointStyle != null)
			{
				if(pointStyle.Fill != null)
				{
					Backdrop	bkd = pointStyle.Fill.Backdrop;
					if(bkd != null)
					{
						// The returned backdrop has its Y inversion set and is fitted to the given
						// rectangle before the caller receives it; a null Backdrop is passed back
						// as null.
						bkd.IsInvertedY = invertY;
						bkd.FitToRectangle(rectangleToFeet);
					}
					return bkd;
				}
			}
			return null;
		}
	}
}
