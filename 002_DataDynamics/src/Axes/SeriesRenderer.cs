/*
 * Base class for series renderers. Subclasses supply Draw and SeriesIndex, and may override
 * visibility filtering, legend creation and the axis-to-series mapping. Marker positions for one
 * draw pass live in the shared markerPointGrid. RenderMarkerGrid fills that grid from a
 * rectangular array, draws the markers of each visible series through DrawMarkers and
 * DrawMarkerLayer, and then clears the grid. CreateLegendItemsFor builds legend rows either from
 * per-point styles or from the series as a whole.
 */
namespace Axes
{
	using System;
	using System.Collections;
	using System.Drawing;
	using Charting;
	using Charting2;
	using DataDynamics.SharpGraph.Graphics;

	internal abstract class SeriesRenderer
	{
		/// <summary>
		/// Rows follow the order of the visible series in chartLayer.DataSets, and columns are
		/// point offsets from the first shown point. The grid is null until AllocateMarkerPoints
		/// runs and again after ClearMarkerPoints.
		/// </summary>
		protected PointF[][] markerPointGrid = null;

		protected SeriesRenderer()
		{
		}

		public abstract void Draw(Device device, ChartLayer chartLayer);

		public abstract int SeriesIndex(AxisPosition idx);

		public virtual IEnumerable GetFilteredSeriesColl(IEnumerable seriesCollection)
		{
			ArrayList list = new ArrayList();
			// The foreach casts each element to Series2, so the collection must hold only Series2.
			// Invisible series are skipped and the input order is kept.
			foreach (Series2 series in seriesCollection)
			{
				if (series.IsVisible)
					list.Add(series);
			}
			return list;
		}

		public virtual LegendEntry2[] CreateLegendItems(Series2 seriesView)
		{
			return null;
		}

		public virtual int[] SeriesIndexA(AxisPosition idx)
		{
			// A negative index means no series, so this returns null instead of an array.
			// Otherwise it wraps the index in a one-element array.
			int index = SeriesIndex(idx);
			if (index >= 0)
				return new int[] {index};
			return null;
		}

		public virtual bool UseCustomLegend
		{
			get {return false;}
		}

		protected void AllocateMarkerPoints(int seriesCount, int pointCount)
		{
			// Any earlier grid is replaced. Every cell starts as PointF.Empty, which
			// DrawSeriesMarkers treats as no marker.
			markerPointGrid = new PointF[seriesCount][];
			for (int i = 0; i < seriesCount; i++)
				markerPointGrid[i] = new PointF[pointCount];
		}

		protected void ClearMarkerPoints()
		{
			markerPointGrid = null;
		}

		protected void SetMarkerPoint(int seriesNo, int pointNo, PointF pos)
		{
			markerPointGrid[seriesNo][pointNo] = pos;
		}

		protected void DrawSeriesMarkers(Device device, ChartLayer chartLayer, Series2 sv, PointF[] markerPoints)
		{
			// When the X axis is an AxisLayer, its minimum, truncated to int and clamped at 0, is
			// the first point shown. Example: minimum 3.7 with 10 points and 20 marker slots gives
			// first 3 and count min(20, 7) = 7. If first is past the last point, count is negative
			// and nothing is drawn.
			int first = chartLayer.AxisX is AxisLayer ? (int)chartLayer.AxisX.MinimumValue : 0;
			first = Math.Max(0, first);
			int count = Math.Min(markerPoints.Length, sv.FirstDataSource.PointCount - first);
			for (int i = 0; i < count; i++)
			{
				// A marker set on the point wins; otherwise the series Style is used.
				Marker2 marker = sv.DataPoints[first + i].Marker;
				if (marker == null)
					marker = sv.Style;

				if (marker != null && markerPoints[i] != PointF.Empty)
				{
					// Label text is clipped to a rectangle the size of the two axis lengths.
					marker.Label.ClipBounds = new RectangleF(0f, 0f, chartLayer.AxisX.Length, chartLayer.AxisY.Length);
					using (new ChartUtilities.DrawScope(sv.Renderer, device, first + i))
					{
						marker.Fill.Backdrop.IsInvertedY = true;
						marker.Draw(device, markerPoints[i], chartLayer.FormatLabel(sv, first + i, marker.Label.Text));
					}
				}
			}
		}

		protected void DrawMarkerLayer(Device device, ChartLayer chartLayer, PointF[][] pointArrayArray)
		{
			int index = 0;
			// The row index advances only for visible series, so pointArrayArray needs one row per
			// visible series, in the same order.
			foreach (Series2 series in chartLayer.DataSets)
			{
				if (series.IsVisible)
					DrawSeriesMarkers(device, chartLayer, series, pointArrayArray[index++]);
			}
		}

		protected void DrawMarkers(Device device, ChartLayer chartLayer)
		{
			// With no grid allocated, nothing is drawn.
			if (markerPointGrid == null)
				return;
			DrawMarkerLayer(device, chartLayer, markerPointGrid);
		}

		protected void RenderMarkerGrid(Device device, PointF[,] markerPoints, ChartLayer chartLayer)
		{
			// Each cell is copied on its own, so the reverse loop order does not change the
			// result. The grid is cleared after drawing so no stale points remain for a later
			// pass.
			AllocateMarkerPoints(markerPoints.GetLength(0), markerPoints.GetLength(1));
			for (int i = markerPoints.GetLength(0) - 1; i >= 0; i--)
			{
				for (int j = markerPoints.GetLength(1) - 1; j >= 0; j--)
					markerPointGrid[i][j] = markerPoints[i, j];
			}
			DrawMarkers(device, chartLayer);
			ClearMarkerPoints();
		}

		protected LegendEntry2[] CreateLegendItemsFor(Series2 seriesView, ScaleKind legendMarkerShape)
		{
			ArrayList items = new ArrayList();
			// The styles table maps point indices to LegendEntry objects. Its keys are sorted so
			// legend rows follow point order, and rows whose resolved text is empty are left out.
			// With no per-point styles, a single row describes the whole series.
			Hashtable styles = LegendItemView.GetPointStyles(seriesView);
			if (styles.Count > 0)
			{
				int[] indices = new int[styles.Count];
				styles.Keys.CopyTo(indices, 0);
				Array.Sort(indices);
				foreach (int index in indices)
				{
					LegendEntry entry = styles[index] as LegendEntry;
					string text = LegendItemView.ResolveLabelText(seriesView, entry.SeriesStyle as Charting2.LineStyle, index);
					if (text.Length != 0)
						items.Add(new LegendItemView(legendMarkerShape, entry.SeriesStyle as Charting2.LineStyle, text, entry.Marker));
				}
			}
			else
			{
				items.Add(new LegendItemView(legendMarkerShape, seriesView, seriesView.LabelText));
			}
			return items.ToArray(typeof(LegendEntry2)) as LegendEntry2[];
		}
	}
}
