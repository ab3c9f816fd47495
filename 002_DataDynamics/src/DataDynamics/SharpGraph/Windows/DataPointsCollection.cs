/*
 * Holds the data points of a chart series and ties each point to its owner. Every insertion
 * through the underlying list attaches the point to this collection and, once a Series parent is
 * attached, restyles it with that series' chart type and palette. Changes are reported upward
 * through the IsDirty setter, which marks the parent dirty and raises Change. The enumerable and
 * array DataBind methods clear the collection and refill it, while the data-source variants hand
 * the work to BindingUtil and the parent Series. The nested Converter and Editor give the designer
 * a fixed label and a collection editor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Represents a collection of <see cref="DataPoint"/>.
	/// </summary>
	[TypeConverter(typeof(Converter))]
	[Editor(typeof(Editor), typeof(System.Drawing.Design.UITypeEditor))]
	public sealed class DataPointsCollection : CollectionBase, IGraphItem, ICloneable
	{
        #region Clone

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public object Clone()
		{
			// The clone starts detached: it has no parent, is attachable, and carries none of the
			// original's Change handlers.
			DataPointsCollection tmp = new DataPointsCollection();
		    foreach (DataPoint dp in this)
		    {
                // Each point is cloned, so the copy shares no DataPoint with this collection. Add
                // runs OnInsertComplete, which attaches every clone to the new collection rather
                // than to this one.
                tmp.Add((DataPoint)dp.Clone());
		    }
			return tmp;
		}

        #endregion

        /// <summary>
        /// The owner is set by AttachParent. Every method that restyles points casts it to Series,
        /// so any non-null parent must be a Series or those casts throw InvalidCastException.
        /// </summary>
        private IGraphItem m_parent = null;
        /// <summary>
        /// <see cref="IGraphItem.IsAttachable"/>
        /// </summary>
        private bool m_attachable = true;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is attachable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is attachable; otherwise, <c>false</c>.
        /// </value>
        bool IGraphItem.IsAttachable
        {
            get { return this.m_attachable; }
            set { this.m_attachable = value; }
        }

        IGraphItem IGraphItem.Parent
        {
            get { return this.m_parent; }
        }

        /// <summary>
        /// <see cref="IGraphItem.AttachParent"/>
        /// </summary>
        void IGraphItem.AttachParent(IGraphItem parent)
        {
            // When attaching is switched off, the call is ignored entirely: the parent is not
            // changed, nothing is restyled and no Change is raised.
            if (!m_attachable)
                return;

            this.m_parent = parent;
            // A null parent only detaches the collection; points keep their current style, but the
            // dirty mark below still raises Change.
            if (parent != null)
            {
                // Re-applies the new parent's chart type and palette to every existing point, so
                // points added before attachment end up matching the series.
                foreach (DataPoint point in this)
                {
                    Series.ApplyChartStyle(((Series)parent).Type, ((Series)parent).ColorPalette, point.Properties, true);
                }
            }

            ((IGraphItem)this).IsDirty = true;
        }

        /// <summary>
        /// Gets or sets the dirty.
        /// </summary>
        /// <value>The dirty.</value>
		bool IGraphItem.IsDirty
		{
            // Reading always yields true; only the setter has any effect.
            get { return true; }
			set
			{
                // Setting false does nothing. Setting true first marks the parent dirty, so the
                // notification climbs the item tree, and then raises Change on this collection.
                if (value && this.m_parent != null)
                {
                    this.m_parent.IsDirty = true;
                }
                if (value && Change != null)
                {
                    Change(this, EventArgs.Empty);
                }
			}
		}

		/// <summary>
		/// Occurs when any properties have been changed.
		/// </summary>
		public event EventHandler Change;

		/// <summary>
		/// Initializes a new instance of <see cref="DataPointsCollection"/>.
		/// </summary>
		public DataPointsCollection()
		{}

        #region Attach DataPoints

        #region Item

		/// <summary>
		/// Gets or set the <see cref="DataPoint"/> at the specified index.
		/// </summary>
		public DataPoint this[int index]
		{
            get { return (DataPoint)List[index]; }
			set
			{
                // Assigning through List runs CollectionBase's OnSet hooks, not OnInsertComplete,
                // so the new point is attached and styled here explicitly. The point it replaces
                // is not detached.
                List[index] = value;
				((IGraphItem)value).AttachParent(this);
                if (this.m_parent != null)
                {
                    Series s = (Series)this.m_parent;
                    Series.ApplyChartStyle(s.Type, s.ColorPalette, value.Properties, true);
                }
			}
		}

        #endregion

        #region Add

		/// <summary>
		/// Adds the specified <see cref="DataPoint"/>.
		/// </summary>
		public int Add(DataPoint value)
		{
            // List.Add triggers OnInsertComplete, which attaches and styles the point; the return
            // value is the new index.
            return List.Add(value);
		}

		/// <summary>
		/// Adds the specified array of <see cref="DataPoint"/>.
		/// </summary>
		public void AddRange(DataPoint[] value)
		{
			// A null or empty array does nothing. Each element goes through Add, so each one is
			// attached individually.
			if (value != null && value.Length > 0)
				foreach (DataPoint p in value)
					Add(p);
		}

        #endregion

		/// <summary>
		/// Determines whether this collection contains the specified value.
		/// </summary>
		public bool Contains(DataPoint value)
		{
            return List.Contains(value);
		}

		/// <summary>
		/// Copies the collection to the specified array starting at the specified index.
		/// </summary>
		public void CopyTo(DataPoint[] array, int index)
		{
            ((ICollection)List).CopyTo(array, index);
		}

		/// <summary>
		/// Determines the index of the specified value.
		/// </summary>
		public int IndexOf(DataPoint value)
		{
            return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts the value at the specified index.
		/// </summary>
		public void Insert(int index, DataPoint value)
		{
            // Like Add, this goes through OnInsertComplete for attaching and styling.
            List.Insert(index, value);
		}

        #region Remove

		/// <summary>
		/// Removes the specified value.
		/// </summary>
		public void Remove(DataPoint value)
		{
			// CollectionBase's List.Remove throws ArgumentException for a value it does not hold;
			// the Contains check turns removing an absent point into a silent no-op.
			if (List.Contains(value))
			{
				List.Remove(value);
                ((IGraphItem)this).IsDirty = true;
			}
		}

        #endregion

        #region CollectionBase

        /// <summary>
        /// Runs after every insertion through List (Add, AddRange, Insert, AddXY and AddY) and is
        /// where those paths attach a point and apply the parent series' style.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            DataPoint item = (DataPoint)value;
            ((IGraphItem)item).AttachParent(this);
            if (this.m_parent != null)
            {
                Series s = (Series) this.m_parent;
                Series.ApplyChartStyle(s.Type, s.ColorPalette, item.Properties, true);
            }
        }

        /// <summary>
        /// Clear and the DataBind methods below pass through here, so a clear raises Change once.
        /// The removed points are not detached.
        /// </summary>
        protected override void OnClearComplete()
        {
            ((IGraphItem)this).IsDirty = true;
            base.OnClearComplete();
        }

        /// <summary>
        /// RemoveAt also reaches this, so removal by index marks the collection dirty too.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((IGraphItem)this).IsDirty = true;
            base.OnRemoveComplete(index, value);
        }

        #endregion

        #region AddXY, AddY

		/// <summary>
		/// Adds a collection of Y-axis values to a chart series.
		/// </summary>
		/// <param name="xValue">X value</param>
		/// <param name="yValue">Y value</param>
		public int AddXY(object xValue, params double[] yValue)
		{
			// Builds a point from its X value and its Y values wrapped in a DoubleArray, and Add
			// then attaches it. For example, AddXY("Jan", 3, 5) adds one point with X "Jan" and
			// two Y values.
			DataPoint p = new DataPoint();
			p.XValue = xValue;
			p.YValues = new DoubleArray(yValue);
			return Add(p);
		}

		/// <summary>
		/// Adds a collection of Y-axis values to a chart series.
		/// </summary>
		public int AddY(params double[] yValue)
		{
			// Same as AddXY, but the X value is left unset.
			DataPoint p = new DataPoint();
			p.YValues = new DoubleArray(yValue);
			return Add(p);
		}

        #endregion

        #endregion

        #region DataBind Methods (Binding with the data source object)

        /// <summary>
        /// Both sources are checked first. BindingUtil then resolves points using the parent
        /// series, which must already be attached. A null result leaves the current points
        /// untouched; otherwise the series receives the converted points.
        /// </summary>
        public void DataBindXY(object xDataSource, string xField, object yDataSource, string yFields)
        {
            BindingUtil.CheckDataSource(xDataSource);
            BindingUtil.CheckDataSource(yDataSource);
            Series s = (Series)((IGraphItem)this).Parent;
            PointData[] ascs = BindingUtil.ResolveSeriesPoints(s, xDataSource, xField, yDataSource, yFields);
            if (ascs == null)
                return;

            s.AttachPoints(Series.ToDataPoints(ascs), true);
        }

        /// <summary>
        /// Y-only variant: the X source and field are passed as null to the same resolver.
        /// </summary>
        public void DataBindY(object yDataSource, string yFields)
        {
            BindingUtil.CheckDataSource(yDataSource);
            Series s = (Series) ((IGraphItem)this).Parent;
            PointData[] ascs = BindingUtil.ResolveSeriesPoints(s, null, null, yDataSource, yFields);
            if (ascs == null)
                return;

            s.AttachPoints(Series.ToDataPoints(ascs), true);
        }

        #endregion

        #region DataBind Methods Enumerator

        /// <summary>
        /// All enumerators are obtained before Clear, so a null argument throws while the old
        /// points are still in place. Each round advances every enumerator once, and the loop stops
        /// when all of them end at the same step. If some but not all end,
        /// InvalidOperationException is thrown after earlier rounds' points were already added:
        /// with 3 X items and 2 Y items, two points are added and the third round throws.
        /// </summary>
        public void DataBindXY(IEnumerable xValueEnumerable, params IEnumerable[] yEnumerableValues)
        {
            IEnumerator xEnum = xValueEnumerable.GetEnumerator();
            IEnumerator[] yEnums = new IEnumerator[yEnumerableValues.Length];

            for (int i = 0; i < yEnumerableValues.Length; i++)
            {
                yEnums[i] = yEnumerableValues[i].GetEnumerator();
            }

            Clear();
            bool bAnyMoveNexted;
            do
            {
                // someAreNotYetEof is set as soon as any enumerator fails to move, while
                // bAllEofIsReached stays true only if every one fails. Together they separate "all
                // ended" from "some ended".
                bool bAllEofIsReached = true, someAreNotYetEof = false;
                bool xValueMovedNext = xEnum.MoveNext();
                bAllEofIsReached &= !xValueMovedNext; someAreNotYetEof |= !xValueMovedNext;
                for (int i = 0; i < yEnums.Length; i++)
                {
                    bool yValueMovedNext = yEnums[i].MoveNext();
                    bAllEofIsReached &= !yValueMovedNext; someAreNotYetEof |= !yValueMovedNext;
                }
                if (bAllEofIsReached == false)
                {
                    if (someAreNotYetEof == true)
                    {
                        throw new InvalidOperationException("Can't bind. All enumerators should have the same length");
                    }
                }
                // With no Y enumerables, only the X enumerator decides, and each X item yields a
                // point with no Y values.
                bAnyMoveNexted = !bAllEofIsReached;
                if (bAnyMoveNexted)
                {
                    object currentXValue = xEnum.Current;
                    double[] currentYValues = new double[yEnums.Length];
                    for (int i = 0; i < yEnums.Length; i++)
                    {
                        // Y items are converted with the invariant culture, so a string such as
                        // "1.5" reads as one and a half whatever the current culture. An item that
                        // cannot be converted throws from Convert.
                        currentYValues[i] = Convert.ToDouble(yEnums[i].Current, CultureInfo.InvariantCulture);
                    }
                    AddXY(currentXValue, currentYValues);
                }
            } while (bAnyMoveNexted);
        }

        /// <summary>
        /// Uses the same round-by-round scheme without X. With no enumerables at all, the first
        /// round counts as all ended and the collection is left empty.
        /// </summary>
        public void DataBindY(params IEnumerable[] yEnumerableValues)
        {
            IEnumerator[] yEnums = new IEnumerator[yEnumerableValues.Length];

            for (int i = 0; i < yEnumerableValues.Length; i++)
            {
                yEnums[i] = yEnumerableValues[i].GetEnumerator();
            }

            Clear();
            bool bAnyMoveNexted;
            do
            {
                bool bAllEofIsReached = true, someAreNotYetEof = false;
                for (int i = 0; i < yEnums.Length; i++)
                {
                    bool yValueMovedNext = yEnums[i].MoveNext();
                    bAllEofIsReached &= !yValueMovedNext; someAreNotYetEof |= !yValueMovedNext;
                }
                if (bAllEofIsReached == false)
                {
                    if (someAreNotYetEof == true)
                    {
                        throw new InvalidOperationException("Can't bind. All enumerators should have the same length");
                    }
                }
                bAnyMoveNexted = !bAllEofIsReached;
                if (bAnyMoveNexted)
                {
                    double[] currentYValues = new double[yEnums.Length];
                    for (int i = 0; i < yEnums.Length; i++)
                    {
                        currentYValues[i] = Convert.ToDouble(yEnums[i].Current, CultureInfo.InvariantCulture);
                    }
                    AddY(currentYValues);
                }
            } while (bAnyMoveNexted);
        }

        #endregion

        #region DataBind Methods Array

        /// <summary>
        /// Every argument check runs before Clear, so rejected input leaves the existing points
        /// unchanged.
        /// </summary>
        public void DataBindXY(object[] xValues, params double[][] yValues)
        {
            if (xValues == null)
            {
                throw new ArgumentNullException("xValues");
            }
            if (yValues == null)
            {
                throw new ArgumentNullException("yValues");
            }
            if (yValues.Length == 0)
            {
                throw new ArgumentException("Should be provided at least one of yValues", "yValues");
            }
            if (yValues[0].Length == 0)
            {
                throw new ArgumentException("Y series values can't be of length 0", "yValues");
            }
            // The first Y array fixes the point count; every other Y array and the X array must
            // match it.
            int count = yValues[0].Length;
            for (int v_0 = 1; v_0 < yValues.Length; v_0++)
            {
                if (yValues[v_0].Length != count)
                {
                    throw new ArgumentException("All Y values should have the same length", "yValues");
                }
            }
            if (count != xValues.Length)
            {
                throw new ArgumentException("X values should have the same length as Y values", "xValues");
            }
            Clear();
            // Transposes the input: point i takes the i-th element of each Y array. With yValues
            // {1,2,3} and {4,5,6}, the points get Y values (1,4), (2,5) and (3,6).
            for (int i = 0; i < count; i++)
            {
                double[] yval = new double[yValues.Length];
                for (int j = 0; j < yValues.Length; j++)
                {
                    yval[j] = yValues[j][i];
                }
                AddXY(xValues[i], yval);
            }
        }

        /// <summary>
        /// Applies the same checks and transposition as the array DataBindXY, with no X values.
        /// </summary>
        public void DataBindY(params double[][] yValues)
        {
            if (yValues == null)
            {
                throw new ArgumentNullException("yValues");
            }
            if (yValues.Length == 0)
            {
                throw new ArgumentException("Should be provided at least one of yValues", "yValues");
            }
            if (yValues[0].Length == 0)
            {
                throw new ArgumentException("Y series values can't be of length 0", "yValues");
            }
            int count = yValues[0].Length;
            for (int v_0 = 1; v_0 < yValues.Length; v_0++)
            {
                if (yValues[v_0].Length != count)
                {
                    throw new ArgumentException("All Y values should have the same length", "yValues");
                }
            }

            Clear();

            for (int i = 0; i < count; i++)
            {
                double[] yval = new double[yValues.Length];
                for (int j = 0; j < yValues.Length; j++)
                {
                    yval[j] = yValues[j][i];
                }
                AddY(yval);
            }
        }

        #endregion

		#region Special types

		/// <summary>
		/// <b>Designer support:</b> Converts the <see cref="DataPointsCollection"/> type to string.
		/// </summary>
		[Browsable(false)]
		public sealed class Converter : ExpandableObjectConverter
		{
			/// <summary>
			/// Converts the given value object to the specified destination type.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// A null destination type is rejected before any conversion is tried.
				if (destinationType == null)
					throw new ArgumentNullException("destinationType");

                // The designer shows the collection as the fixed text "(Collection)" rather than
                // listing its points.
                if (destinationType == typeof(string) && value is DataPointsCollection)
					return "(Collection)";
                // A null value gets its own text instead of reaching the base converter.
                if (destinationType == typeof(string) && value == null)
                    return "null (error during formula evaluation)";

				// All other value and type pairs fall through to ExpandableObjectConverter.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		/// <summary>
		/// <b>Designer support:</b> Supports the <b>Series.DataPoints</b> collection editor. 
		/// </summary>
		[Browsable(false)]
		public sealed class Editor : CollectionEditor
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="Editor"/> class. 
			/// </summary>
			public Editor(Type type) : base(type)
			{
			}

			/// <summary>
			/// Edits the specified object's value using the appropriate editor for
			/// editing. 
			/// </summary>
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				// A null value is returned as is, without opening the collection editor.
				return (value == null) ? null : base.EditValue(context, provider, value);
			}
		}

		#endregion
	}
}
