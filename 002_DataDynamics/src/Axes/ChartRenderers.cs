/*
 * Draws a chart layer's series as bars, lines, curves, ribbons, areas, doughnut rings, bubbles and
 * price glyphs through one base class. Its subclasses only choose a Family, a depth flag, a
 * stacking mode, XY mode and how many Y sources a point has. Draw collects the filtered series and
 * sizes per-point running sums (positive stack, negative stack, absolute total) to the longest
 * series. It then draws the series in order by Kind. GetRange advances those stack sums, so
 * reading a point's range twice in one draw would stack it twice. Points reach device coordinates
 * through the layer's axes. Every shape goes through Draw with its point index so that hit-testing
 * reaches the series' renderer. Marker points are recorded while shapes are drawn, and the markers
 * are drawn and cleared afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using Charting;
using Charting2;
using DataDynamics.SharpGraph.Graphics;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace Axes
{
	/// <summary>
	/// Draws the series of a layer on the plane of its axes: x from the X axis (the point's slot on
	/// a category axis, the first source on an XY chart), y from the Y axis. Bars, lines and
	/// areas stack (Stacking 1) or stack to 100 percent (Stacking 2) the series of the layer.
	/// </summary>
	internal abstract class CoreClusteredRenderer : SeriesRenderer, IScalable, IRangeCalculator, IPointMapper
	{
		/// <summary>
		/// Used only for unstacked bars, which it places side by side.
		/// </summary>
		private bool m_isClustered;
		/// <summary>
		/// The default of 0.3 leaves bars 70 % of their slot.
		/// </summary>
		private float m_gap = 0.3f;
		/// <summary>
		/// In XY mode, X comes from data source 0 and the Y sources move up by one.
		/// </summary>
		protected bool IsXY;
		/// <summary>
		/// 0: no stacking, 1: stacked, 2: stacked to 100 %.
		/// </summary>
		protected int Stacking;
		/// <summary>
		/// Number of consecutive Y sources per point: 2 for bubbles and high-low, 4 for
		/// open-high-low-close and candlesticks.
		/// </summary>
		protected int YCount = 1;
		protected ChartLayer Layer;
		protected Device Device;
		/// <summary>
		/// Indexed by point and rebuilt on each Draw.
		/// </summary>
		private double[] m_positive, m_negative, m_totals;

		public bool IsClustered
		{
			get { return m_isClustered; }
			set { m_isClustered = value; }
		}

		/// <summary>
		/// The share of a category slot left empty beside its bars.
		/// </summary>
		public float Scale
		{
			get { return m_gap; }
			set { m_gap = value; }
		}

		public override int SeriesIndex(AxisPosition idx)
		{
			// Source layout: X at 0 in XY mode, then YCount Y sources, then the rest. Example: an
			// XY bubble chart has X at 0, Y at 1, HX at 2, and every other position at 3.
			int first = IsXY ? 1 : 0;
			switch (idx)
			{
				case AxisPosition.X: return IsXY ? 0 : -1;
				case AxisPosition.Y: case AxisPosition.Value: return first;
				case AxisPosition.HX: return YCount > 1 ? first + 1 : -1;
				default: return first + YCount;
			}
		}

		/// <summary>
		/// The Y axis covers every Y value of the series (high, low, open and close of a price).
		/// </summary>
		public override int[] SeriesIndexA(AxisPosition idx)
		{
			// Bubbles are left out because their second value is the bubble size, not a Y
			// position.
			if (idx != AxisPosition.Y || YCount == 1 || this is BubbleRenderer)
				return base.SeriesIndexA(idx);
			int[] indices = new int[YCount];
			for (int i = 0; i < YCount; i++)
				indices[i] = SeriesIndex(AxisPosition.Y) + i;
			return indices;
		}

		public void CalcMinMaxValue(IDataSeries dataProvider, out double minValue, out double maxValue)
		{
			if (Stacking == 2)
			{
				// The view adds 1 % to the top of the range, which then ends at 100.
				minValue = 0;
				// 99.0099… × 1.01 = 100.
				maxValue = 100 / 1.01;
			}
			else
				((StatisticalDataSource)dataProvider).GetMinMax(out minValue, out maxValue);
		}

		public override LegendEntry2[] CreateLegendItems(Series2 seriesView)
		{
			if (Kind == Family.Ohlc || Kind == Family.HiLo)
				return new LegendEntry2[] {new OhlcLegendItem(seriesView, Kind == Family.Ohlc)};
			if (Kind == Family.Candle)
				return new LegendEntry2[] {new CandlestickLegendItem(seriesView)};
			// Area and ribbon get an area swatch; line, curve and scatter get a line; bar,
			// doughnut and bubble get a bar.
			return CreateLegendItemsFor(seriesView, Kind == Family.Area || Kind == Family.Ribbon ? ScaleKind.Area : Kind != Family.Bar && Kind <= Family.Scatter ? ScaleKind.Line : ScaleKind.Bar);
		}

		public override void Draw(Device device, ChartLayer chartLayer)
		{
			Layer = chartLayer;
			Device = device;
			ArrayList series = new ArrayList((ICollection)GetFilteredSeriesColl(chartLayer.DataSets));
			int count = 0;
			foreach (Series2 sv in series)
				count = Math.Max(count, sv.MinimumPointCount);
			m_positive = new double[count];
			m_negative = new double[count];
			m_totals = new double[count];
			// Absolute values are summed per point, with NaN skipped, for percent stacking.
			// Example: values 30, -10 and 60 give a total of 100.
			foreach (Series2 sv in series)
				for (int i = 0; i < sv.MinimumPointCount; i++)
					if (!double.IsNaN(Value(sv, i)))
						m_totals[i] += Math.Abs(Value(sv, i));
			// Marker storage is sized as series × points before anything is drawn.
			AllocateMarkerPoints(series.Count, count);
			for (int s = 0; s < series.Count; s++)
				DrawSeries((Series2)series[s], s, series.Count);
			DrawMarkers(device, chartLayer);
			ClearMarkerPoints();
		}

		protected enum Family { Bar, Line, Curve, Ribbon, Scatter, Area, Doughnut, Bubble, HiLo, Ohlc, Candle }

		protected Family Kind;
		protected bool Is3D;

		protected void Set(Family kind, bool is3D, int stacking)
		{
			Kind = kind;
			Is3D = is3D;
			Stacking = stacking;
		}

		private void DrawSeries(Series2 sv, int index, int count)
		{
			switch (Kind)
			{
				case Family.Bar:
					DrawBars(sv, index, count);
					break;
				case Family.Area:
					DrawArea(sv, index);
					break;
				case Family.Doughnut:
					DrawDoughnut(sv, index, count);
					break;
				case Family.Bubble:
				case Family.HiLo:
				case Family.Ohlc:
				case Family.Candle:
					for (int i = 0; i < sv.MinimumPointCount; i++)
						if (!double.IsNaN(Value(sv, i)))
							DrawGlyph(sv, index, i);
					break;
				default:
					DrawLine(sv, index);
					break;
			}
		}

		/// <summary>
		/// Bars from the base line (or the stack below) to the value: side by side when clustered,
		/// one behind another in depth rows otherwise; boxes when the view has depth.
		/// </summary>
		private void DrawBars(Series2 sv, int index, int count)
		{
			// Example: a slot 40 wide with Scale 0.3 gives bars 28 wide.
			float slot = SlotWidth * (1 - Scale);
			bool sideBySide = IsClustered && Stacking == 0;
			SliceStyle slice = sv.LabelSettings as SliceStyle;
			float depth = Is3D ? Depth * 0.5f * (slice != null ? slice.Length / 100f : 1f) : 0;
			// Side-by-side and stacked bars use the full depth; otherwise each series gets its own
			// row. Example: depth 20 with 4 series gives rows 5 deep.
			float row = sideBySide || Stacking != 0 ? depth : depth / count;
			for (int i = 0; i < sv.MinimumPointCount; i++)
			{
				if (double.IsNaN(Value(sv, i)))
					continue;
				double bottom, top;
				GetRange(sv, i, out bottom, out top);
				// Side by side, 28 is shared as 7 per series, and each series moves right by index
				// × 7.
				float width = sideBySide ? slot / count : slot;
				float left = X(sv, i) - slot / 2 + (sideBySide ? index * width : 0);
				float y0 = Y(bottom), y1 = Y(top);
				// The smaller Y is the top and the height is absolute, whichever way the Y axis
				// maps.
				RectangleF rect = new RectangleF(left, Math.Min(y0, y1), width, Math.Abs(y1 - y0));
				SetMarkerPoint(index, i, new PointF(left + width / 2, y1));
				Backdrop fill = sv.GetBackdrop(i, rect, true);
				// A bar of zero height is drawn as a flat rectangle, not a box.
				if (depth > 0 && rect.Height > 0)
				{
					Shapes.BackdropBox box = new Shapes.BackdropBox(sv.GetLine(i), fill, rect);
					box.Depth = row;
					// Example: count 4, row 5, depth 20 gives offset 5 for series 0 and -10 for
					// series 3. Rows of full depth get -10, which centres them.
					box.Offset = (row < depth ? (count - 1 - index) * row : 0) - depth / 2;
					Draw(sv, i, box);
				}
				else
					Draw(sv, i, new Shapes.Rectangle(sv.GetLine(i), fill, rect));
			}
		}

		private void DrawLine(Series2 sv, int index)
		{
			PointF[] points = Points(sv, index);
			// A line needs two points. Scatter draws no line; Points has already set its markers.
			if (points.Length < 2 || Kind == Family.Scatter)
				return;
			Line line = sv.GetLine(0);
			if (Kind == Family.Curve)
				Draw(sv, -1, new Shapes.Curve(line, points));
			else if (Kind == Family.Ribbon)
			{
				ArrowStyle style = sv.LabelSettings as ArrowStyle;
				// Expects the series' LabelSettings to be an ArrowStyle, whose width and length
				// give the ribbon's width and thickness.
				Shapes.Line3d ribbon = new Shapes.Line3d(style.Arrow != null ? style.Arrow.Backdrop : null, line, style.ArrowWidth, points);
				ribbon.Thickness = style.ArrowLength;
				Draw(sv, -1, ribbon);
			}
			else
				for (int i = 1; i < points.Length; i++)
					Draw(sv, i - 1, new Shapes.Line(line, points[i - 1], points[i]));
		}

		/// <summary>
		/// The polygon between the values and the base line (or the stack below).
		/// </summary>
		private void DrawArea(Series2 sv, int index)
		{
			ArrayList tops = new ArrayList(), bottoms = new ArrayList();
			for (int i = 0; i < sv.MinimumPointCount; i++)
			{
				if (double.IsNaN(Value(sv, i)))
					continue;
				double bottom, top;
				GetRange(sv, i, out bottom, out top);
				PointF p = new PointF(X(sv, i), Y(top));
				SetMarkerPoint(index, i, p);
				tops.Add(p);
				// Inserting each bottom at the front reverses the bottoms, so appending them to
				// the tops closes the outline back along the base.
				bottoms.Insert(0, new PointF(p.X, Y(bottom)));
			}
			if (tops.Count < 2)
				return;
			Backdrop fill = sv.GetBackdrop(0, Device.GetBoundingRectangle((PointF[])tops.ToArray(typeof(PointF))), true);
			// In depth the top of the area is a ribbon going back from its face.
			if (Is3D && Depth > 0)
				Draw(sv, -1, new Shapes.Line3d(fill, sv.GetLine(0), Depth * 0.5f, (PointF[])tops.ToArray(typeof(PointF))));
			tops.AddRange(bottoms);
			Shapes.PolyLine area = new Shapes.PolyLine((PointF[])tops.ToArray(typeof(PointF)));
			area.IsClosed = true;
			area.LineStyle = sv.GetLine(0);
			// The fill is fitted again to the whole polygon, base included.
			fill.FitToRectangle(Device.GetBoundingRectangle(area.Points));
			area.FillStyle = fill;
			Draw(sv, -1, area);
		}

		/// <summary>
		/// A ring per series around the middle of the area, a sector per point.
		/// </summary>
		private void DrawDoughnut(Series2 sv, int index, int count)
		{
			LineSeriesStyle style = sv.LabelSettings as LineSeriesStyle;
			// The hole ratio comes from Opacity, the start angle from Rotation, and the pull-out
			// from Brightness times the ring width.
			float hole = style != null ? style.Opacity : 0;
			PointF center = new PointF(Layer.AxisX.StartOffset + Layer.AxisX.Length / 2, Layer.AxisY.StartOffset + Layer.AxisY.Length / 2);
			// The radius is 45 % of the shorter axis.
			float radius = Math.Min(Math.Abs(Layer.AxisX.Length), Math.Abs(Layer.AxisY.Length)) * 0.45f;
			// Example: radius 100, hole 0.5 and 2 series give rings 25 wide. Series 0 spans 100 to
			// 75 and series 1 spans 75 to 50.
			float ring = radius * (1 - hole) / count;
			float outer = radius - index * ring;
			double total = sv.DataSources[SeriesIndex(AxisPosition.Y)].Aggregate(MarkerShape.positiveSum);
			double angle = style != null ? style.Rotation : 0;
			for (int i = 0; i < sv.MinimumPointCount; i++)
			{
				double v = Value(sv, i);
				// Points that are NaN or not positive, and series whose positive sum is not
				// positive, draw no sector.
				if (double.IsNaN(v) || v <= 0 || total <= 0)
					continue;
				// Sweeps are in radians: 25 of a total of 100 gives π/2.
				float sweep = (float)(2 * Math.PI * v / total);
				float explode = style != null ? style.Brightness * ring : 0;
				double middle = angle + sweep / 2;
				PointF at = new PointF(center.X + explode * (float)Math.Cos(middle), center.Y + explode * (float)Math.Sin(middle));
				Backdrop fill = sv.GetBackdrop(i, new RectangleF(center.X - outer, center.Y - outer, 2 * outer, 2 * outer), true);
				Shapes.Sector sector;
				if (Is3D && Depth > 0)
				{
					// In depth a slice is a flat piece of a cylinder lying in the middle of the
					// depth, its ring in the plane of the floor.
					Shapes.Cone cone = new Shapes.Cone(fill, sv.GetLine(i));
					cone.Center = new PointF(at.X, Depth / 2);
					cone.BottomY = at.Y - ring / 4;
					cone.Height = ring / 2;
					// Example: (100 − 25) / 100 = 0.75.
					cone.InnerRatio = (outer - ring) / outer;
					sector = cone;
				}
				else
				{
					sector = new Shapes.Sector(fill, sv.GetLine(i));
					sector.Center = at;
					sector.InnerRX = sector.InnerRY = outer - ring;
				}
				sector.OuterRX = sector.OuterRY = outer;
				sector.StartAngle = (float)angle;
				sector.SweepAngle = sweep;
				// The marker sits halfway across the ring along the sector's middle angle.
				SetMarkerPoint(index, i, new PointF(at.X + (outer - ring / 2) * (float)Math.Cos(middle), at.Y + (outer - ring / 2) * (float)Math.Sin(middle)));
				Draw(sv, i, sector);
				angle += sweep;
			}
		}

		/// <summary>
		/// Bubbles sized by their second value; high-low lines, open-high-low-close marks and
		/// candlesticks from their four values.
		/// </summary>
		private void DrawGlyph(Series2 sv, int index, int i)
		{
			float x = X(sv, i), y = Y(Value(sv, i));
			SetMarkerPoint(index, i, new PointF(x, y));
			if (Kind == Family.Bubble)
			{
				BubbleSeriesStyle style = sv.LabelSettings as BubbleSeriesStyle;
				double max = 0;
				foreach (Series2 other in Layer.DataSets)
					for (int j = 0; j < other.MinimumPointCount; j++)
						max = Math.Max(max, Math.Abs(Value(other, j, 1)));
				// The radius grows with the square root of the second value's share of the largest
				// such value across all the layer's series. Example: shorter axis 400, size 0.25,
				// value 25 and largest value 100 give 400 / 2 × 0.25 × 0.5 = 25.
				float r = (float)(Math.Min(Math.Abs(Layer.AxisX.Length), Math.Abs(Layer.AxisY.Length)) / 2 * (style != null ? style.Size : 0.25f) * Math.Sqrt(max > 0 ? Math.Abs(Value(sv, i, 1)) / max : 0));
				Shapes.Sector bubble = new Shapes.Sector(sv.GetBackdrop(i, new RectangleF(x - r, y - r, 2 * r, 2 * r), true), sv.GetLine(i));
				bubble.Center = new PointF(x, y);
				bubble.OuterRX = bubble.OuterRY = r;
				bubble.SweepAngle = (float)(2 * Math.PI);
				Draw(sv, i, bubble);
			}
			else if (Kind == Family.Ohlc || Kind == Family.HiLo)
			{
				// A high-low line has no open and close ticks: the glyph leaves out those at 0.
				OhlcGlyph glyph = new OhlcGlyph();
				glyph.Style = sv.LabelSettings as WallStyle;
				glyph.SetPosition(x, y, Y(Value(sv, i, 1)), Kind == Family.Ohlc ? Y(Value(sv, i, 2)) : 0, Kind == Family.Ohlc ? Y(Value(sv, i, 3)) : 0);
				Draw(sv, i, glyph);
			}
			else
			{
				CandlestickGlyph glyph = new CandlestickGlyph();
				glyph.Style = sv.LabelSettings as GridStyle;
				glyph.SetPosition(x, y, Y(Value(sv, i, 1)), Y(Value(sv, i, 2)), Y(Value(sv, i, 3)));
				Draw(sv, i, glyph);
			}
		}

		protected double Value(Series2 sv, int i)
		{
			return sv.DataSources[SeriesIndex(AxisPosition.Y)][i];
		}

		protected double Value(Series2 sv, int i, int y)
		{
			// y counts from the first Y source: 1 is the second value.
			return sv.DataSources[SeriesIndex(AxisPosition.Y) + y][i];
		}

		/// <summary>
		/// The base and top of the point's value: stacked on the series before it when stacking.
		/// </summary>
		protected void GetRange(Series2 sv, int i, out double bottom, out double top)
		{
			double v = Value(sv, i);
			bottom = 0;
			if (Stacking == 2)
				v = m_totals[i] == 0 ? 0 : v * 100 / m_totals[i];
			if (Stacking != 0)
			{
				// Positive values stack on the positive sum and negative values on the negative
				// one, and the chosen sum then grows by v.
				bottom = v >= 0 ? m_positive[i] : m_negative[i];
				if (v >= 0)
					m_positive[i] += v;
				else
					m_negative[i] += v;
			}
			top = bottom + v;
		}

		protected float X(Series2 sv, int i)
		{
			// Category point i maps to i + 0.5, the middle of its slot.
			return Layer.AxisX.ToWorldFromValue(IsXY ? sv.DataSources[0][i] : i + 0.5);
		}

		protected float Y(double value)
		{
			return Layer.AxisY.ToWorldFromValue(value);
		}

		protected float SlotWidth
		{
			// The device width of one X-axis unit, which is one category slot.
			get { return Math.Abs(Layer.AxisX.ToWorldFromValue(1) - Layer.AxisX.ToWorldFromValue(0)); }
		}

		/// <summary>
		/// The points of the series that have a value, with their marker positions set.
		/// </summary>
		protected PointF[] Points(Series2 sv, int index)
		{
			ArrayList points = new ArrayList();
			for (int i = 0; i < sv.MinimumPointCount; i++)
			{
				if (double.IsNaN(Value(sv, i)))
					continue;
				double bottom, top;
				GetRange(sv, i, out bottom, out top);
				PointF p = new PointF(X(sv, i), Y(top));
				SetMarkerPoint(index, i, p);
				points.Add(p);
			}
			return (PointF[])points.ToArray(typeof(PointF));
		}

		/// <summary>
		/// Draws a shape of the point; the series' mouse handler gets the point and its values
		/// where the mouse is.
		/// </summary>
		protected void Draw(Series2 sv, int pointIndex, Shapes.Shape shape)
		{
			shape.MouseHandler = sv.Renderer;
			// A point index of -1 marks a shape that covers the whole series.
			shape.HitParams = new DrawParams(pointIndex, this);
			Device.Draw(shape);
		}

		Point2d IPointMapper.devicePointsToUserPoints(Point2d devicePoints)
		{
			// X is mapped through the X axis and Y through the Y axis.
			return new Point2d(((IPointMapper)Layer.AxisX).devicePointsToUserPoints(devicePoints).X, ((IPointMapper)Layer.AxisY).devicePointsToUserPoints(devicePoints).Y);
		}

		protected float Depth
		{
			get { return Layer.DrawScaleFactor; }
		}
	}

	/// <summary>
	/// Base of the renderers that stack the values of their series.
	/// </summary>
	internal abstract class StackedSeries : CoreClusteredRenderer
	{
	}

	/// <summary>
	/// The subclasses only set configuration; the horizontal renderers use their base class's
	/// settings as they are.
	/// </summary>
	internal class Bar2DRenderer : CoreClusteredRenderer { public Bar2DRenderer() { Set(Family.Bar, false, 0); } }
	internal class ClusteredBarRenderer : Bar2DRenderer { }
	internal class HorizontalBarRenderer : Bar2DRenderer { }
	internal class Bar3DRenderer : CoreClusteredRenderer { public Bar3DRenderer() { Set(Family.Bar, true, 0); } }
	internal class HorizontalBar3DRenderer : Bar3DRenderer { }
	internal class StackedBarRenderer : StackedSeries { public StackedBarRenderer() { Set(Family.Bar, false, 1); } }
	internal class StackedBar3DRenderer : StackedSeries { public StackedBar3DRenderer() { Set(Family.Bar, true, 1); } }
	internal class StackedBar100PctRenderer : CoreClusteredRenderer { public StackedBar100PctRenderer() { Set(Family.Bar, false, 2); } }
	internal class StackedBar3D100PctRenderer : CoreClusteredRenderer { public StackedBar3D100PctRenderer() { Set(Family.Bar, true, 2); } }
	internal class LineRenderer : CoreClusteredRenderer { public LineRenderer() { Set(Family.Line, false, 0); } }
	internal class Line3DRenderer : CoreClusteredRenderer { public Line3DRenderer() { Set(Family.Ribbon, true, 0); } }
	internal class BezierRenderer : CoreClusteredRenderer { public BezierRenderer() { Set(Family.Curve, false, 0); } }
	internal class LineXYRenderer : CoreClusteredRenderer { public LineXYRenderer() { Set(Family.Line, false, 0); IsXY = true; } }
	internal class PlotXYRenderer : LineXYRenderer { }
	internal class ScatterRenderer : CoreClusteredRenderer { public ScatterRenderer() { Set(Family.Scatter, false, 0); IsXY = true; } }
	internal class AreaRenderer : CoreClusteredRenderer { public AreaRenderer() { Set(Family.Area, false, 0); } }
	internal class Area3DRenderer : CoreClusteredRenderer { public Area3DRenderer() { Set(Family.Area, true, 0); } }
	internal class StackedAreaRenderer : StackedSeries { public StackedAreaRenderer() { Set(Family.Area, false, 1); } }
	internal class StackedArea100PctRenderer : CoreClusteredRenderer { public StackedArea100PctRenderer() { Set(Family.Area, false, 2); } }
	internal class DoughnutRenderer : CoreClusteredRenderer { public DoughnutRenderer() { Set(Family.Doughnut, false, 0); } }
	internal class Doughnut3DRenderer : CoreClusteredRenderer { public Doughnut3DRenderer() { Set(Family.Doughnut, true, 0); } }
	internal class BubbleRenderer : CoreClusteredRenderer { public BubbleRenderer() { Set(Family.Bubble, false, 0); YCount = 2; } }
	internal class BubbleXYRenderer : BubbleRenderer { public BubbleXYRenderer() { IsXY = true; } }
	internal class HiLoRenderer : CoreClusteredRenderer { public HiLoRenderer() { Set(Family.HiLo, false, 0); YCount = 2; } }
	internal class HiLoOpenCloseRenderer : CoreClusteredRenderer { public HiLoOpenCloseRenderer() { Set(Family.Ohlc, false, 0); YCount = 4; } }
	internal class CandleRenderer : CoreClusteredRenderer { public CandleRenderer() { Set(Family.Candle, false, 0); YCount = 4; } }
}
