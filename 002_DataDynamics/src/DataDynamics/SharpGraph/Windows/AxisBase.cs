/*
 * Holds the settings of one chart axis (range, title, ticks, line, labels, scale and scrolling)
 * and turns them into a native Charting2 axis for drawing. Most setters store the value and report
 * it through NotifyOnAnyPropertyChange only when it differs from the current one. BuildRenderAxis
 * reads the settings in one pass and picks the native axis class from AxisType and whether the
 * axis is vertical. Series that use the axis are kept in their own list rather than as parents,
 * and GetParents appends them after the ordinary parents. Both validation and
 * FilteredTypeConverter read that list; the converter allows only Auto on the X axis of a
 * categorical series and only non-Auto types otherwise.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Charting2;
using DataDynamics.SharpGraph;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Windows.Globalization;
using DataDynamics.SharpGraph.Windows.Exchange;
using DataDynamics.SharpGraph.Windows.InternalC;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
    /// Объект, представляющий ось.
	/// </summary>
	[TypeConverter(typeof(AxisBaseTypeConverter))]
	public abstract class AxisBase : MouseEnabledComponent
	{
        /// <summary>
        /// Сдвиг делений по координатам.
        /// </summary>
        [TypeConverter(typeof(DoubleConverterWithAuto))]
        [DefaultValue(Double.NaN)]
        public double TickOffset
        {
            get { return m_TickOffset; }
            // Unlike the other setters, this one raises no change notification. BuildRenderAxis
            // copies the value unchanged to the native TickOffset.
            set { m_TickOffset = value; }
        }

        /// <summary>
        /// Величина смещения начала оси относительно другой координатной оси. Если не определено, то ось не смещается.
        /// </summary>
        [DefaultValue(Double.NaN)]
        [TypeConverter(typeof(DoubleConverterWithAuto))]
        public double Position
        {
            get { return m_Position; }
            set
            {
                // The value goes to the native axis as Spacing. Because NaN != NaN is true,
                // assigning NaN over the default NaN passes this test and notifies again.
                if (m_Position != value)
                {
                    m_Position = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Задает необходимость привязки меток к основным линиями оси в случае, если отображение деленолей равноудалено от основных делений.
        /// </summary>
        [DefaultValue(true)]
        public bool SmartLabels
        {
            get { return m_SmartLabels; }
            set
            {
                // When true, BuildRenderAxis adds Sides.SmartLabels to the native Layout flags.
                if (m_SmartLabels != value)
                {
                    m_SmartLabels = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(ArrowType.None)]
        public ArrowType Arrow
        {
            get { return m_Arrow; }
            set
            {
                // Numbers outside the enum, such as (ArrowType)99, are rejected before the
                // comparison. BuildRenderAxis later casts the value straight to
                // Charting2.LabelPosition, so the two enums are paired by their numeric values.
                if (!Enum.IsDefined(typeof(ArrowType), value))
                    throw new InvalidEnumArgumentException("Arrow", (int)value, typeof(ArrowType));

                if (m_Arrow != value)
                {
                    m_Arrow = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Тип оси.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(FilteredTypeConverter))]
        [DefaultValue(AxisType.Numerical)]
        public AxisType AxisType
        {
            get { return m_AxisType; }
            set
            {
                if (!Enum.IsDefined(typeof(AxisType), value))
                    throw new InvalidEnumArgumentException("Type", (int)value, typeof(AxisType));

                if (m_AxisType != value)
                {
                    // The old type is kept so that a rejected change can be undone. The new type
                    // is stored and announced first, so CheckProperties validates against it. An
                    // ArgumentException from that check restores the old value and is then
                    // rethrown.
                    AxisType old = m_AxisType;

                    m_AxisType = value;
                    NotifyOnAnyPropertyChange(value);

                    try
                    {
                        CheckProperties();
                    }
                    catch (ArgumentException ex)
                    {
                        m_AxisType = old;
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Попытка отабразить диапазон значений, лежащих вне задданных границ, приводит к обрезанию элементов диаграммы.
        /// </summary>
        [DefaultValue(Double.NaN)]
        [TypeConverter(typeof(DoubleConverterWithAuto))]
        [RefreshProperties(RefreshProperties.All)]
        public double Min
        {
            get { return m_Min; }
            set
            {
                // NaN or an infinity leaves the lower end unset, and BuildRenderAxis then adds
                // Sides.AutoMin. As with Position, NaN assigned over NaN still notifies.
                if (m_Min != value)
                {
                    m_Min = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        /// <summary>
        /// Попытка отабразить диапазон значений, лежащих вне задданных границ, приводит к обрезанию элементов диаграммы.
        /// </summary>
        [DefaultValue(Double.NaN)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DoubleConverterWithAuto))]
        public double Max
        {
            get { return m_Max; }
            set
            {
                // Same rules as Min, with Sides.AutoMax for an unset upper end.
                if (m_Max != value)
                {
                    m_Max = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        
        /// <summary>
        /// Fill direction passed to the constructor of whichever native axis BuildRenderAxis
        /// creates. It can only be set from inside the assembly.
        /// </summary>
        internal Charting2.FillMode Direction
        {
            get { return m_Direction; }
            set
            {
                if (m_Direction != value)
                {
                    m_Direction = value;
                    NotifyOnAnyPropertyChange(value);
                }

            }
        }
        /// <summary>
        /// Название оси.
        /// </summary>
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.All)]
        public string Title
        {
            get { return m_Title; }
            set
            {
                if (m_Title != value)
                {
                    m_Title = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        /// <summary>
        /// Задает шрифт и другие характеристики заголовка оси.
        /// </summary>
        [DefaultValue(typeof(FontInfo), "(Default)")]
        [RefreshProperties(RefreshProperties.All)]
        public FontInfo TitleFont
        {
            get { return m_TitleFont; }
            set
            {
                FontInfo font = value;
                // Null becomes a new default FontInfo, so the property is never null, which
                // BuildRenderAxis relies on when calling ResolveStyle. Changes are detected by
                // reference, so reassigning the same instance after editing it raises no
                // notification.
                if (font == null)
                    font = new FontInfo();
                if (!Object.ReferenceEquals(m_TitleFont, font))
                {
                    m_TitleFont = font;
                    NotifyOnAnyPropertyChange(font);
                }
            }
        }
        /// <summary>
        /// Задает основные линии оси.
        /// </summary>
        [DefaultValue(typeof(Tick), "(Default)")]
        [RefreshProperties(RefreshProperties.All)]
        public Tick MajorTick
        {
            get { return m_MajorTick; }
            set
            {
                // Unlike the font and line properties, null is rejected rather than replaced. The
                // setter notifies on every assignment, even of the same instance.
                if (value == null)
                    throw new ArgumentNullException("MajorTick");

                m_MajorTick = value;
                NotifyOnAnyPropertyChange(value);
            }
        }
        /// <summary>
        /// Задает дополнительные линии оси
        /// </summary>
        [DefaultValue(typeof(Tick), "(Default)")]
        [RefreshProperties(RefreshProperties.All)]
        public Tick MinorTick
        {
            get { return m_MinorTick; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("MinorTick");

                m_MinorTick = value;
                NotifyOnAnyPropertyChange(value);
            }
        }
        /// <summary>
        /// Линия, лежащая на оси.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(Graphics.Line), "(Default)")]
        public Graphics.Line Line
        {
            get { return m_Line; }
            set
            {
                Graphics.Line line = value;
                // Null is replaced by a new default Line. As with the fonts, only a different
                // instance counts as a change, so edits made in place do not notify.
                if (line == null)
                    line = new Graphics.Line();
                if (!Object.ReferenceEquals(m_Line, line))
                {
                    m_Line = line;
                    NotifyOnAnyPropertyChange(line);
                }
            }
        }
        /// <summary>
        /// Задает шрифт и дополнительную информацию о меках оси.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(FontInfo), "(Default)")]
        public FontInfo LabelFont
        {
            get { return m_LabelFont; }
            set
            {
                // Same null and reference rules as TitleFont; its resolved style becomes the
                // native TickLabelStyle.
                FontInfo font = value;
                if (font == null)
                    font = new FontInfo();
                if (!Object.ReferenceEquals(m_LabelFont, font))
                {
                    m_LabelFont = font;
                    NotifyOnAnyPropertyChange(font);
                }
            }
        }
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(1)]
        public int LabelsGap
        {
            get { return m_LabelsGap; }
            set
            {
                // Zero is accepted here, but BuildRenderAxis raises it with Math.Max, so 0 and 1
                // both give a LabelInterval of 1. Negative values throw with a localized message.
                if (value < 0)
                {
                    throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidValueNegative", new object[] { value, "LabelsGap" }), "LabelsGap");
                }

                if (m_LabelsGap != value)
                {
                    m_LabelsGap = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        /// <summary>
        /// Формат меток.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue("{0}")]
        public string LabelFormat
        {
            get { return m_LabelFormat; }
            set
            {
                if (m_LabelFormat != value)
                {
                    // Formatting one dummy object validates the format before it is stored, and
                    // the result itself is discarded. "{0:N2}" passes, while "{1}" or an
                    // unbalanced brace throws FormatException and leaves the old format in place.
                    // Null throws ArgumentNullException.
                    string str = string.Format(value, new object());
                    m_LabelFormat = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }
        /// <summary>
        /// Read-only: the designer serializes the collection's contents instead of assigning a new
        /// one. The collection is created once in the constructor and replaced only on a clone in
        /// CopyPropertiesTo.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LabelsCollection Labels
        {
            get { return m_Labels; }
        }

        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool LabelsInside
        {
            get { return m_LabelsInside; }
            set
            {
                // BuildRenderAxis copies this flag to the native axis Reversed property.
                if (m_LabelsInside != value)
                {
                    m_LabelsInside = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }

        }

        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool LabelsVisible
        {
            get { return m_LabelsVisible; }
            set
            {
                // When false, BuildRenderAxis sets LabelInterval to 0 whatever LabelsGap holds.
                if (m_LabelsVisible != value)
                {
                    m_LabelsVisible = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Таким образом нельзя скейлить ось - все равно что задать ей интервал. Имеет смысл для логорифма др; чтобы числа выводились как 10^x
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DoubleConverter))]
        [DefaultValue(1d)]
        public double Scale
        {
            get { return m_Scale; }
            set
            {
                // Accepts only whole powers of ten. For 100, Log10 gives 2 and the remainder is 0;
                // for 0.01 it gives -2, also accepted. For 50, Log10 is about 1.699 and the
                // remainder about -0.301, so it throws. Zero and negative values fail as well,
                // because Log10 yields -Infinity or NaN and the remainder is then NaN.
                if (0 != Math.IEEERemainder(Math.Log10(value), 1))
                {
                    throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidAxisScaleValue", new object[] { value, "Scale" }), "Scale");
                }

                if (m_Scale != value)
                {
                    m_Scale = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool DisplayScale
        {
            get { return m_DisplayScale; }
            set
            {
                // Copied to LogarithmicAxis.ShowScaleInTitle. It is not passed on when
                // BuildRenderAxis creates an AxisLayer instead.
                if (m_DisplayScale != value)
                {
                    m_DisplayScale = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }

        }

        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Включен ли режим staggered для оси. При нахождении достаточно большого количества меток плотно по оси часть из них "чуть-чуть" сдвигается.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool StaggerLabels
        {
            get { return m_StaggerLabels; }
            set
            {
                if (m_StaggerLabels != value)
                {
                    m_StaggerLabels = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Определяет свойства скроллинга.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public AxisScroll Scroll
        {
            get { return m_Scroll; }
            set
            {
                // No null check here. A null Scroll is stored, ShouldSerializeScroll then returns
                // false and BuildRenderAxis leaves Band unset.
                m_Scroll = value;
                NotifyOnAnyPropertyChange(value);
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern that the designer uses in place of a
        /// DefaultValue. Scroll is written out only when it exists and its IsDifferent reports a
        /// change.
        /// </summary>
        protected virtual bool ShouldSerializeScroll()
        {
            if (m_Scroll == null)
                return false;
            return m_Scroll.IsDifferent();
        }

        /// <summary>
        /// These initial values match the DefaultValue attributes on the properties and must keep
        /// doing so. The designer skips writing any property whose value equals its DefaultValue.
        /// </summary>
        string m_Title = "";

        double m_Min = Double.NaN;
        double m_Max = Double.NaN;

		/// <summary>
		/// The object-valued settings start null and are filled by the constructor through their
		/// setters.
		/// </summary>
		FontInfo m_TitleFont;
		Tick m_MajorTick;
		Tick m_MinorTick;
		Graphics.Line m_Line;

	    FontInfo m_LabelFont;
		int m_LabelsGap = 1;
		string m_LabelFormat = "{0}";
 
		/// <summary>
		/// Parented to this axis in the constructor, and to the clone in CopyPropertiesTo.
		/// </summary>
		LabelsCollection m_Labels;
		bool m_LabelsInside = false;
		bool m_LabelsVisible = true;

		double m_Scale = 1.0;
		bool m_DisplayScale = false;
		bool m_Visible = true;
        bool m_StaggerLabels = false;

        AxisType m_AxisType = AxisType.Numerical;

        ArrowType m_Arrow = ArrowType.None;

        bool m_SmartLabels = true;
        double m_Position = Double.NaN;

        AxisScroll m_Scroll;

        double m_TickOffset = Double.NaN;


		Charting2.FillMode m_Direction;

		/// <summary>
		/// Defaults are assigned through the property setters, so each one raises the change
		/// notification. The minor tick gets Step 0.5 and Length 5 before assignment, while the
		/// major tick keeps Tick's own defaults.
		/// </summary>
		protected AxisBase()
		{
			// The labels collection is parented to the axis right after it is created.
			m_Labels = new LabelsCollection();
			((IGraphItem)m_Labels).AttachParent(this);

			TitleFont = new FontInfo();

			MajorTick = new Tick();
			Tick minorTick = new Tick();
			minorTick.Step = (0.5);
			minorTick.Length = 5;
			MinorTick = minorTick;

			Line = new Graphics.Line();

			LabelFont = new FontInfo();

            Scroll = new AxisScroll();
		}
        /// <summary>
        /// Cached native axis; RemoveSeries drops it so that it gets built again.
        /// </summary>
        internal Charting2.ChartAxis renderAxis;

        /// <summary>
        /// Series using this axis, kept apart from the ordinary parent chain; AttachParent adds
        /// each series once only.
        /// </summary>
        private ArrayList m_series = new ArrayList();

        /// <summary>
        /// A series that takes the axis does not become its parent but one of the series it is
        /// checked against: they follow its parents in Parents.
        /// </summary>
        internal override void AttachParent(IGraphItem parent)
        {
            if (parent is Series)
            {
                if (!m_series.Contains(parent))
                    m_series.Add(parent);
                return;
            }
            base.AttachParent(parent);
        }

        /// <summary>
        /// The result lists the base parents first, then the series in attach order.
        /// CheckPropertiesValidityImpl reads the last entry.
        /// </summary>
        internal override IGraphItem[] GetParents()
        {
            ArrayList parents = new ArrayList(base.GetParents());
            parents.AddRange(m_series);
            return (IGraphItem[])parents.ToArray(typeof(IGraphItem));
        }

        /// <summary>
        /// A series stopped using this axis: the axis is built again for the remaining ones.
        /// </summary>
        internal void RemoveSeries(Series series)
        {
            // ArrayList.Remove ignores a series that is not in the list, but the cache is still
            // dropped and the axis is still marked dirty.
            m_series.Remove(series);
            renderAxis = null;
            ((IGraphItem)this).IsDirty = true;
        }

		/// <summary>
		/// Copies only the object-valued members, each as a Clone, so neither axis holds the
		/// other's instances. Labels has no setter, so the cloned collection is written to the
		/// field and then re-parented to the clone.
		/// </summary>
		protected void CopyPropertiesTo(AxisBase clone)
		{			
			clone.TitleFont = (FontInfo)m_TitleFont.Clone();
			clone.MajorTick = (Tick)m_MajorTick.Clone();
			clone.MinorTick = (Tick)m_MinorTick.Clone();
			clone.Line = (Graphics.Line)m_Line.Clone();
			clone.LabelFont = (FontInfo)m_LabelFont.Clone();
			clone.Scroll = (AxisScroll)m_Scroll.Clone();
			clone.m_Labels = (LabelsCollection)m_Labels.Clone();
			((IGraphItem)clone.m_Labels).AttachParent(clone);
		}

        /// <summary>
        /// An axis with no parent is not checked. Otherwise the check is handed to the last entry
        /// of Parents when that entry is an Item; with series attached, this is the most recently
        /// attached series.
        /// </summary>
        protected override void CheckPropertiesValidityImpl(SharpGraph control)
        {
            if (Parent == null)
                return;

            IGraphItem[] parents = Parents;
            Item item = parents[parents.Length - 1] as Item;
            if (item == null)
                return;
            
            item.CheckProperties();
        }

        /// <summary>
        /// A CustomAxis takes the orientation of its parent axis by recursion, so a custom axis
        /// under AxisY2 is vertical and one without a parent is not. Any other axis is vertical
        /// only when it sits in an AxesCollection at the index of StandardAxis.AxisY or AxisY2. The
        /// index is cast straight to the enum, so the collection order must follow StandardAxis.
        /// </summary>
        private static bool IsVerticalAxis(AxisBase axis)
        {
            bool result = false;
            CustomAxis customAxis = axis as CustomAxis;
            if (customAxis != null)
            {
                result = customAxis.Parent != null && IsVerticalAxis(customAxis.Parent);
            }
            else
            {
                AxesCollection axes = ((IGraphItem)axis).Parent as AxesCollection;
                if (axes == null)
                    return false;

                StandardAxis standardAxis = (StandardAxis)axes.IndexOf(axis);
                result = standardAxis == StandardAxis.AxisY || standardAxis == StandardAxis.AxisY2;
            }
            return result;
        }

        /// <summary>
        /// Builds a new native axis from the current settings on each call; generation is passed to
        /// every style, tick and scroll factory it uses.
        /// </summary>
        internal Charting2.ChartAxis BuildRenderAxis(Charting2.ChartAxis parentAxis, int generation)
        {
            Charting2.ChartAxis result = null;        	
            
            // Any non-Auto type, and Auto on a vertical axis, gets a LogarithmicAxis; only Auto on
            // a horizontal axis gets a plain AxisLayer. For example, Numerical gives a
            // LogarithmicAxis with LogBase 0, Logarithmic gives LogBase 2, and Auto on AxisX gives
            // an AxisLayer.
            if((AxisType != AxisType.Auto) || (AxisType == AxisType.Auto && IsVerticalAxis(this)))
            {
                Charting2.LogarithmicAxis axis = new Charting2.LogarithmicAxis((Charting2.CoreItem)parentAxis, Direction);

                axis.ShowScaleInTitle = this.DisplayScale;
				axis.LabelScale = Scale;
				axis.LogBase = (this.AxisType == AxisType.Logarithmic) ? 2 : 0;

                result = axis;
            }
            else
            {
                result = new Charting2.AxisLayer((Charting2.CoreItem)parentAxis, Direction);
            }

            // Min and Max are passed as they are, NaN included. The AutoMin and AutoMax Layout
            // flags set below mark which of them are unset.
            result.MinimumValue = Min;
            result.MaximumValue = Max;

            result.Title = Title;
            result.TitleStyle = TitleFont.ResolveStyle(generation);            
            result.MajorTicks = MajorTick.CreateNative(generation);
            result.MinorTicks = MinorTick.CreateNative(generation);

            result.AxisLine = Line;

            result.ArrowStyle = (Charting2.LabelPosition)Arrow;

            result.TickLabelStyle = LabelFont.ResolveStyle(generation);           
            // Examples: LabelsGap 3 gives an interval of 3, LabelsGap 0 is raised to 1, and hidden
            // labels give 0.
            result.LabelInterval = LabelsVisible ? Math.Max(LabelsGap, 1) : 0;
            result.UnitText = LabelFormat;

            if (Labels != null)
            {
                result.RangeInfo.AddRange(Labels.GetLabels());
            }

            result.Reversed = LabelsInside;
            result.Visible = Visible;
            // Layout starts from 0 and flags are OR-ed in. For example, Min 0, Max NaN and
            // SmartLabels true give AutoMax | SmartLabels.
            result.Layout = 0;

            if (Double.IsNaN(Min) || Double.IsInfinity(Min))
            {
                result.Layout |= Charting2.Sides.AutoMin;
            }

            if (Double.IsNaN(Max) || Double.IsInfinity(Max))
            {
                result.Layout |= Charting2.Sides.AutoMax;
            }


            if (this.SmartLabels == true)
                result.Layout |= Charting2.Sides.SmartLabels;

            // Band stays unset when Scroll has been set to null.
            if (m_Scroll != null)
            {
                result.Band = m_Scroll.CreateNative(generation);
            }

			result.Spacing = Position;
			result.TickOffset = m_TickOffset;

			result.StaggerLabels = m_StaggerLabels;

            // The axis registers itself as the mouse handler only when NeedMouseHandling asks for
            // it; otherwise MouseHandler stays unset.
            if (((IMouseEnabled)this).NeedMouseHandling())
                result.MouseHandler = this;

            return result;
        }

        /// <summary>
        /// Property-grid converter for AxisType. GetStandardValues filters the enum values through
        /// InstanceCloner.FilterStandardValues, and IsValid rejects types that the series using the
        /// axis cannot take.
        /// </summary>
        public class FilteredTypeConverter : EnumConverter
        {
            public FilteredTypeConverter(Type type)
                :
                base(type)
            {
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return InstanceCloner.FilterStandardValues(context, this, base.GetStandardValues(context));
            }
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                AxisType axisType = (AxisType)value;

                // With one axis selected, the instance is that axis. With several selected it is
                // an array, and every axis in it must accept the type. Any other instance accepts
                // all values.
                if (context.Instance is AxisBase)
                {
                    AxisBase axis = (AxisBase)context.Instance;
                    return CorrectAxisType(axis, axisType);
                }
                else if (context.Instance is Array)
                {

                    foreach (AxisBase axis in (Array)context.Instance)
                    {
                        if (!CorrectAxisType(axis, axisType))
                            return false;
                    }
                }

                return true;
            }
            /// <summary>
            /// Only series whose AxisX is this axis constrain the type: a categorical chart needs
            /// Auto, and any other chart needs a non-Auto type. An axis with no parent, or with no
            /// such series, accepts anything. For example, on the X axis of a categorical series,
            /// Auto gives true and Numerical gives false.
            /// </summary>
            private static bool CorrectAxisType(AxisBase axis, AxisType suggestedAxisType)
            {
                if (axis.Parent == null)
                    return true;

                foreach (IGraphItem item in axis.Parents)
                {
                    Series series = item as Series;
                    if ((series != null) && (series.AxisX == axis))
                    {
                        if (series.ChartConfig.IsCategorical)
                        {
                            if (suggestedAxisType != AxisType.Auto)
                                return false;
                        }
                        else
                        {
                            if (suggestedAxisType == AxisType.Auto)
                                return false;
                        }
                    }
                }
                return true;
            }
        }
	}
}
