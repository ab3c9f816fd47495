/*
 * DoubleArray stores Y values as doubles, with a parallel flag array that marks which entries were
 * dates, held as OLE Automation date numbers. It can be built from doubles, from dates or from a
 * semicolon-separated string, and it turns back into such a string, showing flagged entries as
 * dates. The nested Converter links these two directions for the property grid and for designer
 * code, which rebuilds the array from its invariant-culture text. Changes through the indexer or
 * SetIsDateTime notify listeners, and a true dirty flag is pushed to every parent.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Text;

using DataDynamics.SharpGraph;
using DataDynamics.SharpGraph.Windows.Editors;

namespace DataDynamics.SharpGraph.Windows
{
	[TypeConverter(typeof(Converter))]
	[Editor(typeof(DoubleArrayEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Serializable]
	public sealed class DoubleArray : Item
	{
		#region Private fields

		/// <summary>
		/// IsDateTime and ToString read _isDateTime at the same index as values, so the two arrays
		/// must be the same length; each constructor except the one that takes both arrays builds
		/// them that way.
		/// </summary>
		internal double[] values;
		private bool[] _isDateTime;

		private DoubleArray() : base(){}
		#endregion

		#region IsDirty

		protected override bool IsDirty
		{
			get { return true; }
			set
			{
				if (value)
				{
					foreach (IGraphItem child in this.Parents)
						child.IsDirty = true;
				}
				base.IsDirty = value;
			}
		}

		#endregion

		#region Construction

		public DoubleArray(double[] data)
		{
			// Keeps the caller's array itself, so later changes to that array show through here
			// without a notification.
			values = data;
			_isDateTime = new bool[values.Length];
			for (int i = 0; i < _isDateTime.Length; i++)
				_isDateTime[i] = false;
		}

		public DoubleArray(DateTime[] data)
		{
			values = new double[data.Length];
			_isDateTime = new bool[values.Length];
			for (int i = 0; i < _isDateTime.Length; i++)
			{
				values[i] = data[i].ToOADate();
				_isDateTime[i] = true;
			}
		}

		public DoubleArray(double[] data, bool[] isDateTime)
		{
			values = data;
			_isDateTime = isDateTime;
		}

		/// <summary>
		/// Splits on ';' and tries each piece first as a number, then as a date. For example, "1.5;
		/// 2" gives 1.5 and 2 with both flags false, and a piece that is neither makes
		/// DateTime.Parse throw FormatException. Blank or whitespace-only text gives empty arrays.
		/// </summary>
		public DoubleArray(string data, IFormatProvider culture)
		{
			if (data.Trim().Length == 0)
			{
				values = new double[0];
				_isDateTime = new bool[0];
			}
			else
			{
				string[] s = data.Split(';');
				int size = s.Length;
				values = new double[size];
				_isDateTime = new bool[size];
				for (int i = 0; i < size; i++)
				{
					try
					{
						values[i] = Double.Parse(s[i], culture);
						_isDateTime[i] = false;
					}
					catch (FormatException)
					{
						values[i] = DateTime.Parse(s[i], culture).ToOADate();
						_isDateTime[i] = true;
					}
				}
			}
		}

		public DoubleArray(string data) : this(data, CultureInfo.InvariantCulture){}

		#endregion

		#region Clone

		public override object Clone()
		{
			DoubleArray result = (DoubleArray) base.Clone();
			result.values = (double[]) values.Clone();
			result._isDateTime = (bool[]) _isDateTime.Clone();
			return result;
		}

		#endregion

		#region Properties

		public double this[int i]
		{
			get {return values[i];}
			set 
			{
				values[i] = value;
				this.NotifyOnAnyPropertyChange(value);
			}
		}

		public bool IsDateTime(int index)
		{
			return _isDateTime[index];
		}

		public void SetIsDateTime(int index, bool value)
		{
			_isDateTime[index] = value;
			this.NotifyOnAnyPropertyChange(value);
		}

		public int Length
		{
			get {return values.Length;}
		}

		#endregion

		/// <summary>
		/// Joins entries with "; ", the separator the string constructor splits on, so text written
		/// in one culture can be parsed back with that same culture.
		/// </summary>
		public string ToString(IFormatProvider culture)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				double x = values[i];
				if (sb.Length > 0) sb.Append("; ");
				if (_isDateTime[i])
					sb.Append(DateTime.FromOADate(x).ToString(culture));
				else
					sb.Append(x.ToString(culture));
			}
			return sb.ToString();
		}

		public override string ToString()
		{
            return ToString(CultureInfo.CurrentCulture);
		}

		#region Converter
		
		public class Converter : TypeConverter
		{
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(string) && value is DoubleArray)
				{
					DoubleArray doubleArray = (DoubleArray) value;
					return doubleArray.ToString(culture);
				}
				if (destinationType == typeof(InstanceDescriptor) && value is DoubleArray)
				{
					DoubleArray doubleArray = (DoubleArray)value;
					// Designer code becomes new DoubleArray(text) with invariant text, which
					// matches the single-string constructor because it parses with the invariant
					// culture.
					ConstructorInfo ci = typeof(DoubleArray).GetConstructor(new Type[]{typeof(string)});
					InstanceDescriptor id = new InstanceDescriptor(ci, new object[]{ doubleArray.ToString(CultureInfo.InvariantCulture)});
					return id;
				}
				return base.ConvertTo (context, culture, value, destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string strValue = value as string;
				if (strValue != null)
					return new DoubleArray(strValue, culture);
				return base.ConvertFrom (context, culture, value);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) return true;
				return base.CanConvertTo (context, destinationType);
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string)) return true;
				return base.CanConvertFrom (context, sourceType);
			}
		}

		#endregion Converter
	}
}
