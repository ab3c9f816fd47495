/*
 * Holds one chart series whose values come either from an explicit point collection or from X and
 * Y member names bound to the owning chart's data source, and turns those values and its style
 * properties into the rendering core's layer and series-view objects. Three version numbers drawn
 * from one counter decide whether CachedData is rebuilt by binding or from the point collection,
 * and the Points getter copies freshly bound data back into points. Property setters validate,
 * notify the collection and mark data for refresh, and most restore the old value when validation
 * throws an ArgumentException. Nested converters narrow what a property grid offers for chart
 * type, axes and member names. TooltipFormatter rewrites data-bound placeholders in label and
 * tooltip formats into indexed references to copied value arrays.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using DataDynamics.SharpGraph.Windows.Annotations;
using DataDynamics.SharpGraph.Graphics;
using System.Globalization;
using System.Xml.Serialization;
using System.Collections;
using System.Reflection;
using DataDynamics.SharpGraph.Windows.Globalization;
using DataDynamics.SharpGraph.Windows.InternalC;
using myw = global::DataDynamics.SharpGraph.Windows;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Represents a set of data to graph.
	/// </summary>
	[TypeConverter(typeof(SeriesTypeConverter))]
	[DesignerSerializer(typeof(NodeSerializer), typeof(CodeDomSerializer))]
	public sealed partial class Series :	MouseEnabledComponent,
                                    StandardProperties
	{
        /// <summary>
        /// Replaces the point collection, makes this series its parent and subscribes to its Change
        /// event so later edits bump m_pointVersion. With forcePointsChanged true the handler runs
        /// at once, which raises the point version so the next CachedData read rebuilds from the
        /// new points and tells the owning collection. The Points getter passes false because it
        /// sets m_pointVersion itself right after attaching.
        /// </summary>
        internal void AttachPoints(DataPointsCollection newPoints, bool forcePointsChanged)
        {
            m_points = newPoints;
            ((IGraphItem)m_points).AttachParent(this);
            m_points.Change += m_points_ChangeHandler;

            if (forcePointsChanged)
            {
                m_points_ChangeHandler(this, null);
            }
        }

        /// <summary>
        /// Each point edit draws a fresh number from m_ver, so m_pointVersion becomes larger than
        /// m_obtainedDataVersion and the next CachedData read rebuilds from the points, unless
        /// bound data is newer still. The owning collection is then told about the change.
        /// </summary>
        void m_points_ChangeHandler(object sender, EventArgs e)
		{
		    m_pointVersion = m_ver.NextVersion;
			NotifySeriesChanged();
		}

        /// <summary>
        /// Raises m_dataVersion only for a bound series unless forced. The member setters force it
        /// whenever the old or the new member name is non-empty, so removing the last binding still
        /// invalidates the bound cache. Example: X member going from empty to "Date" with no Y
        /// members gives IsBound false but force true, so the data version rises and the next
        /// CachedData read rebinds.
        /// </summary>
        internal void MarkForRefresh(bool forceIncrease)
        {
            if (IsBound || forceIncrease)
            {
                m_dataVersion = m_ver.NextVersion;
            }
        }

        /// <summary>
        /// Only the Y member list makes a series bound; an X member on its own does not.
        /// </summary>
        private bool IsBound
        {
            get { return ! IsNullString(m_valueMembersCommaSeparated); }
        }

	    /// <summary>
	    /// Whitespace-only text counts as empty, so a Y member list of "  " leaves the series
	    /// unbound.
	    /// </summary>
	    private bool IsNullString(string value)
	    {
	        return value == null || value.Trim().Length == 0;
	    }

	    /// <summary>
	    /// The parent, when present, is cast to SeriesCollection; with no parent the notification
	    /// is skipped.
	    /// </summary>
	    private void NotifySeriesChanged()
        {
            SeriesCollection sc = (SeriesCollection)Parent;
            if (sc != null)
            {
                sc.NotifySeriesChanged(this);
            }
        }

        /// <summary>
        /// Rebuilds lazily: newer bound data wins over newer point edits, and when neither is newer
        /// than m_obtainedDataVersion the stored array is returned unchanged. Example: data version
        /// 0, point version 3, obtained 2 gives a rebuild from points and obtained becomes 3. The
        /// getter then walks to the root holder to learn whether the control is in design mode.
        /// </summary>
        internal PointData[] CachedData
        {
            get
            {
                if (m_dataVersion > m_obtainedDataVersion)
                {
                    GetBoundData();
                }
                else if (m_pointVersion > m_obtainedDataVersion)
                {
                    GetPoints();
                }

                IGraphItem root = this;
                while (root.Parent != null)
                    root = root.Parent;
                SharpGraphPropertyHolder control = root as SharpGraphPropertyHolder;
                // Sample values replace a null or empty cache only in design mode; at run time an
                // empty array is returned as is, so callers see zero points.
                if (control != null && control.InDesignMode)
                {
                    if (m_cachedData == null || m_cachedData.Length == 0)
                        return DummyData;
                }

                return m_cachedData;
            }
        }

        /// <summary>
        /// Built once and reused until the Type setter clears it: 10 points of 4 Y values each. The
        /// X value stays null for categorical chart types and is a random sample value for the
        /// others, which is why a type change has to drop it.
        /// </summary>
        private PointData[] DummyData
        {
            get
            {
                if (m_dummyData == null)
                {
                    m_dummyData = new PointData[10];
                    for (int i = 0; i < 10; i++)
                    {
                        object[] yvalues = new object[4];
                        for (int j = 0; j < 4; j++)
                        {
                            yvalues[j] = DummyDataValue;
                        }

                        object xvalue = null;
                        if (ChartConfig.IsCategorical == false)
                        {
                            xvalue = DummyDataValue;
                        }

                        m_dummyData[i] = new PointData(
                            xvalue,
                            yvalues
                            );
                    }
                }

                return m_dummyData;
            }
        }

        /// <summary>
        /// The fixed seed makes the sample sequence repeat from one run to the next. The generator
        /// is static, so the values one series receives depend on how many were drawn before it by
        /// other series.
        /// </summary>
        private static Random m_dummyDataRandom = new Random(32784748);

        /// <summary>
        /// Yields a whole number from 10 up to 99 as a double, because NextDouble stays below 1 and
        /// the cast truncates. Example: NextDouble 0.5 gives 10 + (int)(90 × 0.5) = 55.
        /// </summary>
        private static double DummyDataValue
        {
            get { return DummyValueMin + (int)((DummyValueMax - DummyValueMin) * m_dummyDataRandom.NextDouble()); }
        }

        /// <summary>
        /// Walks to the root to find the holder and takes its chart's DataSource; a series not yet
        /// under a holder binds against null.
        /// </summary>
        private void GetBoundData()
        {
            IGraphItem root = this;
            while (root != null && root.Parent != null)
                root = root.Parent;

            SharpGraphPropertyHolder holder = root as SharpGraphPropertyHolder;
            object dataSource = holder != null ? holder.chart.DataSource : null;

            // A null binding result becomes an empty array, so this path always leaves an array in
            // m_cachedData. Recording m_dataVersion as obtained stops further rebinding until
            // MarkForRefresh raises the data version again.
            m_cachedData = BindingUtil.GetSeriesPoints(this, dataSource);
            if (m_cachedData == null)
            {
                m_cachedData = new PointData[0];
            }

            m_obtainedDataVersion = m_dataVersion;
        }

        /// <summary>
        /// Copies each DataPoint into a PointData for CachedData. Y values whose DateTime flag is
        /// set are turned back from OLE Automation doubles into DateTime, the rest stay boxed
        /// doubles, and an empty point becomes a partial one. Recording m_pointVersion as obtained
        /// stops repeated rebuilds until the collection changes again.
        /// </summary>
        private void GetPoints()
        {
            int psCount = m_points.Count;

            m_cachedData = new PointData[psCount];

            for (int i = 0; i < psCount; i++)
            {
                DataPoint p = m_points[i];

                object[] yValues = new object[p.YValues.values.Length];

                for (int j = 0; j < p.YValues.values.Length; j++)
                {
                    if (p.YValues.IsDateTime(j) )
                    {
                        yValues[j] = DateTime.FromOADate(p.YValues.values[j]);
                    }
                    else
                    {
                        yValues[j] = p.YValues.values[j];
                    }
                }

                PointData vo = new PointData(p.XValue, yValues);
                vo.IsPartial = p.IsEmpty;

                m_cachedData[i] = vo;
            }

            m_obtainedDataVersion = m_pointVersion;
        }

        /// <summary>
        /// Inverse of GetPoints for arrays produced by binding: each Y value becomes a double plus
        /// a flag telling whether it was a DateTime. The first null Y value marks the point empty
        /// and stops the scan, so the slots after it keep 0. Example: Y values {5, null, 7} give
        /// values {5, 0, 0}, flags all false and isEmpty true.
        /// </summary>
        static internal DataPointsCollection ToDataPoints(PointData[] pointsArray)
        {
            DataPointsCollection points = new DataPointsCollection();

            for (int i = 0; i < pointsArray.Length; i++)
            {
                PointData vo = pointsArray[i];
                int count = vo.YValues.Length;

                double[] values = new double[count];
                bool[] dateTimeFlags = new bool[count];
                bool isEmpty = false;

                for (int j = 0; j < count; j++)
                {
                    object arg = vo.YValues[j];
                    if (arg == null)
                    {
                        isEmpty = true;
                        break;
                    }

                    values[j] = ConvertToDouble(arg);
                    dateTimeFlags[j] = typeof(DateTime).IsAssignableFrom(vo.YValues[j].GetType());
                }

                DataPoint dp = new DataPoint(vo.XValue, new DoubleArray(values, dateTimeFlags), isEmpty);
                points.Add(dp);
            }

            return points;
        }

        /// <summary>
        /// Numbers and numeric text convert with the invariant culture, so "1.5" reads as 1.5 in
        /// any locale. A DateTime, whose conversion to double throws InvalidCastException, is
        /// caught and stored as its OLE Automation value. Other failures, such as a FormatException
        /// from non-numeric text, reach the caller.
        /// </summary>
        static internal double ConvertToDouble(object arg)
        {
            try
            {
                return Convert.ToDouble(arg, CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                DateTime dt = Convert.ToDateTime(arg, CultureInfo.InvariantCulture);
                return dt.ToOADate();
            }
        }

        #region core object generation helpers

        internal Charting2.IPointNamer CreateDataView()
        {
            return new PointNamer(this);
        }

        /// <summary>
        /// Sizes the provider array by the widest point: slot 0 always holds the X series and slots
        /// 1 to n one series per Y index. Example: points with 1, 3 and 2 Y values give 4 entries;
        /// no data at all gives only the X slot. Reading CachedData here may rebind or rebuild the
        /// cache first.
        /// </summary>
        internal Charting.IDataSeries[] CreateSeriesArray()
        {
            int datasCount = 0;
            foreach(PointData value in CachedData)
            {
                int curCount = value.YValues.Length;
                if ( curCount > datasCount)
                {
                    datasCount = curCount;
                }
            }
            Charting.IDataSeries[] seriesDataProviders = new Charting.IDataSeries[datasCount + 1];
            seriesDataProviders[0] = new XValueSeries(this);
            for (int i = 0; i < datasCount; i++ )
            {
                seriesDataProviders[i + 1] = new YValueSeries(this, i);
            }

			return seriesDataProviders;
        }
        #endregion

        /// <summary>
        /// GetCoreSeriesView checks this and, on true, sets m_core.Renderer to this series.
        /// </summary>
        protected override bool NeedMouseHandling() { return true; }

        /// <summary>
        /// Sets the control's tooltip only while the UseCustomTooltips flag is clear. The hovered
        /// item comes from ItemCount, or from UserX truncated to int when ItemCount is negative, so
        /// UserX 2.7 picks item 2. Text is rebuilt only when that item differs from the last one
        /// shown and lies inside Points, so moving within one item does not reformat. The resolved
        /// InternalFormat, which carries data-bound placeholders, is preferred over the raw Format.
        /// </summary>
        public override void OnMouseMove(GraphMouseEventArgs e)
        {
            SharpGraph graph = e.Control as SharpGraph;
            if ( graph != null && (graph.UIOptions & UIOptions.UseCustomTooltips) == 0)
            {
                Charting2.ChartLayer renderer = m_core.ParentLayer;
                int itemNumber = e.ItemCount;
                if (itemNumber < 0)
                {
                    itemNumber = (int)e.UserX;
                }
                if ( renderer != null && itemNumber >= 0 
                    && m_lastTooltipItemIndex != itemNumber
                    && itemNumber < Points.Count )
                {
                    LabelInfo li = GetTooltip(itemNumber);

                    if (li != null)
                    {
                        string tooltip = renderer.FormatLabel(m_core, itemNumber,
                            li.InternalFormat != null ? li.InternalFormat : li.Format);

                        graph.SetToolTipText(tooltip);

                        m_lastTooltipItemIndex = itemNumber;
                    }
                }
            }

            base.OnMouseMove (e);
        }

        /// <summary>
        /// A tooltip set on the point itself overrides the series-wide one; when the index is past
        /// the last point or the point has none, the series tooltip is returned, which may be null.
        /// </summary>
        private LabelInfo GetTooltip(int itemNo)
        {
            LabelInfo li = (LabelInfo)Properties[GetPropertyKey(CustomPropertyType.Tooltip)];
            if (Points.Count > itemNo)
            {
                LabelInfo li1 = (LabelInfo)Points[itemNo].Properties[GetPropertyKey(CustomPropertyType.Tooltip)];
                if (li1 != null)
                    li = li1;
            }

            return li;
        }

        /// <summary>
        /// When the core layer still holds Data it is cleared and the control repainted. Then, if a
        /// tooltip was shown, its text is cleared and the remembered index reset to -1, so hovering
        /// the same item again sets the tooltip anew.
        /// </summary>
        public override void OnMouseLeave(GraphMouseEventArgs e)
        {
            if (m_core != null && m_core.ParentLayer != null 
                && m_core.ParentLayer.Data != null)
            {
                SharpGraph graph = e.Control as SharpGraph;
                m_core.ParentLayer.Data = null;
                graph.Invalidate();
            }

            if (m_lastTooltipItemIndex >= 0)
            {
                SharpGraph graph = e.Control as SharpGraph;
                if (graph != null)
                {
                    graph.SetToolTipText(null);
                }

                m_lastTooltipItemIndex = -1;
            }
            
            base.OnMouseLeave (e);
        }

        #region IProperties Members
        /// <summary>
        /// destined for internal use
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ChartTypeConfig ChartConfig { get { return ChartTypeConfigs.GetConfigForChartType(Type); } }

        /// <summary>
        /// Overrides the default <see cref="AttachParent"/>.
        /// </summary>
        /// <param name="parent"></param>
        internal override void AttachParent(IGraphItem parent)
        {
            // The palette is resolved again after attaching because a series with
            // ColorPalette.None takes the palette of the root holder, which is reachable only once
            // the parent chain exists.
            base.AttachParent(parent);

            ReinitializeChartTypeProperties(m_paletteColors, m_customProperties, ChartConfig, false);
        }

        /// <summary>
        /// Creating copy of this object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // After the base copy, the clone gets clones of the custom properties, points and
            // annotations, each reparented to the clone. Points are attached with forcing so the
            // clone's point version rises. Resetting the obtained version and the cache makes the
            // clone build its own data on first read instead of sharing this series' array.
            Series c = (Series)base.Clone();
            c.Properties = (CustomProperties)m_customProperties.Clone();
            c.AttachPoints((DataPointsCollection)m_points.Clone(), true);
            c.m_annotations = (AnnotationsCollection)m_annotations.Clone();
            ((IGraphItem)c.m_annotations).AttachParent(c);

            c.m_obtainedDataVersion = 0;
            c.m_cachedData = null;

            return c;
        }
        #endregion

        #region private members

        /// <summary>
        /// Maps a property kind to the string key used for every CustomProperties lookup in this
        /// class, so series and point properties share the same keys.
        /// </summary>
        static internal string GetPropertyKey(CustomPropertyType pt)
        {
            return ChartTypeConfigs.GetPropertyName(pt);
        }

        /// <summary>
        /// Pre-increments, so the first version handed out is 1 and the initial 0 in the version
        /// fields means nothing has been recorded yet.
        /// </summary>
        private class VersionCounter
        {
            private int m_generation = 0;
            public int NextVersion { get { return ++m_generation; } }
        }

        private const int DummyPointCount = 10;
        private const int DummyValueCount = 4;
        private const double DummyValueMin = 10d;
        private const double DummyValueMax = 100d;

        private ChartType m_chartType;
        private AxisBase m_xAxis;
        private AxisBase m_yAxis;
        private DataPointsCollection m_points;
        private AnnotationsCollection m_annotations;

        /// <summary>
        /// NaN is the default z-order and is passed unchanged to the core layer by
        /// CreateCoreSeries.
        /// </summary>
        private float m_zOrder = float.NaN;
		private bool m_visible = true;
		private ChartArea m_chartArea = null;
		private Legend m_legend = null;
        private CustomProperties m_customProperties = new CustomProperties();
        private string m_valueMemberX = null;
        private string m_valueMembersCommaSeparated = null;
        private ColorPalette m_paletteColors = ColorPalette.None;
        private bool m_displayInLegend = true;
        private string m_legendText = null;
        /// <summary>
        /// Providers kept here are what DependsOnSeries inspects; DataProviders hands out this live
        /// list.
        /// </summary>
        private ArrayList m_dataProviders = new ArrayList();

        /// <summary>
        /// Raised by the ChartArea and Legend setters on every assignment; nothing in this class
        /// lowers them.
        /// </summary>
        internal bool chartAreaChanged = false;
        internal bool legendChanged = false;

		/// <summary>
		/// One counter feeds both m_dataVersion and m_pointVersion, so the two compare directly:
		/// whichever was bumped later holds the larger number, which is what CachedData and the
		/// Points getter rely on.
		/// </summary>
		private VersionCounter m_ver = new VersionCounter();

        /// <summary>
        /// Shows which data are available
        /// </summary>
        int m_dataVersion = 0;

        /// <summary>
        /// Shows which version the points collection has
        /// </summary>
        int m_pointVersion = 0;

        /// <summary>
        /// Stores which data was used to generate m_cachedData
        /// </summary>
        int m_obtainedDataVersion = 0;

        /// <summary>
        /// All data
        /// </summary>
        PointData[] m_cachedData = new PointData[0];

        /// <summary>
        /// Sample data shown at design time when no data is available
        /// </summary>
        PointData[] m_dummyData = null;

        /// <summary>
        /// Index of the item whose tooltip is showing, or -1 when none; lets OnMouseMove skip
        /// reformatting while the pointer stays on one item.
        /// </summary>
        int m_lastTooltipItemIndex = -1;

        /// <summary>
        /// coreObject for the moment of last rendering
        /// </summary>
        Charting2.Series2 m_core = null;

        /// <summary>
        /// Generation for which m_core was built
        /// </summary>
        int m_renderedGeneration = -1;

        #endregion
        /// <summary>
        /// Points are attached without forcing, and the custom properties and annotations are
        /// parented to this series before Type is assigned. The Type setter applies style
        /// properties only when Bar2D differs from the field's initial value.
        /// </summary>
        public Series()
		{
            AttachPoints(new DataPointsCollection(), false);
            ((IGraphItem)m_customProperties).AttachParent(this);
            m_annotations = new myw.Annotations.AnnotationsCollection();
            ((IGraphItem)m_annotations).AttachParent(this);
            Type = ChartType.Bar2D;
		}

        /// <summary>
        /// Gets or sets the name of the data field in the data source used to place the item on the X axis.
        /// </summary>
        [TypeConverter(typeof(ValueMemberXConverter))]
        [DefaultValue("")] 
        [RefreshProperties(RefreshProperties.All)]
        public string ValueMemberX
        {
            get
            {
                return m_valueMemberX;
            }
            // The new name is validated in place. On ArgumentException the old name is restored
            // and validated again: if the old name fails as well, the error does not come from
            // this change, so the new name is kept and the usual notifications run; otherwise the
            // original exception is rethrown with the old name back. Refresh is forced when either
            // name is non-empty, so both adding and removing a binding rebuild data.
            set
            {
                if (m_valueMemberX != value)
                {
                    string backup = m_valueMemberX;
                    try
                    {
                        m_valueMemberX = value;
                        ValidateProperties();
                        NotifyOnAnyPropertyChange(value);
                        MarkForRefresh(!IsNullString(backup) || !IsNullString(m_valueMemberX));
                        NotifySeriesChanged();
                    }
                    catch ( ArgumentException caughtException )
                    {
                        m_valueMemberX = backup;
                        try
                        {
                            ValidateProperties();
                        }
                        catch (ArgumentException)
                        {
                            m_valueMemberX = value;
                            // notify series collection to update bitmap and legend
                            NotifyOnAnyPropertyChange(value);
                            MarkForRefresh(!IsNullString(backup) || !IsNullString(m_valueMemberX));
                            NotifySeriesChanged();

                            return;
                        }

                        throw caughtException;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the data field in the data source used to place the item on the Y axis.
        /// </summary>
        [TypeConverter(typeof(ValueMemberYConverter))]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.All)]
        public string ValueMembersY
        {
            get { return m_valueMembersCommaSeparated; }
            // Holds the comma-separated list of Y members; a non-empty list is what makes the
            // series bound. Uses the same rollback rule as ValueMemberX: keep the new value when
            // the old one fails validation too, otherwise restore it and rethrow.
            set
            {
                if (m_valueMembersCommaSeparated != value)
                {
                    string backup = m_valueMembersCommaSeparated;
                    try
                    {
                        m_valueMembersCommaSeparated = value;
                        ValidateProperties();
                        NotifyOnAnyPropertyChange(value);
                        MarkForRefresh(!IsNullString(backup) || !IsNullString(m_valueMembersCommaSeparated));
                        NotifySeriesChanged();
                    }
                    catch (ArgumentException caughtException)
                    {
                        m_valueMembersCommaSeparated = backup;
                        try
                        {
                            ValidateProperties();
                        }
                        catch (ArgumentException)
                        {
                            m_valueMembersCommaSeparated = value;
                            NotifyOnAnyPropertyChange(value);
                            MarkForRefresh(!IsNullString(backup) || !IsNullString(m_valueMembersCommaSeparated));
                            NotifySeriesChanged();

                            return;
                        }
                        throw caughtException;
                    }
                }
            }
        }

        /// <summary>
        /// Gest or sets the format of the graph. This property cannot be <see cref="ChartType.Unknown"/>.
        /// </summary>
        [TypeConverter(typeof(FilteredTypeConverter))]
        [RefreshProperties(RefreshProperties.All)] 
        public ChartType Type
		{
			get { return m_chartType; }
			// The new type is stored and announced before validation; when validation rejects it,
			// for example because the X axis is categorical and the new type is not, the old type
			// is put back and the exception propagates. On success the style properties are
			// re-registered for the new type and the sample data dropped, since whether its X
			// values are null depends on the type.
			set
			{
				if(m_chartType != value)
				{
                    ChartType backup = m_chartType;
                    m_chartType = value;
                    // notify series collection to update bitmap and legend
                    NotifyOnAnyPropertyChange(value);

                    try
                    {
                        ValidateProperties();
                    }
                    catch (ArgumentException caughtException)
                    {
                        m_chartType = backup;
                        throw caughtException;
                    }

                    ApplyStyleProperties();
                    m_dummyData = null;
				}
			}
		}

        /// <summary>
        /// Gets or sets X axis.
        /// </summary>
        [TypeConverter(typeof(FilteredXAxisConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(null)]
        public AxisBase AxisX
        {
            get { return m_xAxis; }
            // Assigning the same axis returns at once without notifying. The previous axis is told
            // to drop this series only after the notification succeeded, so a rejected assignment
            // leaves both axes as they were.
            set
            {
                if (m_xAxis == value)
                {
                    return;
                }

                AxisBase backup = m_xAxis;
                m_xAxis = value;
                try
                {
                    // notify series collection to update bitmap and legend
                    NotifyOnAnyPropertyChange(value);
                }
                catch (ArgumentException caughtException)
                {
                    m_xAxis = backup;
                    throw caughtException;
                }

                if (backup != null)
                {
                    backup.RemoveSeries(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Y axis.
        /// </summary>
        [TypeConverter(typeof(FilteredYAxisConverter))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        public AxisBase AxisY
        {
            get { return m_yAxis; }
            // Same order as AxisX: store, notify, restore on ArgumentException, and only then
            // detach this series from the previous Y axis.
            set
            {
                if (m_yAxis == value)
                {
                    return;
                }

                AxisBase backup = m_yAxis;
                m_yAxis = value;
                try
                {
                    // notify series collection to update bitmap and legend
                    NotifyOnAnyPropertyChange(value);
                }
                catch (ArgumentException caughtException)
                {
                    m_yAxis = backup;
                    throw caughtException;
                }

                if (backup != null)
                {
                    backup.RemoveSeries(this);
                }
            }
        }
 
        /// <summary>
        /// Gets or sets the z-order of this series that group these series by axis and 
        /// determines which series will be rendered on top.
        /// </summary>
        [DefaultValue(float.NaN)]
        [TypeConverter(typeof(FloatConverterWithAuto))]
        public float ZOrder
        {
            get { return m_zOrder; }
            // No equality check: every assignment marks the series dirty, so the next
            // GetCoreSeriesView call rebuilds the core series.
            set
            {
                m_zOrder = value;
                ((IGraphItem)this).IsDirty = true;
            }
        }

        /// <summary>
        /// Visible
        /// </summary>
        [DefaultValue(true)]
        public bool Visible
		{
			get { return m_visible; }
			// Every assignment marks the series dirty, even when the value is unchanged.
			set
			{
				m_visible = value;
                ((IGraphItem)this).IsDirty = true;
			}
		}

        /// <summary>
        /// Gets or sets ChartArea
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public ChartArea ChartArea
		{
			get { return m_chartArea; }
			// When the new area has more than four axes, an axis already in that area is kept and
			// a missing or foreign one is replaced by the area's first axis for X and its third
			// for Y; otherwise both axes are cleared. The replacements go through the axis
			// setters, so the previous axes drop this series. chartAreaChanged is raised on every
			// assignment, including the same area.
			set
			{
				m_chartArea = value;
                chartAreaChanged = true;

                if (m_chartArea != null && m_chartArea.Axes.Count > 4)
                {
                    if (AxisX == null || ! IsAxisBelongsChartArea(AxisX, m_chartArea))
                    {
                        AxisX = m_chartArea.Axes[0];
                    }

                    if (AxisY == null || !IsAxisBelongsChartArea(AxisY, m_chartArea))
                    {
                        AxisY = m_chartArea.Axes[2];
                    }
                }
                else
                {
                    AxisX = null;
                    AxisY = null;
                }

                NotifyOnAnyPropertyChange(value);
			}
		}

		/// <summary>
        /// Gets or sets Legend
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public Legend Legend
		{
			get { return m_legend; }
			// legendChanged is raised on every assignment, even when the same legend is set again.
			set
			{
				m_legend = value;
                legendChanged = true;
                NotifyOnAnyPropertyChange(value);
			}
		}

        /// <summary>
        /// Gets or sets chart-type-specific properties. This property is provided only for power 
        /// users only. 
        /// </summary>
        [DefaultValue(typeof(CustomProperties), "")]
        [RefreshProperties(RefreshProperties.All)]
        public CustomProperties Properties
        {
            get { return m_customProperties; }
            // A different set is re-registered for the current chart type and palette before the
            // change is announced, so it never reaches the collection without its type-specific
            // entries.
            set
            {
                if (m_customProperties != value)
                {
                    m_customProperties = value;
                    ApplyStyleProperties();
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of point values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        public DataPointsCollection Points
        {
            // When bound data is newer than the points, the cached bound values are copied into a
            // fresh point collection. At design time with no data CachedData returns the sample
            // array; the reference check catches that and attaches an empty collection, so sample
            // values never become points. Copying the data version into the point version stops
            // the next CachedData read from rebuilding from points it just produced, and means
            // reading Points can trigger a full rebind.
            get
            {
                if (m_dataVersion > m_pointVersion)
                {
                    if (CachedData == DummyData)
                    {
                        AttachPoints(ToDataPoints(new PointData[0]), false);
                    }
                    else
                    {
                        AttachPoints(ToDataPoints(CachedData), false);
                    }

                    m_pointVersion = m_dataVersion;
                }

                return m_points;
            }
        }

        /// <summary>
        /// This method should be public to activate property
        /// </summary>
        public bool ShouldSerializePoints()
        {
            // Points are written only when neither an X nor any Y member is set, so values pulled
            // from a data source are not stored with the series.
            return
                (m_valueMembersCommaSeparated == null || m_valueMembersCommaSeparated.Trim().Length == 0) &&
                (m_valueMemberX == null || m_valueMemberX.Trim().Length == 0);
        }

        /// <summary>
        /// Gets or sets the collection of annotations for this Series.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AnnotationsCollection Annotations { get { return m_annotations; } }

        /// <summary>
        /// Gets or sets the color palette for this Series. This property determines the default colors used for this Series.
        /// </summary>
        [DefaultValue(typeof(ColorPalette), "None")]
        [RefreshProperties(RefreshProperties.All)]
        public ColorPalette ColorPalette
        {
            get { return m_paletteColors; }
            // A different palette re-applies style properties to the series and to each point; an
            // unchanged value does nothing.
            set
            {
                if (m_paletteColors != value)
                {
                    m_paletteColors = value;
                    ApplyStyleProperties();
                }
            }
        }

        /// <summary>
        /// Specifes whether a Series entry will be added to the Legend object to describe this series.
        /// </summary>
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool DisplayInLegend
        {
            get { return m_displayInLegend; }
            set
            {
                if (m_displayInLegend != value)
                {
                    m_displayInLegend = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a series label shown in legend.
        /// </summary>
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.All)]
        public string LegendText
        {
            get { return m_legendText; }
            // Any non-empty text switches DisplayInLegend on; clearing the text leaves
            // DisplayInLegend as it was. Null or empty text makes GetCoreSeriesView label the
            // series with Name instead.
            set
            {
                if (m_legendText != value)
                {
                    m_legendText = value;
                    if (m_legendText != null && m_legendText.Length > 0)
                    {
                        DisplayInLegend = true;
                    }
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets Backdrop
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Backdrop Backdrop
        {
            // Stored in Properties under the chart-type key, so it is written out as part of
            // Properties rather than on its own.
            get { return (Backdrop)Properties[GetPropertyKey(CustomPropertyType.Backdrop)]; }
            set { Properties[GetPropertyKey(CustomPropertyType.Backdrop)] = value; }
        }

        /// <summary>
        /// Gets BorderLine
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Line BorderLine
        {
            // Like Backdrop, read from and written to Properties by key; the cast fails if that
            // entry holds another type.
            get { return (Line)Properties[GetPropertyKey(CustomPropertyType.BorderLine)]; }
            set { Properties[GetPropertyKey(CustomPropertyType.BorderLine)] = value; }
        }

        /// <summary>
        /// Gets or sets Line
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Line Line
        {
            // Line takes precedence over BorderLine when a line style object is built in
            // GenerateStyleObject.
            get { return (Line)Properties[GetPropertyKey(CustomPropertyType.Line)]; }
            set { Properties[GetPropertyKey(CustomPropertyType.Line)] = value; }
        }

        /// <summary>
        /// Gets or sets Marker
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Marker Marker
        {
            // GetCoreSeriesView reads the marker from the palette-colored clone of these
            // properties, not from this value directly.
            get { return (Marker)Properties[GetPropertyKey(CustomPropertyType.Marker)]; }
            set { Properties[GetPropertyKey(CustomPropertyType.Marker)] = value; }
        }

        /// <summary>
        /// Gets or sets Tooltip
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LabelInfo Tooltip
        {
            // Shares its key with the per-point tooltip that GetTooltip prefers when present.
            get { return (LabelInfo)Properties[GetPropertyKey(CustomPropertyType.Tooltip)]; }
            set { Properties[GetPropertyKey(CustomPropertyType.Tooltip)] = value; }
        }

        #region INamedProperty
        /// <summary>
        /// <see cref="INamedProperty.Name"/>
        /// </summary>
        [DefaultValue((string)null)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            // Blank or whitespace names are rejected, and every parent SeriesCollection checks
            // uniqueness with the new name already in place. Any ArgumentException restores the
            // old name before rethrowing; the change is announced only after all checks pass.
            set
            {
                string backup = base.Name;
                try
                {
                    base.Name = value;
                    if (base.Name == null || base.Name.Trim().Length == 0)
                    {
                        throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_NotNullString", new object[] { "Name" }), "Name");
                    }

                    foreach (IGraphItem parent in Parents)
                    {
                        SeriesCollection parentCollection = parent as SeriesCollection;
                        if (parentCollection != null)
                        {
                            parentCollection.CheckUniqueName();
                        }
                    }
                }
                catch (ArgumentException caughtException)
                {
                    base.Name = backup;
                    throw caughtException;
                }

                NotifyOnAnyPropertyChange(value);
            }
        }
        #endregion INamedProperty

        #region internal properties
        internal ArrayList DataProviders {  get { return m_dataProviders; } }

        /// <summary>
        /// Collects series referenced directly by a provider and those referenced by a formula's
        /// own providers, one level deep. A series referenced twice is listed twice, and providers
        /// of other kinds contribute nothing.
        /// </summary>
        internal ArrayList DependsOnSeries
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (DataProvider dp in DataProviders)
                {
                    SeriesReferenceDataProvider srdp = dp as SeriesReferenceDataProvider;
                    if (srdp != null)
                    {
                        result.Add(srdp.ReferencedSeries);
                    }
                    else
                    {
                        FormulaDataProvider fdp = dp as FormulaDataProvider;
                        if (fdp != null)
                        {
                            foreach (DataProvider formulaDp in fdp.InternalDataProviders)
                            {
                                SeriesReferenceDataProvider formulaSrdp = formulaDp as SeriesReferenceDataProvider;
                                if (formulaSrdp != null)
                                {
                                    result.Add(formulaSrdp.ReferencedSeries);
                                }
                            }
                        }
                    }
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Categorical chart types need a categorical X axis and the others any non-categorical
        /// one; with no X axis this check is skipped. Member bindings are then validated starting
        /// at depth 0.
        /// </summary>
        protected override void CheckPropertiesValidityImpl(SharpGraph control)
        {
            if (AxisX != null)
            {
                if (ChartConfig.IsCategorical)
                {
                    if (AxisX.AxisType != AxisType.Categorical)
                    {
                        throw new ArgumentException(
                            StringResourceLoader.GetFormattedString("Exception_Requires_Axis_Category", new object[] { Type, AxisX.AxisType }));
                    }
                }
                else
                {
                    if (AxisX.AxisType == AxisType.Categorical)
                    {
                        throw new ArgumentException(
                            StringResourceLoader.GetFormattedString("Exception_Requires_Axis_Numerical", new object[] { Type, AxisX.AxisType }));
                    }
                }
            }

            ValidateValueMembers(control, 0);
        }

        /// <summary>
        /// Resolves the X and Y members against the data source and the sibling series, builds any
        /// formula engine, and checks each provider for recursion. Any error becomes an
        /// ArgumentException, which is what the member setters catch to roll back.
        /// </summary>
        internal void ValidateValueMembers(SharpGraph control, int currentDepth)
        {
            object datasource = control.DataSource;
            ArrayList memberBasedDataObtainers;
            ArrayList internalProviders = new ArrayList();

            SeriesCollection sc = (SeriesCollection)Parent;
            try
            {
                BindingUtil.ResolveProviders(m_valueMemberX, datasource, sc, m_valueMembersCommaSeparated, datasource, out memberBasedDataObtainers, internalProviders);

                FormulaEngine addp = BindingUtil.CreateFormulaEngine(internalProviders);

                foreach(DataProvider provider in internalProviders)
                {
                    if (sc.Count > 0)
                    {
                        // The recursion check runs only when the collection holds series and
                        // receives the series count and the current depth.
                        BindingUtil.CheckSeriesRecursion(control, provider, sc.Count, currentDepth);
                    }

                    if (currentDepth == 0 && provider.Count > 0)
                    {
                        // The value read is discarded; reading the first value at top level makes
                        // a broken provider throw during validation, where it is turned into an
                        // ArgumentException below.
                        object val = provider[0];
                    }
                }

                // The formula engine is released once the checks are done; no engine means nothing
                // to release.
                if (addp != null)
                    addp.Unprepare();
            }
            catch (Exception caughtException)
            {
                if (caughtException is ArgumentException)
                {
                    throw caughtException;
                }
                else
                {
                    throw new ArgumentException(StringResourceLoader.GetString("Exception_Invalid_ValueMember"), caughtException);
                }
            }
        }

        /// <summary>
        /// Reinitialize properties related to chart type change. 
        /// </summary>
        internal void ApplyStyleProperties()
        {
            // Series-level properties get the full type-specific set, then each point gets only
            // the point-overridable part. Reading Points may rebind from the data source; any
            // exception there is swallowed, so the series-level style still applies and the points
            // are left as they were.
            ApplyChartStyle(m_chartType, m_paletteColors, m_customProperties, false);
            DataPointsCollection dps = null;
            try
            {
                dps = Points;
            }
            catch { }
            if (dps != null)
            {
                foreach (DataPoint dp in dps)
                {
                    ApplyChartStyle(m_chartType, m_paletteColors, dp.Properties, true);
                }
            }
        }

        /// <summary>
        /// False when either argument is null or the area has no axis collection; otherwise
        /// membership in the area's axes.
        /// </summary>
        private bool IsAxisBelongsChartArea(AxisBase axis, ChartArea chartArea)
        {
            if (chartArea == null || axis == null || chartArea.Axes == null)
            {
                return false;
            }
            return chartArea.Axes.Contains(axis);
        }

        /// <summary>
        /// Writing leaves Points out when data is excluded or the series is bound; reading leaves
        /// it out only when data is excluded. Any other direction throws.
        /// </summary>
        internal override PropertyInfo[] GetPropertiesForXmlSerialization(GraphXmlSerializationContext context)
        {
            PropertyInfo[] properties = base.GetPropertiesForXmlSerialization(context);
            bool skipPoints;
            switch (context.Direction)
            {
                case GraphXmlSerializationContext.DirectionType.ToXml:
                    skipPoints = !context.IncludeData || !ShouldSerializePoints();
                    break;
                case GraphXmlSerializationContext.DirectionType.FromXml:
                    skipPoints = !context.IncludeData;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("context.Direction");
            }

            if (skipPoints)
            {
                return InstanceCloner.FilterProperties(properties, new string[] { "Points" });
            }

            return properties;
        }

        /// <summary>
        /// Reinitialize properties related to chart type change. 
        /// Should be implemented if property values in the related 
        /// CustomProperties collection become not valid after chart 
        /// type change
        /// </summary>
        /// <param name="type"></param>
        /// <param name="palette"></param>
        /// <param name="customProperties"></param>
        /// <param name="isDataPoint"></param>
        static internal void ApplyChartStyle(ChartType type, ColorPalette palette, CustomProperties customProperties, bool isDataPoint)
        {
            // Prunes the property set first, then registers each property type the chart type
            // declares; data points get only the point-overridable ones, so they cannot carry
            // series-only settings. Palette handling is refreshed last.
            customProperties.RemoveExcessiveProperties();

            ChartTypeConfig config = ChartTypeConfigs.GetConfigForChartType(type);
            foreach (KeyValuePair cpe in config.PropertiesTypes)
            {
                if (isDataPoint == false || cpe.IsPointOverridable)
                {
                    customProperties.SetProperty(cpe.Key, (System.Type)cpe.Value, cpe.Validator);
                }
            }

            ReinitializeChartTypeProperties(palette, customProperties, config, isDataPoint);
        }

        static private void ReinitializeChartTypeProperties(ColorPalette colorPalette, CustomProperties customProperties, ChartTypeConfig chartTypeConfig, bool isDataPoint)
        {
            // A series with no palette of its own walks from its properties to the root and takes
            // the holder's palette; when the chain does not reach a holder the current palette
            // settings stay untouched. Data points never inherit this way. Example: series None
            // under a holder with a palette gets that palette's colorer; a point with None has its
            // colorer and handler cleared.
            if (colorPalette == ColorPalette.None && !isDataPoint)
            {
                IGraphItem control = customProperties;
                while (control.Parent != null)
                {
                    control = control.Parent;
                }
                SharpGraphPropertyHolder holder = control as SharpGraphPropertyHolder;
                if (holder != null)
                {
                    colorPalette = holder.Palette;
                }
                else
                {
                    return;
                }
            }

            if (colorPalette == ColorPalette.None)
            {
                customProperties.PaletteColorer = null;
                customProperties.ColorPaletteHandler = null;
                return;
            }

            customProperties.PaletteColorer = PaletteColorerFactory.GetColorer(colorPalette);
            customProperties.ColorPaletteHandler = chartTypeConfig.ColorPaletteHandler;
        }

        /// <summary>
        /// Series build their core objects through CreateCoreSeries and GetCoreSeriesView instead.
        /// </summary>
        internal override Charting2.CoreFill ToCoreObject(int generation)
        {
            throw new InvalidOperationException("call is not valid for this object type");
        }

        /// <summary>
        /// Converts to the object that is used for actual graph rendering
        /// </summary>
        /// <param name="control"></param>
        /// <param name="generation"></param>
        /// <returns></returns>
        internal Charting2.ChartLayer CreateCoreSeries(SharpGraph control, int generation)
        {
            // Builds the core layer on the X and Y axes' core objects for this generation; an
            // unknown chart type stops here.
            ChartTypeConfig config = ChartTypeConfigs.GetConfigForChartType(m_chartType);
            if (config == null)
            {
                throw new NotImplementedException("chart type:" + m_chartType);
            }

            // Throws when exactly one of "axis is categorical" and "type is categorical" holds.
            // Example: a categorical axis with a numeric type gives true ^ false, so it throws;
            // matching kinds give false.
            if ((AxisX.AxisType == AxisType.Categorical) ^ config.IsCategorical)
            {
                throw new InvalidOperationException("Wrong type of axis. Axis X should be " + (config.IsCategorical ? AxisType.Categorical : AxisType.Numerical));
            }

            float zOrder = (float)ZOrder;

            Charting2.ChartLayer s = new Charting2.ChartLayer((Charting2.ChartAxis)AxisX.GetCoreObject(generation), (Charting2.ChartAxis)AxisY.GetCoreObject(generation), zOrder);

            if (config.CoreRendererType != null)
            {
                // The renderer is created through the configured type's parameterless constructor.
                s.Renderer = (global::Axes.SeriesRenderer)config.CoreRendererType.GetConstructor(new Type[] {}).Invoke(new object[]{});
            }
            else
            {
                s.Renderer = null;
                throw new NotImplementedException("chart type:" + m_chartType);
            }

			// A renderer that supports scaling takes the Gap property, converted to float, as its
			// Scale when Gap is present and non-null.
			if (s.Renderer is global::Axes.IScalable
				&& GetProperyLinkedValue(Properties, CustomPropertyType.Gap) )
			{
				(s.Renderer as global::Axes.IScalable).Scale = System.Convert.ToSingle(Properties[GetPropertyKey(CustomPropertyType.Gap)]);
			}

            // For ClusteredBar the configured renderer is treated as a clustered renderer and
            // switched into clustered mode.
            if (m_chartType == ChartType.ClusteredBar)
            {
                (s.Renderer as global::Axes.CoreClusteredRenderer).IsClustered = true;
            }

			return s;
        }

        /// <summary>
        /// Rebuilds when the series is dirty, or when a non-zero generation differs from the last
        /// one rendered; generation 0 reuses the cached view unless dirty. Example: last rendered 5
        /// and clean: a call with 5 or 0 returns m_core as is, a call with 6 rebuilds and records
        /// 6.
        /// </summary>
        internal Charting2.Series2 GetCoreSeriesView(int generation, int colorIndex)
        {
            if (((IGraphItem)this).IsDirty || (generation != 0 && generation != m_renderedGeneration) )
            {
                ChartTypeConfig config = ChartTypeConfigs.GetConfigForChartType(m_chartType);
                if (config == null)
                {
                    throw new InvalidOperationException("ChartType " + m_chartType + " is not supported.");
                }

                m_core = new Charting2.Series2();
                GenerateDataProviders(m_core);

                CustomProperties customProperties;
                // The style is built from a palette-colored clone of Properties, and the same
                // clone feeds the marker below, so the marker shows the palette color for this
                // colorIndex.
                m_core.LabelSettings = GenerateStyleObject(Type, Properties, colorIndex, out customProperties);
                // Null or empty legend text falls back to Name.
                m_core.LabelText = LegendText == null || LegendText == string.Empty ? Name : LegendText;
                m_core.LabelVisible = DisplayInLegend;

                if (GetProperyLinkedValue(customProperties, CustomPropertyType.Marker))
                {
                    Marker marker = customProperties[GetPropertyKey(CustomPropertyType.Marker)] as Marker;
                    m_core.Style = (Charting2.Marker2)marker.ToCoreObject(generation);
                }

                m_core.DataPoints.PointStyles = new PointWidthCalculator(this, m_core.LabelSettings, m_core.Style);

                Charting.IDataSeries[] dataSeries = CreateSeriesArray();
                // XY types take the X series as their first source; the others start at the first
                // Y series. Sources are added until RequiredSeriesCount is reached. Example: a
                // non-XY type needing 4 sources with two Y values per point adds slots 1 and 2,
                // then the loop below pads two empty sources.
                int firstDataIndex = config.IsXY ? 0 : 1;
                int dataIndex = 0;
                for (int j = firstDataIndex; j < dataSeries.Length; j++)
                {
                    m_core.DataSources.Add(new Charting.StatisticalDataSource(dataSeries[j]));
                    if (++dataIndex >= config.RequiredSeriesCount)
                    {
                        break;
                    }
                }
                // Pads with empty sources so the core view always holds RequiredSeriesCount
                // sources, even with no data.
                while (dataIndex++ < config.RequiredSeriesCount)
                {
                    m_core.DataSources.Add(new Charting.StatisticalDataSource(Charting.EmptyDataSource.Instance) );
                }

                m_core.CurveFitter = CreateDataView();

                ((IGraphItem)this).IsDirty = false;
                // Stores the generation so a later call with the same number reuses this view.
                m_renderedGeneration = generation;

                if (this.NeedMouseHandling())
                {
                    m_core.Renderer = this;
                }
            }

            return m_core;
        }

        /// <summary>
        /// One formatter serves both the marker label and the tooltip, so a bound name used in both
        /// shares one index and one copied array, and all bound arrays end up in RawDataSources in
        /// index order. Requires the series to sit in a SeriesCollection whose parent is the
        /// chart's holder. An empty format clears InternalFormat, so a resolved format from an
        /// earlier pass is not kept.
        /// </summary>
        internal void GenerateDataProviders(Charting2.Series2 coreSeriesView)
        {
            TooltipFormatter dlp = new TooltipFormatter();

            SeriesCollection sc = Parent as SeriesCollection;
            SharpGraphPropertyHolder control = ((IGraphItem)sc).Parent as SharpGraphPropertyHolder;
            object datasource = control.chart.DataSource;
            Marker marker = Properties[GetPropertyKey(CustomPropertyType.Marker)] as Marker;
            if (marker != null && marker.Label != null)
            {
                if (marker.Label.Format != null && marker.Label.Format.Length > 0)
                {
                    marker.Label.InternalFormat = dlp.ResolveFormat(marker.Label.Format, datasource, sc);
                }
                else
                {
                    marker.Label.InternalFormat = null;
                }
            }
            LabelInfo tooltip = Properties[GetPropertyKey(CustomPropertyType.Tooltip)] as LabelInfo;
            if (tooltip != null)
            {
                if (tooltip.Format != null && tooltip.Format.Length > 0)
                {
                    tooltip.InternalFormat = dlp.ResolveFormat(tooltip.Format, datasource, sc);
                }
                else
                {
                    tooltip.InternalFormat = null;
                }
            }

            coreSeriesView.RawDataSources = dlp.GetBoundViews();
        }

        static private bool GetProperyLinkedValue(CustomProperties styleProps, CustomPropertyType property)
        {
            return GetProperyLinkedValue(styleProps, ChartTypeConfigs.GetPropertyName(property));
        }

        /// <summary>
        /// True only when the key exists and its value is non-null; a registered but unset property
        /// counts as absent, so the style keeps its own default.
        /// </summary>
        static private bool GetProperyLinkedValue(CustomProperties styleProps, string propertyName)
        {
            return styleProps.ContainsKey(propertyName) && styleProps[propertyName] != null;
        }

        /// <summary>
        /// The style class comes from the chart-type configuration via its parameterless
        /// constructor, with LineStyle as the default when none is configured.
        /// </summary>
        static private Charting2.StyleBase GenerateStyleObject(ChartType type, CustomProperties styleProps, int colorIndex, out CustomProperties palettedProps)
        {
            ChartTypeConfig config = ChartTypeConfigs.GetConfigForChartType(type);

            Charting2.StyleBase fz = null;

            if (config.CoreStyleType == null)
            {
                fz = new Charting2.LineStyle();
            }
            else
            {
                fz = (Charting2.StyleBase)config.CoreStyleType.GetConstructor(new Type[0]).Invoke(new object[0]);
            }

            return GenerateStyleObject( type, fz, styleProps, colorIndex, out palettedProps );
        }

        static private Charting2.StyleBase GenerateStyleObject
            ( ChartType type, Charting2.StyleBase styleBase,
            CustomProperties originalProps, int colorIndex, out CustomProperties styleProps)
        {
            // Works on a clone so the palette color applied here is never written back into the
            // series' own properties; the clone is handed back for the marker lookup.
            styleProps = (CustomProperties)originalProps.Clone();

            System.Drawing.Color color;
            // The color is picked by colorIndex from the palette colorer, or Transparent when a
            // handler exists without a colorer; the handler then stores it into the cloned
            // properties before they are mapped.
            if (styleProps.ColorPaletteHandler != null)
            {
                if (styleProps.PaletteColorer != null)
                {
                    color = styleProps.PaletteColorer.GetNextColor(colorIndex);
                }
                else
                {
                    color = System.Drawing.Color.Transparent;
                }

                styleProps.ColorPaletteHandler.ApplyColor(styleProps, color);
            }

            Charting2.LineStyle single = styleBase as Charting2.LineStyle;
            // Arrow styles are skipped here and handled by the next block. Line wins over
            // BorderLine when both are set.
            if (single != null && ( styleBase is Charting2.ArrowStyle == false) )
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Backdrop))
                {
                    single.Fill = new Charting2.CoreBackdrop(styleProps[GetPropertyKey(CustomPropertyType.Backdrop)] as DataDynamics.SharpGraph.Graphics.Backdrop);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Line))
                {
                    single.PrimaryLine = styleProps[GetPropertyKey(CustomPropertyType.Line)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                else if (GetProperyLinkedValue(styleProps, CustomPropertyType.BorderLine))
                {
                    single.PrimaryLine = styleProps[GetPropertyKey(CustomPropertyType.BorderLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
            }


            // Arrow styles take LineBackdrop as the arrow fill, Thickness as arrow length and
            // Width as arrow width.
            Charting2.ArrowStyle single2 = styleBase as Charting2.ArrowStyle;
            if (single2 != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Backdrop))
                {
                    single2.Fill = new Charting2.CoreBackdrop(styleProps[GetPropertyKey(CustomPropertyType.Backdrop)] as DataDynamics.SharpGraph.Graphics.Backdrop);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.LineBackdrop))
                {
                    single2.Arrow = new Charting2.CoreBackdrop(styleProps[GetPropertyKey(CustomPropertyType.LineBackdrop)] as DataDynamics.SharpGraph.Graphics.Backdrop);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.BorderLine))
                {
                    single2.PrimaryLine = styleProps[GetPropertyKey(CustomPropertyType.BorderLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Thickness))
                {
                    single2.ArrowLength = (float)styleProps[GetPropertyKey(CustomPropertyType.Thickness)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Width))
                {
                    single2.ArrowWidth = (float)styleProps[GetPropertyKey(CustomPropertyType.Width)];
                }
            }


            Charting2.SliceStyle bar = styleBase as Charting2.SliceStyle;
            if (bar != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.PointBarDepth))
                {
                    bar.Length = (float)styleProps[GetPropertyKey(CustomPropertyType.PointBarDepth)];
                }

                // HorizontalBar3D takes only the depth; shape, top percentage, vertex count and
                // rotation are left at the style's defaults.
                if (type != ChartType.HorizontalBar3D)
                {
                    if (GetProperyLinkedValue(styleProps, CustomPropertyType.BarType))
                    {
                        bar.Kind = (Charting2.PointShape)(int)styleProps[GetPropertyKey(CustomPropertyType.BarType)];
                    }
                    if (GetProperyLinkedValue(styleProps, CustomPropertyType.BarTopPercent))
                    {
                        // The stored float is truncated: 37.9 becomes 37.
                        bar.Percentage = (int)((float)styleProps[GetPropertyKey(CustomPropertyType.BarTopPercent)]);
                    }
                    if (GetProperyLinkedValue(styleProps, CustomPropertyType.VertexNumber))
                    {
                        bar.Segments = (int)styleProps[GetPropertyKey(CustomPropertyType.VertexNumber)];
                    }
                    if (GetProperyLinkedValue(styleProps, CustomPropertyType.RotationAngle))
                    {
                        bar.Angle = (float)styleProps[GetPropertyKey(CustomPropertyType.RotationAngle)];
                    }
                }
            }

            // Grid styles take downswing and upswing backdrops as bottom and top fills, the wick
            // line as top line and the border line as bottom line.
            Charting2.GridStyle uq = styleBase as Charting2.GridStyle;
            if (uq != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.BodyDownswingBackdrop))
                {
                    uq.BottomFill = new Charting2.CoreBackdrop(styleProps[GetPropertyKey(CustomPropertyType.BodyDownswingBackdrop)] as DataDynamics.SharpGraph.Graphics.Backdrop);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.BodyUpswingBackdrop))
                {
                    uq.TopFill = new Charting2.CoreBackdrop(styleProps[GetPropertyKey(CustomPropertyType.BodyUpswingBackdrop)] as DataDynamics.SharpGraph.Graphics.Backdrop);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.WickLine))
                {
                    uq.TopLine = styleProps[GetPropertyKey(CustomPropertyType.WickLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.BorderLine))
                {
                    uq.BottomLine = styleProps[GetPropertyKey(CustomPropertyType.BorderLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.BodyWidth))
                {
                    uq.Thickness = (float)styleProps[GetPropertyKey(CustomPropertyType.BodyWidth)];
                }
            }


            // Wall styles take the close, open and hi-lo lines as base, inner and outer lines and
            // the tick length as depth.
            Charting2.WallStyle hr = styleBase as Charting2.WallStyle;
            if (hr != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.CloseLine))
                {
                    hr.BaseLine = styleProps[GetPropertyKey(CustomPropertyType.CloseLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.OpenLine))
                {
                    hr.InnerLine = styleProps[GetPropertyKey(CustomPropertyType.OpenLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.HiloLine))
                {
                    hr.OuterLine = styleProps[GetPropertyKey(CustomPropertyType.HiloLine)] as DataDynamics.SharpGraph.Graphics.Line;
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.TickLen))
                {
                    hr.Depth = (float)styleProps[GetPropertyKey(CustomPropertyType.TickLen)];
                }
            }

            Charting2.LineSeriesStyle iv = styleBase as Charting2.LineSeriesStyle;
            if (iv != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.ExplodeFactor))
                {
                    iv.Brightness = (float)styleProps[GetPropertyKey(CustomPropertyType.ExplodeFactor)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.OutsideLabels))
                {
                    iv.IsVisible = (bool)styleProps[GetPropertyKey(CustomPropertyType.OutsideLabels)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.HoleSize))
                {
                    iv.Opacity = (float)styleProps[GetPropertyKey(CustomPropertyType.HoleSize)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.StartAngle))
                {
                    // Computes 2π × angle / 180: 90 gives π and 45 gives π/2.
                    iv.Rotation = (float)((Math.PI * 2 * (float)styleProps[GetPropertyKey(CustomPropertyType.StartAngle)]) / 180);
                }
            }


            Charting2.BubbleSeriesStyle jj = styleBase as Charting2.BubbleSeriesStyle;
            if (jj != null)
            {
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.Shape))
                {
                    // The marker style is cast straight across to the core marker symbol, so both
                    // enums must keep matching values.
                    jj.Shape = (Charting2.Marker2.MarkerSymbol)((MarkerStyle)styleProps[GetPropertyKey(CustomPropertyType.Shape)]);
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.MaxSizeFactor))
                {
                    jj.Size = (float)styleProps[GetPropertyKey(CustomPropertyType.MaxSizeFactor)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.MinValue))
                {
                    jj.Offset = (double)styleProps[GetPropertyKey(CustomPropertyType.MinValue)];
                }
                if (GetProperyLinkedValue(styleProps, CustomPropertyType.MaxValue))
                {
                    jj.ReferenceValue = (double)styleProps[GetPropertyKey(CustomPropertyType.MaxValue)];
                }
            }

            return styleBase;
        }

        /// <summary>
        /// The X member is cleared directly, with no validation or notification, and the Y list
        /// through its setter. Because X is already empty, that setter forces a refresh only when
        /// the old Y list was non-empty; if Y was already null it does nothing at all.
        /// </summary>
        internal void ResetBindings()
        {
            m_valueMemberX = null;
            ValueMembersY = null;
 
        }

        /// <summary>
        /// Narrows the chart types a property grid offers and rejects a type that does not fit the
        /// current X axis.
        /// </summary>
        public sealed class FilteredTypeConverter : EnumConverter
        {
            public FilteredTypeConverter(Type type)
                : base(type)
            {
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return InstanceCloner.FilterStandardValues(context, this, base.GetStandardValues(context));
            }

            /// <summary>
            /// Checks one series, or for a multi-selection every series in the array; any other
            /// instance passes.
            /// </summary>
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                if (base.IsValid(context, value) == false)
                {
                    return false;
                }

                ChartType suggestedChartType = (ChartType)value;

                object series = context.Instance;
                if (series is Series)
                {
                    return isTypeMatch((Series)series, suggestedChartType);
                }
                else if (series is Array)
                {
                    foreach (Series s in (Array)series)
                    {
                        if (isTypeMatch(s, suggestedChartType) == false)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// With no X axis any type is accepted; otherwise a categorical axis needs a
            /// categorical type and a numeric axis a non-categorical one.
            /// </summary>
            private static bool isTypeMatch(Series series, ChartType suggestedChartType)
            {
                if (series.AxisX == null)
                {
                    return true;
                }

                ChartTypeConfig config = ChartTypeConfigs.GetConfigForChartType(suggestedChartType);
                return (series.AxisX.AxisType == AxisType.Categorical) ? config.IsCategorical 
                    : !config.IsCategorical;
            }
        }

        /// <summary>
        /// Necessary for convertion binded array to string, without it PropertyGrid cut string
        /// after symbol "space" 
        /// </summary>
        internal class MemberLabel
        {
            private string m_name;
            public MemberLabel(string name)
            {
                this.m_name = name;
            }
            /// <summary>
            /// ToString method supports opportunity to edit binded array in PropertyGrid undependent 
            /// on presentation of space in binded array
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Names with a space are wrapped in braces so they survive editing as one value:
                // "Unit Price" shows as "{Unit Price}" while "Total" stays as is.
                if (m_name.IndexOf(' ') < 0)
                {
                    return m_name;
                }
                else
                {
                    return "{" + m_name + "}";
                }
            }
        }

        [BrowsableAttribute(false)]
        public abstract class ValueMemberConverter : TypeConverter
        {
            private bool m_forYValue;

            /// <summary>
            /// Derived converters must state whether they list X or Y members.
            /// </summary>
            private ValueMemberConverter() { }

            public ValueMemberConverter(bool forYValue)
            {
                m_forYValue = forYValue;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Non-exclusive, so names typed by hand, such as formulas, are accepted as well as the
            /// listed members.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }

            public override TypeConverter.StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Walks to the root and takes the holder's chart to list the data source's
                // members; the root is expected to be a holder.
                IGraphItem parent = (IGraphItem)context.Instance;
                while (parent.Parent != null)
                {
                    parent = parent.Parent;
                }
                SharpGraph sg = ((SharpGraphPropertyHolder)parent).chart;

                object datasource = sg.DataSource;
                ArrayList members = BindingUtil.GetDataMembers(datasource, m_forYValue);
                ArrayList retVal = new ArrayList();
                foreach (string member in members)
                {
                    retVal.Add(new MemberLabel(member));
                }
                return new StandardValuesCollection(retVal);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string) || sourceType == typeof(MemberLabel))
                {
                    return true;
                }

                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// A MemberLabel becomes its ToString text, so a name with a space comes back wrapped
            /// in braces.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    return (string)value;
                }

                if (value is MemberLabel)
                {
                    return value.ToString();
                }

                return base.ConvertFrom(context, culture, value);
            }
        }

        /// <summary>
        /// destined for internal purposes. stub
        /// </summary>
        [BrowsableAttribute(false)]
        public sealed class ValueMemberXConverter : ValueMemberConverter
        {
            public ValueMemberXConverter()
                : base(false)
            {
            }
        }

        /// <summary>
        /// destined for internal purposes. stub
        /// </summary>
        [BrowsableAttribute(false)]
        public sealed class ValueMemberYConverter : ValueMemberConverter
        {
            public ValueMemberYConverter()
                : base(true)
            {
            }
        }

        [BrowsableAttribute(false)]
        public abstract class FilteredAxisConverter : GraphReferenceConverter
        {
            /// <summary>
            /// Climbs to the owning series; a series with no chart area offers no axes. Otherwise
            /// only axes whose Direction matches this converter's Direction are listed.
            /// </summary>
            protected override INamedComponent[] findAvailableComponents(IGraphItem startSearchItem)
            {
                IGraphItem cand = startSearchItem;

                while (!(cand is Series) && cand != null)
                {
                    cand = cand.Parent;
                }

                if ( ((Series)cand).ChartArea == null )
                {
                    return new INamedComponent[0];
                }

                AxesCollection all = ((Series)cand).ChartArea.Axes;

                AxesCollection filtered = new AxesCollection(false);

                foreach (AxisBase ab in all)
                {
                    if ((int)ab.Direction == Direction)
                    {
                        filtered.Add(ab);
                    }
                }

                INamedComponent[] retval = new INamedComponent[filtered.Count];
                int index = 0;
                foreach (AxisBase ab in filtered)
                {
                    retval[index++] = ab;
                }

                return retval;
            }

            protected abstract int Direction { get; }
        }

        [BrowsableAttribute(false)]
        public sealed class FilteredXAxisConverter : FilteredAxisConverter
        {
            public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context)
            {
                return InstanceCloner.FilterStandardValues(context, this, base.GetStandardValues(context));
            }

            /// <summary>
            /// Null passes so the axis can be cleared. A non-null axis must fit the chart type of
            /// the selected series, and of every series in a multi-selection.
            /// </summary>
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                if (base.IsValid(context, value) == false)
                {
                    return false;
                }

                if (value == null)
                {
                    return true;
                }
                AxisBase suggestedAxisBase = (AxisBase)value;

                if (context.Instance is Series)
                {
                    return isTypeMatch((Series)context.Instance, suggestedAxisBase);
                }
                else if (context.Instance is Array)
                {
                    foreach (Series s in (Array)context.Instance)
                    {
                        if (isTypeMatch(s, suggestedAxisBase) == false)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            private static bool isTypeMatch(Series series, AxisBase suggestedAxisBase)
            {
                // Categorical chart types need a categorical axis; every other type needs a
                // non-categorical one.
                return (series.ChartConfig.IsCategorical) ? 
                     (suggestedAxisBase.AxisType == AxisType.Categorical) :
                     !(suggestedAxisBase.AxisType == AxisType.Categorical);
            }

            /// <summary>
            /// Offers only axes whose Direction equals FillMode.X.
            /// </summary>
            protected override int Direction { get { return (int)Charting2.FillMode.X;  } }
        }

        [BrowsableAttribute(false)]
        public sealed class FilteredYAxisConverter : FilteredAxisConverter
        {
            /// <summary>
            /// Offers only axes whose Direction equals FillMode.Y.
            /// </summary>
            protected override int Direction { get { return (int)Charting2.FillMode.Y; } }
        }

        /// <summary>
        /// Provides data for chart core pozitioning and rendering
        /// </summary>
        sealed internal partial class TooltipFormatter
        {
            /// <summary>
            /// Maps each bound name to its index in the provider list, so a name repeated in one
            /// format, or shared by label and tooltip, reuses one copied array.
            /// </summary>
            Hashtable simpleVariables = new Hashtable();
            ArrayList addictionalIndependentProviders = new ArrayList();

            /// <summary>
            /// Captures the shortest text after "{" up to the first ":", "|" or "}": "{Amount:N2}"
            /// yields "Amount" and "{Name}" yields "Name".
            /// </summary>
            static readonly System.Text.RegularExpressions.Regex dataBindingRegexCustom = new System.Text.RegularExpressions.Regex(@"\{(.+?)[:|\}]");
            static readonly Hashtable nonDataMembersCustom = new Hashtable();


            /// <summary>
            /// Only the keys matter; these placeholders are left for the renderer and never treated
            /// as data bindings.
            /// </summary>
            static TooltipFormatter()
            {
                object versionStub = new object();
                nonDataMembersCustom.Add("Index", versionStub);
                nonDataMembersCustom.Add("Name", versionStub);
                nonDataMembersCustom.Add("XValue", versionStub);
                nonDataMembersCustom.Add("YValue", versionStub);
                nonDataMembersCustom.Add("PTotal", versionStub);
                nonDataMembersCustom.Add("PPct", versionStub);
                nonDataMembersCustom.Add("Total", versionStub);
                nonDataMembersCustom.Add("Pct", versionStub);
            }


            /// <summary>
            /// Replaces each bound name inside the braces with DataBind plus its index, keeping the
            /// brace and terminator. Reserved names and names starting with "Value" are left alone.
            /// A shift keeps later match positions valid as the string grows or shrinks.
            /// </summary>
            public string ResolveFormat(string formatString, object dataSource, SeriesCollection series)
            {
                string retVal = formatString;

                System.Text.RegularExpressions.MatchCollection mcol = dataBindingRegexCustom.Matches(formatString);
                int shift = 0;

                foreach (System.Text.RegularExpressions.Match match in mcol)
                {
                    string bindedMemberName = match.Groups[1].Value;
                    if (nonDataMembersCustom.Contains(bindedMemberName) 
                        || bindedMemberName.StartsWith("Value") )
                    {
                        continue;
                    }

                    int index;
                    if (simpleVariables.Contains(bindedMemberName))
                    {
                        index = (int)simpleVariables[bindedMemberName];
                    }
                    else
                    {
                        // Only ADO-backed providers are accepted; their values are copied at once
                        // into an array, so later data-source changes are not seen until the
                        // formats are resolved again.
                        DataProvider dataObtainer = BindingUtil.ParseValueFormula(bindedMemberName, dataSource, series);
                        if (! (dataObtainer is AdoDataProvider) )
                        {
                            throw new ArgumentException("'" + bindedMemberName + "' can't be recognised as data binding");
                        }
                        int dataObtainerSize = dataObtainer.Count;

                        object[] values_array = new object[dataObtainerSize];

                        for (int i = 0; i < dataObtainerSize; i++)
                            values_array[i] = dataObtainer[i];

                        BoundValues binder = new BoundValues(values_array);
                        index = addictionalIndependentProviders.Add(binder);

                        simpleVariables.Add(bindedMemberName, index);
                    }

                    //change "{var}" with "{DataBind<index>}"
                    string replacement = "DataBind" + index;
                    // Trace for "Sales {Amount:N2}": the match "{Amount:" sits at 6 with length 8,
                    // so the text keeps "Sales {", adds "DataBind0" and resumes at index 13 with
                    // ":N2}", giving "Sales {DataBind0:N2}".
                    retVal = retVal.Substring(0, match.Index + shift + 1)
                        + replacement
                        + retVal.Substring(match.Length + match.Index + shift - 1);
                    // Adds the length difference between the replacement and the old name: 9 − (8
                    // − 2) = 3 for the example above.
                    shift += replacement.Length - (match.Length - 2);
                }

                return retVal;
            }

            /// <summary>
            /// Checks a format by resolving each bound name against the data source and reading its
            /// first value, then replacing every placeholder with its ordinal and running
            /// string.Format on it. With a null data source any non-reserved name fails. Every
            /// error is wrapped in one ArgumentException.
            /// </summary>
            static public void ValidateFormat(string formatString, object dataSource)
            {
                try
                {
                    System.Text.RegularExpressions.MatchCollection mcol
                        = dataBindingRegexCustom.Matches(formatString);

                    foreach (System.Text.RegularExpressions.Match match in mcol)
                    {
                        string bindedMemberName = match.Groups[1].Value;
                        if (nonDataMembersCustom.Contains(bindedMemberName)
                            || bindedMemberName.StartsWith("Value"))
                        {
                            continue;
                        }

                        DataProvider dataObtainer = null;
                        if (dataSource != null)
                        {
                            // An empty SeriesCollection is passed, so no series of the chart is
                            // offered when the name is resolved.
                            dataObtainer = BindingUtil.ParseValueFormula(bindedMemberName, dataSource, new SeriesCollection());
                        }
                        if ( dataObtainer is AdoDataProvider == false )
                        {
                            throw new ArgumentException("'" + bindedMemberName + "' can't be recognised as data binding");
                        }

                        // The value read is discarded; the read makes an unreadable member throw
                        // here.
                        object val = dataObtainer[0];
                    }

                    int matchCount = mcol.Count;
                    object[] val_args = new object[matchCount];
                    for (int i = 0; i < matchCount; i++)
                        val_args[i] = i;

                    // Goes backwards so earlier match positions stay valid: "{Name} {Amount:N2}"
                    // becomes "{0} {1:N2}", reserved names included.
                    for (int i = mcol.Count - 1; i >= 0; i--)
                    {
                        formatString = formatString.Substring(0, mcol[i].Index + 1)
                            + i.ToString(CultureInfo.InvariantCulture)
                            + formatString.Substring(mcol[i].Length + mcol[i].Index - 1);
                    }

                    // The result is discarded; only a FormatException from bad format syntax
                    // matters, with integers 0 to n−1 as arguments.
                    string.Format(formatString, val_args);
                }
                catch (Exception caughtException)
                {
                    throw new ArgumentException(
                        StringResourceLoader.GetString("Exception_Invalid_Format"), caughtException);
                }
            }

            /// <summary>
            /// Array order matches the DataBind indices that ResolveFormat wrote into the formats.
            /// </summary>
            public Charting.IDataSeries[] GetBoundViews()
            {
                return (Charting.IDataSeries[])addictionalIndependentProviders.ToArray(typeof(Charting.IDataSeries));
            }
        }
    }
}
