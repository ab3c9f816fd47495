/*
 * A DataPoint holds one chart value: an X value that may be a number or text, a DoubleArray of Y
 * values, an empty flag, legend settings, and a CustomProperties bag that stores its styling
 * objects. Each setter stores a new value only when it differs from the old one, and then calls
 * NotifyOnAnyPropertyChange. Marking the point dirty also marks every parent dirty. FromXml and
 * ToXml write X and Y as invariant-culture text. The nested Converter turns a point into either a
 * constructor call for designer code or a short X/Y summary string. DoubleOrStringConverter lets
 * the property grid take X as a number when the text parses and as plain text otherwise.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

using DataDynamics.SharpGraph;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Represents single data
	/// </summary>
	[TypeConverter(typeof(Converter))]
	public sealed class DataPoint : Item, StandardProperties
	{
		#region Private Members
		
		/// <summary>
		/// X is kept as object so that a point can carry either a numeric X or a category string;
		/// the XML reader and DoubleOrStringConverter both store a double when the text parses and
		/// the raw string otherwise.
		/// </summary>
		private object _xValue = null;
		private DoubleArray _yValues;
		private bool _isEmpty = false;
		private CustomProperties _properties = new CustomProperties();
		
		private bool _displayInLegend = false;
		private string _legendText = null;
		
		#endregion

		/// <summary>
		/// Every other constructor chains here first, so each point starts with an attached
		/// property bag and a single Y value of zero (a new double array is zero-filled) before the
		/// arguments replace them.
		/// </summary>
		public DataPoint()
		{
			((IGraphItem)_properties).AttachParent(this);
			double[] values = new double[1];
			this.YValues = new DoubleArray(values);
		}

		public DataPoint(object xValue, DoubleArray yValues, bool isEmpty) : this()
		{
			_xValue = xValue;
			this.YValues = yValues;
			_isEmpty = isEmpty;
		}

		/// <summary>
		/// Sets the fields directly, so no change notification is raised for these arguments,
		/// unlike the overloads that assign through the setters.
		/// </summary>
		public DataPoint(object xValue, DoubleArray yValues, bool isEmpty, bool displayInLegend, string legendText) : this()
		{
			_xValue = xValue;
			_yValues = yValues;
			_isEmpty = isEmpty;
			_displayInLegend = displayInLegend;
			_legendText = legendText;
		}

		public DataPoint(object xValue, DoubleArray yValues, bool isEmpty, CustomProperties properties) : this()
		{
			_xValue = xValue;
			this.YValues = yValues;
			_isEmpty = isEmpty;
			this.Properties = properties;
		}

		public DataPoint(object xValue, DoubleArray yValues, bool isEmpty, CustomProperties properties, bool displayInLegend, string legendText) : this()
		{
			_xValue = xValue;
			_yValues = yValues;
			_isEmpty = isEmpty;
			this.Properties = properties;
			_displayInLegend = displayInLegend;
			_legendText = legendText;
		}

		#region Properties

		[RefreshProperties(RefreshProperties.All)]
		public CustomProperties Properties 
		{
			get { return _properties; }
			set 
			{ 
				// Only replacing the whole bag notifies here; changes made inside the current bag
				// do not pass through this setter.
				if (_properties != value)
				{
					this._properties = value;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.All)]
		public bool IsEmpty
		{
			get { return _isEmpty; }
			set 
			{
				if (_isEmpty != value)
				{
					_isEmpty = value;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		public DoubleArray YValues
		{
			get { return _yValues; }
			set 
			{ 
				if (_yValues != value) 
				{
					_yValues = value;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		[TypeConverter(typeof(DoubleOrStringConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public object XValue
		{
			get { return _xValue; }
			set 
			{
				if (_xValue != value)
				{
					_xValue = value;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		#region Data Item Label Info

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(false)]
		public bool DisplayInLegend
		{
			get { return _displayInLegend; }
			set 
			{ 
				if (_displayInLegend != value)
				{
					_displayInLegend = value;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(null)]
		public string LegendText
		{
			get { return _legendText; }
			set 
			{ 
				if (_legendText != value)
				{
					_legendText = value;
					// Non-empty text also switches DisplayInLegend on, and that setter sends its
					// own notification before this one; clearing the text leaves DisplayInLegend
					// unchanged.
					if (_legendText != null && _legendText.Length > 0)
						DisplayInLegend = true;
					this.NotifyOnAnyPropertyChange(value);
				}
			}
		}

		#endregion Data Item Label Info

		#region Custom properties

		/// <summary>
		/// The styling accessors below read and write entries of Properties under the key that
		/// Series.GetPropertyKey gives for each CustomPropertyType, casting on read. They are
		/// hidden from code serialization because the Converter already passes the whole Properties
		/// bag.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Backdrop Backdrop
		{
			get 
			{
				return (Backdrop)this.Properties[Series.GetPropertyKey(CustomPropertyType.Backdrop)]; 
			}
			set 
			{
				this.Properties[Series.GetPropertyKey(CustomPropertyType.Backdrop)] = value; 
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Line BorderLine
		{
			get 
			{
				return (Line)this.Properties[Series.GetPropertyKey(CustomPropertyType.BorderLine)]; 
			}
			set 
			{
				this.Properties[Series.GetPropertyKey(CustomPropertyType.BorderLine)] = value; 
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Line Line
		{
			get 
			{
				return (Line)this.Properties[Series.GetPropertyKey(CustomPropertyType.Line)]; 
			}
			set 
			{
				this.Properties[Series.GetPropertyKey(CustomPropertyType.Line)] = value; 
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Marker Marker
		{
			get 
			{
				return (Marker)this.Properties[Series.GetPropertyKey(CustomPropertyType.Marker)]; 
			}
			set 
			{
				this.Properties[Series.GetPropertyKey(CustomPropertyType.Marker)] = value; 
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelInfo Tooltip
		{
			get 
			{
				return (LabelInfo)this.Properties[Series.GetPropertyKey(CustomPropertyType.Tooltip)]; 
			}
			set 
			{
				this.Properties[Series.GetPropertyKey(CustomPropertyType.Tooltip)] = value; 
			}
		}
		
		#endregion Custom properties

		#endregion

		#region Clone

		/// <summary>
		/// Starts from the base copy, then gives the clone its own X (when it implements
		/// ICloneable), Y array and property bag, so editing the clone leaves this point unchanged;
		/// the setters raise change notifications on the clone.
		/// </summary>
		public override object Clone()
		{
			DataPoint result = (DataPoint) base.Clone();
			ICloneable c = _xValue as ICloneable;
			result.XValue = c != null ? c.Clone() : _xValue;
			result.YValues = (DoubleArray) _yValues.Clone();
			result.Properties = (CustomProperties) _properties.Clone();
			return result;
		}

		#endregion

		#region IsDirty

		protected override bool IsDirty
		{
			get { return true; }
			set
			{
				// A true value is pushed to every parent first so that whatever holds this point
				// is marked for update; false clears only this item.
				if (value)
				{
					foreach (IGraphItem child in this.Parents)
						child.IsDirty = true;
				}
				base.IsDirty = value;
			}
		}

		#endregion

		#region Serialization

		public sealed class DoubleOrStringConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string)) return true;
				return base.CanConvertFrom (context, sourceType);
			}

			/// <summary>
			/// Text such as "2.5" becomes a double under the given culture; text that does not
			/// parse, such as "Q1", is returned unchanged, so X becomes a category label instead of
			/// an error.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					try
					{
						double d = Double.Parse((string)value, culture);
						return d;
					}
					catch (FormatException) {return value;}
				}
				return base.ConvertFrom (context, culture, value);
			}
		}

		#region XmlSerializable Members

		/// <summary>
		/// Reads X with the invariant culture and falls back to the raw text when it is not a
		/// number, so numeric-looking text comes back as a double. A missing element leaves the
		/// current value, for example the single zero Y from the default constructor.
		/// </summary>
		internal override void FromXml(XmlNode node, GraphXmlSerializationContext context)
		{
			base.FromXml (node, context);

			XmlNode n = node["XValue"];
			if (n != null)
			{
				String s = n.InnerText;
				try
				{
					double d = double.Parse(s, CultureInfo.InvariantCulture);
					XValue = d;
				}
				catch (FormatException)
				{
					XValue = s;
				}
			}

			n = node["YValues"];
			if (n != null)
			{
				string s = n.InnerText;
				YValues = new DoubleArray(s);
			}
		}

		internal override System.Xml.XmlNode ToXml(string nodeName, GraphXmlSerializationContext context)
		{
			XmlNode result = base.ToXml (nodeName, context);

			XmlNode xValue = context.Doc.CreateElement("XValue");
			{
				// A null X is written as an empty element; when read back, empty text fails to
				// parse as a double and becomes an empty string, not null.
				xValue.AppendChild(context.Doc.CreateTextNode(this.XValue != null ? string.Format(CultureInfo.InvariantCulture, "{0}", XValue) : ""));
				result.AppendChild(xValue);
			}
			
			XmlNode yValues = context.Doc.CreateElement("YValues");
			{
				yValues.AppendChild(context.Doc.CreateTextNode(this.YValues != null ? this.YValues.ToString(CultureInfo.InvariantCulture) : ""));
				result.AppendChild(yValues);
			}

			return result;
		}

		#endregion
		
		#region DataPoint.Converter
		
		public sealed class Converter : TxExpandableObjectConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) return true;
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					DataPoint marker = (DataPoint) value;
					ConstructorInfo ci;

					// Picks the matching constructor: the CustomProperties overloads only when the
					// bag has at least one non-null entry, and the legend overloads only when
					// DisplayInLegend is set or LegendText is non-empty. For example, a point with
					// no styling and LegendText "Peak" is emitted through the five-argument
					// constructor.
					if (marker.Properties.GetCountOfNotNullProperties() > 0)
					{
						if (marker.DisplayInLegend || (marker.LegendText != null && marker.LegendText.Length > 0))
						{
							ci = typeof(DataPoint).GetConstructor(new Type[] {typeof(object), typeof(DoubleArray), typeof(bool), typeof(CustomProperties), typeof(bool), typeof(string)});
							ICollection p = new object[] {marker._xValue, marker._yValues, marker._isEmpty, marker._properties, marker._displayInLegend, marker._legendText};
							return new InstanceDescriptor(ci, p);
						}
						ci = typeof(DataPoint).GetConstructor(new Type[] {typeof(object), typeof(DoubleArray), typeof(bool), typeof(CustomProperties)});
						ICollection parameters = new object[] {marker._xValue, marker._yValues, marker._isEmpty, marker._properties};
						return new InstanceDescriptor(ci, parameters);
					}

					if (marker.DisplayInLegend|| (marker.LegendText != null && marker.LegendText.Length > 0))
						{
						ci = typeof(DataPoint).GetConstructor(new Type[] {typeof(object), typeof(DoubleArray), typeof(bool), typeof(bool), typeof(string)});
						ICollection p = new object[] {marker._xValue, marker._yValues, marker._isEmpty, marker._displayInLegend, marker._legendText};
						return new InstanceDescriptor(ci, p);
					}
					ci = typeof(DataPoint).GetConstructor(new Type[] {typeof(object), typeof(DoubleArray), typeof(bool)});
					ICollection parameters1 = new object[] {marker._xValue, marker._yValues, marker._isEmpty};
					return new InstanceDescriptor(ci, parameters1);
				}
				if (destinationType == typeof(string))
				{
					DataPoint dataPoint = (DataPoint) value;
      
					// Builds a summary such as "X=3; Y=5", or "X=3; Y={5; 7}" when there is more
					// than one Y value; each part is left out when its value is null.
					StringBuilder sb = new StringBuilder();
					if (dataPoint._xValue != null)
						sb.Append("X=").Append(dataPoint._xValue.ToString());
					if (dataPoint._yValues != null)
					{
						if (sb.Length > 0)
							sb.Append("; ");
						sb.Append("Y=");
						if (dataPoint._yValues.Length > 1)
							sb.Append("{").Append(dataPoint._yValues.ToString(culture)).Append("}");
						else
							sb.Append(dataPoint._yValues.ToString(culture));
					}
					return sb.ToString();
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion DataPoint.Converter

		#endregion
	}
}
