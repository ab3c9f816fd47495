/*
 * Abstract base for a chart axis: it maps data values to offsets along its own length and draws
 * itself outward as stacked bands (scroll band, axis line, ticks, tick labels, child axes, title).
 * Axes form a tree. Passing a ChartAxis as parent makes it this axis's placement axis and adds
 * this axis to the parent's ChildAxes, and a child takes its offsets, reversal and optionally its
 * min/max from that parent. Prepare must run before draw. It computes offsets and scale top-down,
 * prepares the children, refreshes the band and measures RequiredSpace. That measuring includes a
 * non-drawing pass of DrawTickLabels, which records the tick numbers that get labels and their
 * thickness, and the later draw pass only draws those recorded ticks. Subclasses supply label text
 * through getPointLabel.
 */
using System;
using System.Collections;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	internal abstract class ChartAxis : CoreItem, IPointMapper
	{
		/// <summary>
		/// Unit vectors handed out by AxisVector per orientation; assigned in the static
		/// constructor.
		/// </summary>
		internal static Point3d OriginVector;
		internal static Point3d XAxisVector;
		internal static Point3d YAxisVector;
		internal static Point3d ZAxisVector;
		/// <summary>
		/// When set, Orientation is read from this axis and the Orientation setter throws.
		/// </summary>
		private ChartAxis linkedAxis;
		protected FillMode OrientationSetting;
		private double spacing;
		protected Charting.ChartUtilities.StringList RangeInfoSource;
		/// <summary>
		/// Each bound pairs a stored amount with an isDerived flag; a derived bound on a child axis
		/// reads the placement axis's visible range instead of the amount.
		/// </summary>
		private Charting.ChartUtilities.TaggedValue minimum;
		private Charting.ChartUtilities.TaggedValue maximum;
		private Sides layout;
		private string title;
		private TextStyleData titleStyle;
		private Line axisLine;
		private LabelPosition arrowStyle;
		protected AxisTick MajorTickSettings;
		protected AxisTick MinorTickSettings;
		private double tickOffset;
		private int labelInterval;
		private bool staggerLabels;
		protected TextStyleData TickLabelFormat;
		protected string UnitSuffix;
		private bool reversed;
		/// <summary>
		/// The parent axis passed to the constructor; null marks a primary axis (IsPrimary).
		/// </summary>
		private ChartAxis placementAxis;
		/// <summary>
		/// NaN means unset: Start and End then follow the placement axis's visible range.
		/// </summary>
		private double explicitStart;
		private double extent;
		/// <summary>
		/// Created by the first child axis's constructor, so it stays null on axes without
		/// children.
		/// </summary>
		internal ChartAxisCollection ChildAxes;
		private int percentage;
		private RangeScrollBar band;
		/// <summary>
		/// Thickness across the axis measured in Prepare; a parent adds the largest of its
		/// children's values to its own.
		/// </summary>
		internal float RequiredSpace;
		/// <summary>
		/// Label thickness found by the measuring pass of DrawTickLabels; DrawAxis advances by this
		/// value rather than by what the drawing pass measures.
		/// </summary>
		private float tickLabelSpace;
		protected float StartOffsetValue;
		protected float EndOffsetValue;
		/// <summary>
		/// World units per data unit, so world = (value - ActualMin) * ScaleFactor +
		/// StartOffsetValue; zero when the range or offsets are unusable.
		/// </summary>
		protected double ScaleFactor;
		internal float BaseMargin;
		/// <summary>
		/// When true, draw starts at plus or minus AlternateOffset instead of BaseMargin, and
		/// CalculateRequiredSpace counts no bands.
		/// </summary>
		internal bool UseAlternateOffset;
		internal float AlternateOffset;
		/// <summary>
		/// Tick numbers chosen for labels by the measuring pass; the drawing pass labels only ticks
		/// found here.
		/// </summary>
		private ArrayList labelTickNumbers;
		/// <summary>
		/// Font height times 1.2, set by the measuring pass and used by IsLabelSeparated.
		/// </summary>
		private double labelHeight;
		/// <summary>
		/// 16 rows of angle sectors by 4 columns of base anchors, filled in the static constructor
		/// and read by GetLabelAnchor.
		/// </summary>
		private static readonly TextAnchor[,] anchorTable;

		/// <summary>
		/// An axis of the given orientation; placed on another axis when the parent is one.
		/// </summary>
		protected ChartAxis(CoreItem parent, FillMode orientation)
		{
			OrientationSetting = orientation;
			// Registering with the parent lets the parent's Prepare, space calculation and
			// DrawAxis reach this axis.
			placementAxis = parent as ChartAxis;
			if (placementAxis != null)
			{
				if (placementAxis.ChildAxes == null)
					placementAxis.ChildAxes = new ChartAxisCollection();
				placementAxis.ChildAxes.Add(this);
			}
			// NaN spacing, start and extent mean "not set"; Start and End test for NaN to fall
			// back to the placement axis.
			spacing = double.NaN;
			explicitStart = double.NaN;
			extent = double.NaN;
			RangeInfoSource = new Charting.ChartUtilities.StringList();
			// Default range is 0 to 1, with neither bound derived from a placement axis.
			minimum = new Charting.ChartUtilities.TaggedValue(false, 0);
			maximum = new Charting.ChartUtilities.TaggedValue(false, 1);
			layout = Sides.AutoScale;
			title = string.Empty;
			titleStyle = new TextStyleData();
			axisLine = new Line(Color.Black, 1);
			MajorTickSettings = new AxisTick();
			MajorTickSettings.Length = 5;
			MinorTickSettings = new AxisTick();
			labelInterval = 1;
			TickLabelFormat = new TextStyleData();
			UnitSuffix = string.Empty;
			// The number of major ticks auto-scaling aims at.
			percentage = 6;
			band = new RangeScrollBar();
			labelTickNumbers = new ArrayList();
			ScaleFactor = 1;
		}

		protected abstract string getPointLabel(int tickNumber, double tickValue);

		// Properties
		public FillMode Orientation
		{
			get { return linkedAxis != null ? linkedAxis.Orientation : OrientationSetting; }
			set
			{
				if (linkedAxis != null)
					throw new InvalidOperationException();
				if (OrientationSetting != value)
					OrientationSetting = value;
			}
		}

		public Sides Layout
		{
			get { return layout; }
			set { layout = value; }
		}

		public double MinimumValue
		{
			get
			{
				// A derived minimum follows the parent's ActualMin, so scrolling the parent's band
				// also moves this bound.
				if (minimum.isDerived && placementAxis != null)
					return placementAxis.ActualMin;
				return minimum.amount;
			}
			set
			{
				minimum.amount = value;
				minimum.isDerived = false;
			}
		}

		public double MaximumValue
		{
			get
			{
				if (maximum.isDerived && placementAxis != null)
					return placementAxis.ActualMax;
				return maximum.amount;
			}
			set
			{
				maximum.amount = value;
				maximum.isDerived = false;
			}
		}

		public double ActualMin
		{
			// With the band enabled the visible range is the band's window; otherwise it is the
			// full MinimumValue to MaximumValue.
			get { return Band.Enabled ? Band.Position : MinimumValue; }
		}

		public double ActualMax
		{
			get { return Band.Enabled ? Band.EndPosition : MaximumValue; }
		}

		public bool MinFollowsPlacement
		{
			get { return minimum.isDerived; }
			set
			{
				// Following the placement axis needs one, so a primary axis rejects true.
				if (value && placementAxis == null)
					throw new ArgumentException("PlacementAxis is not specified");
				minimum.isDerived = value;
			}
		}

		public bool MaxFollowsPlacement
		{
			get { return maximum.isDerived; }
			set
			{
				if (value && placementAxis == null)
					throw new ArgumentException("PlacementAxis is not specified");
				maximum.isDerived = value;
			}
		}

		public bool IsPrimary
		{
			get { return placementAxis == null; }
		}

		public bool IsVertical
		{
			get { return Orientation == FillMode.Y; }
		}

		public double Spacing
		{
			get { return spacing; }
			set { spacing = value; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public TextStyleData TitleStyle
		{
			get { return titleStyle; }
			set { titleStyle = value; }
		}

		public AxisTick MajorTicks
		{
			get { return MajorTickSettings; }
			set { MajorTickSettings = value; }
		}

		public AxisTick MinorTicks
		{
			get { return MinorTickSettings; }
			set { MinorTickSettings = value; }
		}

		public double TickOffset
		{
			get { return tickOffset; }
			set { tickOffset = value; }
		}

		public Line AxisLine
		{
			get { return axisLine; }
			set { axisLine = value; }
		}

		public LabelPosition ArrowStyle
		{
			get { return arrowStyle; }
			set { arrowStyle = value; }
		}

		public TextStyleData TickLabelStyle
		{
			get { return TickLabelFormat; }
			set { TickLabelFormat = value; }
		}

		public string UnitText
		{
			get { return UnitSuffix; }
			set { UnitSuffix = value; }
		}

		public bool Reversed
		{
			get
			{
				// Child axes always inherit the reversal of their placement axis; only a primary
				// axis uses its own flag.
				if (!IsPrimary)
					return PlacementAxis.Reversed;
				return reversed;
			}
			set { reversed = value; }
		}

		public int LabelInterval
		{
			get { return labelInterval; }
			set { labelInterval = value; }
		}

		public bool StaggerLabels
		{
			get { return staggerLabels; }
			set { staggerLabels = value; }
		}

		public ChartAxis PlacementAxis
		{
			get { return placementAxis; }
		}

		public double ExplicitStart
		{
			get { return explicitStart; }
			set { explicitStart = value; }
		}

		public double Start
		{
			get
			{
				// A non-NaN ExplicitStart wins; otherwise a child follows its parent's ActualMin,
				// while a primary axis returns ExplicitStart as it is.
				if (!double.IsNaN(ExplicitStart) || placementAxis == null)
					return ExplicitStart;
				return placementAxis.ActualMin;
			}
		}

		public double End
		{
			get
			{
				// With an extent End is Start + Extent, e.g. start 10 and extent 5 give 15; a
				// child without one ends at the parent's ActualMax.
				if (!double.IsNaN(Extent) || placementAxis == null)
					return Start + Extent;
				return placementAxis.ActualMax;
			}
		}

		public double Extent
		{
			get { return extent; }
			set { extent = value; }
		}

		public float Length
		{
			get { return EndOffsetValue - StartOffsetValue; }
		}

		public float StartOffset
		{
			get { return StartOffsetValue; }
		}

		public float EndOffset
		{
			get { return EndOffsetValue; }
		}

		public Charting.ChartUtilities.StringList RangeInfo
		{
			get { return RangeInfoSource; }
		}

		public int Percentage
		{
			get { return percentage; }
			// Clamped to 0..100, e.g. 150 stores 100 and -3 stores 0.
			set { percentage = Math.Min(100, Math.Max(0, value)); }
		}

		public RangeScrollBar Band
		{
			get { return band; }
			set { band = value; }
		}

		public Point3d AxisVector
		{
			get
			{
				Point3d vector;
				// Orientation values other than X, Y and Z get the zero origin vector.
				switch (Orientation)
				{
					case FillMode.X:
						vector = XAxisVector;
						break;
					case FillMode.Y:
						vector = YAxisVector;
						break;
					case FillMode.Z:
						vector = ZAxisVector;
						break;
					default:
						vector = OriginVector;
						break;
				}
				return vector;
			}
		}

		// Methods
		public void SetOffsets(float x1, float x2) { StartOffsetValue = x1; EndOffsetValue = x2; }

		public virtual float ToWorldFromValue(double val)
		{
			// The value is clamped into the visible range in either direction. Example: ActualMin
			// 0, ActualMax 100, offsets 50..450 give ScaleFactor 4, so 25 maps to 150 and 120 is
			// clamped to 100, giving 450. With the range reversed (100 to 0) the scale is -4, and
			// 25 maps to 350.
			if (ActualMin > ActualMax)
				val = Math.Max(ActualMax, Math.Min(ActualMin, val));
			else
				val = Math.Min(Math.Max(val, ActualMin), ActualMax);
			return (float) ((val - ActualMin) * ScaleFactor) + StartOffsetValue;
		}

		public override void Prepare(Device device)
		{
			// A child's offsets come from the parent's mapping, so the parent's ScaleFactor must
			// already be current; the parent recalculates it before preparing its children.
			if (placementAxis != null)
			{
				StartOffsetValue = placementAxis.ToWorldFromValue(Start);
				EndOffsetValue = placementAxis.ToWorldFromValue(End);
			}
			recalcScaleFactor();
			// Children are prepared before CalculateRequiredSpace because it reads their
			// RequiredSpace.
			if (ChildAxes != null)
			{
				foreach (ChartAxis child in ChildAxes)
					child.Prepare(device);
			}
			// The band's range is refreshed from the full bounds before ClampPosition runs.
			band.SetRange(MinimumValue, MaximumValue);
			band.ClampPosition();
			// An invisible axis skips measuring, so its RequiredSpace keeps whatever value it had.
			if (!Visible)
				return;
			CalculateRequiredSpace(device);
		}

		protected virtual void recalcScaleFactor()
		{
			// A zero, infinite or NaN range gives ScaleFactor 0, which maps every value to
			// StartOffsetValue.
			double scale = ActualMax - ActualMin;
			if (double.IsInfinity(scale) || double.IsNaN(scale))
				scale = 0d;
			if (scale != 0d)
				scale = (EndOffsetValue - StartOffsetValue) / scale;
			if (double.IsInfinity(scale) || double.IsNaN(scale))
				scale = 0d;
			ScaleFactor = scale;
		}

		private void CalculateRequiredSpace(Device device)
		{
			// Space is summed in the same order DrawAxis stacks the bands, so the reserved size
			// matches the drawn size.
			float space = 0f;
			if (IsPrimary)
				space += BaseMargin;
			tickLabelSpace = 0f;
			// Runs even for reversed or alternate-offset axes because it fills labelTickNumbers
			// and tickLabelSpace, which drawing needs.
			DrawTickLabels(device, ref tickLabelSpace, false);
			// Reversed and alternate-offset axes reserve only the base margin of a primary axis,
			// or nothing.
			if (!Reversed && !UseAlternateOffset)
			{
				if (ChildAxes != null)
				{
					float childSpace = 0f;
					foreach (ChartAxis child in ChildAxes)
						childSpace = Math.Max(childSpace, child.RequiredSpace);
					space += childSpace;
				}
				if (axisLine != null)
					space += axisLine.Weight;
				space += GetTickLabelSpace(device);
				space += tickLabelSpace;
				if (band.Visible)
					space += band.ButtonSize;
				DrawTitle(device, ref space, false);
			}
			RequiredSpace = space;
		}

		protected float GetTickLabelSpace(Device device)
		{
			// Tick space is the longer of the two tick lengths, e.g. major 5 and minor 3 give 5; a
			// null setting counts as 0.
			float space = 0f;
			if (MajorTickSettings != null)
				space = MajorTickSettings.Length;
			if (MinorTickSettings != null && MinorTickSettings.Length > space)
				space = MinorTickSettings.Length;
			return space;
		}

		protected override void draw(Device device)
		{
			// Alternate offsets point the other way unless the axis is reversed; an unreversed
			// primary axis starts past BaseMargin; all else starts at 0.
			float offset = 0f;
			if (UseAlternateOffset)
				offset = Reversed ? AlternateOffset : -AlternateOffset;
			else if (!Reversed && IsPrimary)
				offset = BaseMargin;
			DrawAxis(device, ref offset);
		}

		/// <summary>
		/// Each band advances offset by its thickness, so on return offset tells the caller how
		/// much space this axis and its children used.
		/// </summary>
		protected void DrawAxis(Device device, ref float offset)
		{
			if (!Visible)
				return;
			if (HitTestKey != null)
				device.RegisteredDrawStart();
			if (band.Visible)
			{
				RectangleF bandRect = new RectangleF(StartOffsetValue, offset, EndOffsetValue - StartOffsetValue, band.ButtonSize);
				band.Draw(device, bandRect, this);
				offset += band.ButtonSize;
			}
			DrawAxisLine(device, ref offset);
			// Minor ticks go first so major ticks are drawn over them.
			DrawTicks(device, MinorTickSettings, offset);
			DrawTicks(device, MajorTickSettings, offset);
			offset += GetTickLabelSpace(device);
			// Labels are drawn at a copy of offset; offset then advances by the measured
			// tickLabelSpace.
			float labelOffset = offset;
			DrawTickLabels(device, ref labelOffset, true);
			offset += tickLabelSpace;
			if (ChildAxes != null)
			{
				// The hit-test region is closed before the children draw so each child records its
				// own, and reopened for the title afterwards.
				if (HitTestKey != null)
					device.RegisteredDrawEnd(HitTestKey, new DrawParams(1, this));
				float childSpace = 0f;
				foreach (ChartAxis child in ChildAxes)
				{
					// A child is skipped when its range lies wholly outside this axis's bounds,
					// e.g. with bounds 0..10 a child starting at 10 is skipped; space grows by the
					// widest child drawn.
					if (!(child.Start >= MaximumValue) && !(child.End <= MinimumValue))
					{
						float childOffset = offset;
						child.DrawAxis(device, ref childOffset);
						childSpace = Math.Max(childSpace, childOffset - offset);
					}
				}
				offset += childSpace;
				if (HitTestKey != null)
					device.RegisteredDrawStart();
			}
			DrawTitle(device, ref offset, true);
			if (HitTestKey != null)
				device.RegisteredDrawEnd(HitTestKey, new DrawParams(1, this));
		}

		protected void DrawAxisLine(Device device, ref float offset)
		{
			if (axisLine == null || axisLine.Style == DataDynamics.SharpGraph.Graphics.LineStyle.None)
				return;
			float weight = axisLine.Weight;
			// The weight is split around the line's centre: weight 3 puts 1 before and 2 after, 3
			// in total.
			offset += (float) Math.Floor(weight / 2f);
			// With an arrow, e.g. weight 1: size is max(1, 2) * 3 = 6, gap 2.4 and length 9, so
			// the line runs 11.4 past EndOffsetValue to the arrow tip.
			float arrowSize = ArrowStyle != LabelPosition.None ? Math.Max(axisLine.Weight, 2f) * 3f : 0f;
			float arrowGap = arrowSize * 0.4f;
			float arrowLength = arrowSize * 1.5f;
			Shapes.Line line = new Shapes.Line(axisLine, new PointF(StartOffsetValue, offset), new PointF(EndOffsetValue + arrowGap + arrowLength, offset));
			device.Draw(line);
			if (ArrowStyle != LabelPosition.None)
			{
				PointF[] arrow = new PointF[]
				{
					new PointF(EndOffsetValue + arrowGap, offset + arrowSize / 2f),
					new PointF(EndOffsetValue + arrowGap + arrowLength, offset),
					new PointF(EndOffsetValue + arrowGap, offset - arrowSize / 2f)
				};
				switch (ArrowStyle)
				{
					case LabelPosition.Filled:
						device.DrawPolygon(new Backdrop(axisLine.Color), arrow);
						break;
					case LabelPosition.Outline:
						device.DrawLine(new Line(axisLine.Color, 1), arrow, false);
						break;
				}
			}
			offset += weight - (float) Math.Floor(weight / 2f);
		}

		protected void DrawTitle(Device device, ref float offset, bool draw)
		{
			string titleText = getAxisTitle();
			// An empty or null title draws nothing and adds no space.
			if (titleText == null || titleText.Length == 0)
				return;
			TextStyle style = titleStyle.ToTextStyle();
			style.Anchor = TextAnchor.Center;
			Shapes.Text text = new Shapes.Text(style, PointF.Empty, titleText);
			SizeF size = device.MeasureText(text).Bounds.Size;
			// Without draw only the offset advances, by the title's thickness across the axis.
			if (draw)
			{
				bool skip = false;
				float titleLength = IsVertical ? size.Height : size.Width;
				// A title longer than the axis plus 3 has its font shrunk by Length / (titleLength
				// + 1), at least size 1; e.g. length 200 and title 300 give about 0.66. If the
				// font cannot be built, drawing is skipped but space is still reserved.
				if (titleLength > Length + 3f)
				{
					float ratio = Length / (titleLength + 1f);
					Font font = TitleStyle.TextFont;
					try
					{
						Font scaledFont = new Font(font.FontFamily, Math.Max(font.Size * ratio, 1f), font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
						style.Font = scaledFont;
					}
					catch
					{
						skip = true;
					}
				}
				// Centred on the axis midpoint and on the middle of the title band.
				text.AnchorPoint = new PointF(StartOffset + Length / 2f, offset + (IsVertical ? size.Width : size.Height) / 2f);
				if (!skip)
					device.Draw(text);
			}
			offset += IsVertical ? size.Width : size.Height;
		}

		internal void GetFirstTick(AxisTick tick, out double tickValue, out int tickNumber)
		{
			tickNumber = 0;
			tickValue = MinimumValue;
			// Ticks sit at MinimumValue + phase + n * Interval, and n is rounded up to reach
			// ActualMin. Example: minimum 0, phase 0, interval 10 and ActualMin 23 give n =
			// ceil(2.3) = 3, which is the value 30.
			if (MinimumValue <= ActualMin && tick.Interval > 0d)
			{
				double phase = GetTickPhase(tick);
				tickNumber = (int) Math.Ceiling((ActualMin - MinimumValue - phase) / tick.Interval);
				tickValue = MinimumValue + phase + tickNumber * tick.Interval;
				return;
			}
			// The fallback lies past ActualMax, so the ascending tick loop draws nothing.
			tickValue = ActualMax + 1d;
		}

		internal double GetTickPhase(AxisTick tick)
		{
			double phase = 0d;
			if (tick.Interval > 0d)
			{
				// NaN TickOffset aligns the grid with zero. Example: minimum 3 and interval 10
				// give -3. IEEERemainder(-3, 10) is -3, which plus 10 is 7, so ticks fall at 10,
				// 20 and on.
				phase = double.IsNaN(TickOffset) ? -MinimumValue : TickOffset;
				phase = Math.IEEERemainder(phase, tick.Interval);
				// IEEERemainder can return a negative value even for positive input, e.g.
				// IEEERemainder(7, 10) is -3, so it is moved back into 0..Interval.
				if (phase < 0d)
					phase += tick.Interval;
			}
			return phase;
		}

		private void DrawTicks(Device device, AxisTick tick, float verticalOffset)
		{
			if (!tick.Visible || tick.Interval <= 0d || tick.TickLine.Style == DataDynamics.SharpGraph.Graphics.LineStyle.None || tick.Length <= 0f)
				return;
			Shapes.Line line = new Shapes.Line(tick.TickLine, PointF.Empty, PointF.Empty);
			if (line.Style == null)
				return;
			int tickNumber;
			double tickValue;
			GetFirstTick(tick, out tickValue, out tickNumber);
			// A tick whose rounded position lies within 2 units of the last drawn one is skipped.
			float lastX = float.MinValue;
			for (; tickValue <= ActualMax; tickValue += tick.Interval)
			{
				float x = (float) Math.Round(ToWorldFromValue(tickValue), 0);
				if (!(Math.Abs(lastX - x) < 2f))
				{
					lastX = x;
					line.StartPoint = new PointF(x, verticalOffset);
					line.EndPoint = new PointF(x, verticalOffset + tick.Length);
					device.Draw(line);
				}
			}
		}

		private void DrawTickLabels(Device device, ref float tickShift, bool actuallyDraw)
		{
			// The measuring pass walks the full MinimumValue..MaximumValue range to pick labelled
			// ticks; the drawing pass walks only ActualMin..ActualMax. Both add the thickest
			// label, doubled when staggered, to tickShift.
			if (MajorTickSettings.Interval <= 0d || labelInterval <= 0 || TickLabelFormat == null)
				return;
			float maxSize = 0f;
			TextStyle style = TickLabelFormat.ToTextStyle();
			PointF anchorPoint = new PointF(0f, tickShift);
			Shapes.Text text = new Shapes.Text(style, PointF.Empty, string.Empty);
			text.Style.Anchor = GetLabelAnchor(TickLabelStyle.Angle);
			double step = MajorTickSettings.Interval;
			bool descending = false;
			// A range running downward steps backwards and flips the loop's end test.
			if (ActualMin > ActualMax)
			{
				step = -step;
				descending = true;
			}
			// Staggering applies only to unrotated labels; every second label drops by one sample
			// label height.
			bool stagger = StaggerLabels && TickLabelFormat.Angle == 0f;
			if (!actuallyDraw)
			{
				labelHeight = TickLabelStyle.TextFont.GetHeight() * 1.2;
				labelTickNumbers.Clear();
				int tickNumber = 0;
				double lastPointX = double.MinValue;
				RectangleF lastRect = RectangleF.Empty;
				float lastX = float.MinValue;
				// Numbering starts at 0 on MinimumValue + phase, the same grid GetFirstTick uses,
				// so tick numbers agree between passes.
				double tickValue = GetTickPhase(MajorTickSettings) + MinimumValue;
				while (!descending && tickValue <= MaximumValue || descending && tickValue >= MaximumValue)
				{
					if (tickNumber % LabelInterval == 0)
					{
						anchorPoint.X = getAnchorPointX(tickValue);
						if (!(Math.Abs(lastX - anchorPoint.X) < 2f))
						{
							lastX = anchorPoint.X;
							text.TextValue = getPointLabel(tickNumber, tickValue);
							text.AnchorPoint = anchorPoint;
							RectangleF bounds = device.MeasureText(text).Bounds;
							if (IsLabelSeparated(lastPointX, tickValue, lastRect, bounds))
							{
								labelTickNumbers.Add(tickNumber);
								lastPointX = getAnchorPointX(tickValue);
								lastRect = bounds;
								maxSize = Math.Max(maxSize, IsVertical ? bounds.Width : bounds.Height);
								if (labelTickNumbers.Count >= 2)
								{
									// After two labels a gap of g ticks jumps ahead g * 4 / 5 - 10
									// ticks, e.g. a gap of 20 skips 6; gaps up to 13 skip none.
									int skip = ((int) labelTickNumbers[labelTickNumbers.Count - 1] - (int) labelTickNumbers[labelTickNumbers.Count - 2]) * 4 / 5 - 10;
									if (skip > 0)
									{
										tickValue += step * skip;
										tickNumber += skip;
									}
								}
							}
						}
					}
					tickValue += step;
					tickNumber++;
				}
			}
			else
			{
				int tickNumber;
				double tickValue;
				GetFirstTick(MajorTickSettings, out tickValue, out tickNumber);
				// On an AxisLayer whose first visible tick lies more than half an interval inside,
				// the walk starts one tick earlier so that tick's label may also be drawn.
				if (tickValue < ActualMax && this is AxisLayer && tickValue - ActualMin > 0.5 * MajorTickSettings.Interval)
				{
					tickValue -= MajorTickSettings.Interval;
					tickNumber--;
				}
				bool shifted = false;
				text.TextValue = "1";
				// A measured "1" gives the label thickness used for the staggered drop.
				RectangleF sampleBounds = device.MeasureText(text).Bounds;
				float labelSize = IsVertical ? sampleBounds.Width : sampleBounds.Height;
				while (!descending && tickValue <= ActualMax || descending && tickValue >= ActualMax)
				{
					if (tickNumber % LabelInterval == 0 && labelTickNumbers.Contains(tickNumber))
					{
						if (stagger)
						{
							anchorPoint.Y = tickShift + (shifted ? labelSize : 0f);
							shifted = !shifted;
						}
						anchorPoint.X = getAnchorPointX(tickValue);
						text.AnchorPoint = anchorPoint;
						text.TextValue = getPointLabel(tickNumber, tickValue);
						// Labels whose bounds meet this thin strip at x 0..1 are measured but not
						// drawn.
						RectangleF excludedRect = new RectangleF(0f, -500f, 1f, 1000f);
						if (text.TextValue.Length != 0)
						{
							RectangleF bounds = device.MeasureText(text).Bounds;
							maxSize = Math.Max(maxSize, IsVertical ? bounds.Width : bounds.Height);
							if (!bounds.IntersectsWith(excludedRect))
								device.Draw(text);
						}
					}
					tickValue += step;
					tickNumber++;
				}
			}
			if (stagger)
				maxSize *= 2f;
			tickShift += maxSize;
		}

		private bool IsLabelSeparated(double lastPointX, double currentValue, RectangleF lastRect, RectangleF currentValueRect)
		{
			// A label counts as separated when the anchor distance exceeds the label height
			// projected along the axis, or when its bounds miss the last label's. Example: a
			// horizontal axis, angle 90 and height 12 need a distance over 12; at angle 0 the sine
			// is 0 and only the bounds test applies.
			double sine = Math.Sin(TickLabelStyle.Angle * Math.PI / 180d - (IsVertical ? Math.PI / 2d : 0d));
			double distance = Math.Abs(getAnchorPointX(currentValue) - lastPointX);
			if (sine != 0d && Math.Abs(labelHeight / sine) < distance)
				return true;
			if (!lastRect.IntersectsWith(currentValueRect))
				return true;
			return false;
		}

		protected TextAnchor GetLabelAnchor(float angle)
		{
			// The base anchor depends on the side the labels hang from; reversal moves them to the
			// opposite side.
			TextAnchor anchor = IsVertical
				? (Reversed ? TextAnchor.MiddleRight : TextAnchor.BottomMiddle)
				: (Reversed ? TextAnchor.MiddleLeft : TextAnchor.TopMiddle);
			int column;
			switch (anchor)
			{
				case TextAnchor.MiddleRight:
					column = 0;
					break;
				case TextAnchor.TopMiddle:
					column = 1;
					break;
				case TextAnchor.MiddleLeft:
					column = 2;
					break;
				case TextAnchor.BottomMiddle:
					column = 3;
					break;
				default:
					column = -1;
					break;
			}
			// Normalised to 0..360, e.g. -30 becomes 330.
			angle %= 360f;
			if (angle < 0f)
				angle += 360f;
			if (angle >= 360f)
				angle = 0f;
			// Exact multiples of 45 use even rows and angles between them odd rows: 90 gives row 4
			// and 100 gives row 5.
			int sector = (int) Math.Floor(angle / 45d);
			sector = sector * 2 + (Math.IEEERemainder(angle, 45d) == 0d ? 0 : 1);
			return anchorTable[sector, column];
		}

		/// <summary>
		/// Subclasses may move label anchors; by default labels sit on the tick positions.
		/// </summary>
		protected virtual float getAnchorPointX(double value) { return ToWorldFromValue(value); }
		protected virtual string getAxisTitle() { return title; }
		/// <summary>
		/// Reverses ToWorldFromValue without clamping, applying the same axis offset and scale to
		/// both coordinates.
		/// </summary>
		Point2d IPointMapper.devicePointsToUserPoints(Point2d devicePoints)
			{ return new Point2d((float) ((devicePoints.X - StartOffsetValue) / ScaleFactor + ActualMin), (float) ((devicePoints.Y - StartOffsetValue) / ScaleFactor + ActualMin)); }

		static ChartAxis()
		{
			OriginVector = new Point3d(0f, 0f, 0f);
			XAxisVector = new Point3d(1f, 0f, 0f);
			YAxisVector = new Point3d(0f, 1f, 0f);
			ZAxisVector = new Point3d(0f, 0f, 1f);
			// Table cells that are never assigned keep the default value of TextAnchor.
			TextAnchor[,] table = new TextAnchor[16, 4];
			table[0, 0] = TextAnchor.MiddleRight;
			table[0, 1] = TextAnchor.TopMiddle;
			table[0, 2] = TextAnchor.MiddleLeft;
			table[0, 3] = TextAnchor.BottomMiddle;
			table[1, 0] = TextAnchor.MiddleRight;
			table[1, 2] = TextAnchor.MiddleLeft;
			table[1, 3] = TextAnchor.BottomRight;
			table[2, 0] = TextAnchor.MiddleRight;
			table[2, 2] = TextAnchor.MiddleLeft;
			table[2, 3] = TextAnchor.BottomRight;
			table[3, 0] = TextAnchor.TopRight;
			table[3, 1] = TextAnchor.MiddleLeft;
			table[3, 2] = TextAnchor.BottomLeft;
			table[3, 3] = TextAnchor.MiddleRight;
			table[4, 0] = TextAnchor.TopMiddle;
			table[4, 1] = TextAnchor.MiddleLeft;
			table[4, 2] = TextAnchor.BottomMiddle;
			table[4, 3] = TextAnchor.MiddleRight;
			table[5, 1] = TextAnchor.MiddleLeft;
			table[5, 2] = TextAnchor.BottomRight;
			table[5, 3] = TextAnchor.MiddleRight;
			table[6, 0] = TextAnchor.MiddleLeft;
			table[6, 1] = TextAnchor.BottomLeft;
			table[6, 2] = TextAnchor.MiddleRight;
			table[6, 3] = TextAnchor.TopRight;
			table[7, 0] = TextAnchor.MiddleLeft;
			table[7, 1] = TextAnchor.BottomLeft;
			table[7, 2] = TextAnchor.MiddleRight;
			table[7, 3] = TextAnchor.TopRight;
			table[8, 0] = TextAnchor.MiddleLeft;
			table[8, 1] = TextAnchor.BottomMiddle;
			table[8, 2] = TextAnchor.MiddleRight;
			table[8, 3] = TextAnchor.TopMiddle;
			table[9, 0] = TextAnchor.MiddleLeft;
			table[9, 1] = TextAnchor.BottomRight;
			table[9, 2] = TextAnchor.MiddleRight;
			table[10, 0] = TextAnchor.MiddleLeft;
			table[10, 1] = TextAnchor.MiddleRight;
			table[10, 2] = TextAnchor.MiddleRight;
			table[10, 3] = TextAnchor.MiddleLeft;
			table[11, 0] = TextAnchor.BottomLeft;
			table[11, 1] = TextAnchor.MiddleRight;
			table[11, 2] = TextAnchor.TopRight;
			table[11, 3] = TextAnchor.MiddleLeft;
			table[12, 0] = TextAnchor.BottomMiddle;
			table[12, 1] = TextAnchor.MiddleRight;
			table[12, 2] = TextAnchor.TopMiddle;
			table[12, 3] = TextAnchor.MiddleLeft;
			table[13, 0] = TextAnchor.BottomRight;
			table[13, 1] = TextAnchor.MiddleRight;
			table[13, 3] = TextAnchor.MiddleLeft;
			table[14, 0] = TextAnchor.MiddleRight;
			table[14, 1] = TextAnchor.TopRight;
			table[14, 2] = TextAnchor.MiddleLeft;
			table[14, 3] = TextAnchor.BottomLeft;
			table[15, 0] = TextAnchor.MiddleRight;
			table[15, 1] = TextAnchor.TopRight;
			table[15, 2] = TextAnchor.MiddleLeft;
			table[15, 3] = TextAnchor.BottomLeft;
			anchorTable = table;
		}
	}
}
