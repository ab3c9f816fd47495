/*
 * Describes a grid of rows and columns, each between 0 and 10, in which axes are placed; Size is
 * their product. Every change to either count marks the layout dirty, and the overridden IsDirty
 * setter passes that on to every parent before storing it. IncreaseSize and DecreaseSize grow or
 * shrink one dimension at a time to keep the grid near square. The nested Converter lets the
 * designer show and parse the layout as "rows; columns" and generate code through the two-integer
 * constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

using DataDynamics.SharpGraph.Windows.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
	#region GridLayout

	/// <summary>
	/// Provides a support for having multiple axes inside of area.
	/// Every axis can be positioned by separate grid cell.
	/// </summary>
	[TypeConverter(typeof(Converter))]
	public sealed class GridLayout : Item
	{
		#region Private

		/// <summary>
		/// Upper bound for both Rows and Columns. Because it is a float, the int comparisons below
		/// are done in float, and the grid holds at most 10 by 10 cells.
		/// </summary>
		private const float MAXCOUNT = 10f;

		/// <summary>
		/// Written here only by the Rows and Columns setters, so the range check and dirty marking
		/// run on each change.
		/// </summary>
		private int m_rows;
		private int m_columns;

		#endregion

        #region Private IsDirt

        /// <summary>
        /// Reading always yields true. Setting true first marks every parent dirty and then stores
        /// the value in the base item.
        /// </summary>
        protected override bool IsDirty
        {
            get
            {
                return true;
            }


            set
            {
                if (value == true)
                {
                    foreach (IGraphItem item in this.Parents)
                    {
                        item.IsDirty = true; //Notify parents that something's been changed
                    }
                }
                base.IsDirty = value;
            }
        }

        #endregion

        /// <summary>
        /// Defaults to a single cell, 1 by 1.
        /// </summary>
        public GridLayout():
            this(1,1)
		{
        }

        /// <summary>
        /// Goes through the property setters, so out-of-range counts throw ArgumentException here
        /// as well.
        /// </summary>
        public GridLayout(int rows, int columns)
        {
            Rows = rows;
            Columns = columns;
        }

		#region Properties

		/// <summary>
		/// Gets or sets the number of columns.
		/// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(1)]
		public int Columns
		{
			get { return m_columns; }
			set
			{
				// Accepts 0 to 10 and throws ArgumentException with a localized message outside
				// that range. Assigning the current value again does not mark the layout dirty.
				if (value < 0 || value > MAXCOUNT)
					throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidRange",
                        new object[] { value, "Columns", 1, MAXCOUNT }), "Columns");
                if (m_columns != value)
				{
					m_columns = value;
					((IGraphItem)this).IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of rows.
		/// </summary>
        [DefaultValue(1)]
        [RefreshProperties(RefreshProperties.All)]
		public int Rows
		{
			get { return m_rows; }
			set
			{
				// Uses the same 0 to 10 check and dirty marking as Columns.
				if (value < 0 || value > MAXCOUNT)
                    throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidRange",
                        new object[] { value, "Rows", 1, MAXCOUNT }), "Rows");
                if (m_rows != value)
				{
					m_rows = value;
					((IGraphItem)this).IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets the size (Column * Rows).
		/// </summary>
		[Browsable(false)]
		public int Size
		{
			// For example, 2 rows by 3 columns gives 6 cells.
			get { return (Columns * Rows); }
		}

		#endregion

		#region Increase/Decrease Size

        /// <summary>
        /// Grows the smaller dimension, or columns on a tie, to keep the grid near square: 2x3
        /// becomes 3x3, then 3x4. It throws InvalidOperationException only at 10 by 10; if just one
        /// count is 10, the other one is grown.
        /// </summary>
        public void IncreaseSize()
        {
            if ((m_rows == MAXCOUNT) && (m_columns == MAXCOUNT))
                throw new InvalidOperationException(StringResourceLoader.GetFormattedString("Exception_GridLayout_MaxCount",
                    new object[] { (MAXCOUNT*MAXCOUNT) }));

            if (m_rows < m_columns)
                Rows++;
            else
                Columns++;
        }

        /// <summary>
        /// Shrinks the larger dimension, or columns on a tie: 3x3 becomes 3x2. From 0 by 0, the
        /// Columns setter throws ArgumentException for -1.
        /// </summary>
        public void DecreaseSize()
        {
            if (m_rows > m_columns)
                Rows--;
            else
                Columns--;
        }

		#endregion

        #region Clone, Equals and GetHashCode

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The clone</returns>
        public override object Clone()
        {
            return base.Clone();
        }

		/// <summary>
		/// Two layouts are equal when their row and column counts match; any other object falls
		/// back to the base comparison.
		/// </summary>
		public override bool Equals(object obj)
		{
            GridLayout that = obj as GridLayout;
            if (that != null)
		    {
                return (
                    that.m_rows == m_rows &&
                    that.m_columns == m_columns
                    );
            }
            else
            {
                return base.Equals(obj);
            }
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

        #endregion

        #region Converter

        /// <summary>
		/// <b>Designer support:</b> Converts the <b>GridLayout</b> type.
		/// </summary>
        public class Converter : TxExpandableObjectConverter
        {
            /// <summary>
            /// Gets a collection of properties for this type.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection tmp = base.GetProperties(context, value, attributes);
                // Lists Rows before Columns in the property grid.
                PropertyDescriptorCollection col = tmp.Sort(new string[2]{"Rows", "Columns"});
                return col;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Determines whether this converter can convert an object to the given destination type.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given object to the type of this converter.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Parses "rows; columns" by splitting on the first ';', and int.Parse accepts the
                // spaces around each number, so "3; 4" yields 3 rows and 4 columns. Text without
                // ';' throws ArgumentException, non-numeric parts throw FormatException, and
                // out-of-range counts throw from the setters.
                if (value is string)
                {
                    string s = (string)value;
                    string[] s2 = s.Split(new char[] { ';' }, 2);
                    if (s2.Length != 2)
                    {
                        throw new ArgumentException("Invalid format. Should be \"rows; columns\"");
                    }
                    return new GridLayout(
                        int.Parse(s2[0], CultureInfo.InvariantCulture),
                        int.Parse(s2[1], CultureInfo.InvariantCulture)
                        );
                }
                return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Converts the given value object to the specified destination type.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    GridLayout gl = (GridLayout)value;
                    // Produces the same "rows; columns" form that ConvertFrom reads back.
                    return gl.m_rows.ToString() + "; " + gl.m_columns.ToString();
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    GridLayout gl = (GridLayout)value;
                    // Generated code recreates the layout by calling the (rows, columns)
                    // constructor with the current counts.
                    ConstructorInfo ctor = typeof(GridLayout).GetConstructor(
                        new Type[]{typeof(int),typeof(int)}
                        );
                    return new InstanceDescriptor(
                        ctor, new object[]{gl.m_rows, gl.m_columns}
                        );
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

		#endregion
	}

	#endregion
}
