using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Double shown as "Auto" when it is NaN (the value chosen automatically).
	/// </summary>
	public class DoubleConverterWithAuto : DoubleConverter
	{
		public const string Auto = "Auto";

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null && (text.Trim().Length == 0 || string.Compare(text.Trim(), Auto, true, CultureInfo.InvariantCulture) == 0))
				return double.NaN;
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is double && double.IsNaN((double)value))
				return Auto;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Float shown as "Auto" when it is NaN (the value chosen automatically).
	/// </summary>
	public class FloatConverterWithAuto : SingleConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null && (text.Trim().Length == 0 || string.Compare(text.Trim(), DoubleConverterWithAuto.Auto, true, CultureInfo.InvariantCulture) == 0))
				return float.NaN;
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is float && float.IsNaN((float)value))
				return DoubleConverterWithAuto.Auto;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Expands a series in the property grid and shows it by name.
	/// </summary>
	public class SeriesTypeConverter : TxExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is INamedComponent)
				return ((INamedComponent)value).Name;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Expands an axis in the property grid and shows it by name.
	/// </summary>
	public class AxisBaseTypeConverter : SeriesTypeConverter
	{
	}

	/// <summary>
	/// Writes chart items in designer code the way the default serializer of their base type
	/// does.
	/// </summary>
	public class NodeSerializer : CodeDomSerializer
	{
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(Item), typeof(CodeDomSerializer));
			return serializer.Deserialize(manager, codeObject);
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(Item), typeof(CodeDomSerializer));
			return serializer.Serialize(manager, value);
		}
	}

	/// <summary>
	/// A property that refers to another named item of the chart: offers the items that fit and
	/// converts between an item and its name.
	/// </summary>
	public abstract class GraphReferenceConverter : TypeConverter
	{
		protected abstract INamedComponent[] findAvailableComponents(IGraphItem start);

		private INamedComponent[] GetComponents(ITypeDescriptorContext context)
		{
			IGraphItem start = context == null ? null : context.Instance as IGraphItem;
			return start == null ? new INamedComponent[0] : findAvailableComponents(start);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList values = new ArrayList(GetComponents(context));
			values.Insert(0, null);
			return new StandardValuesCollection(values);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string name = value as string;
			if (name == null)
				return base.ConvertFrom(context, culture, value);
			foreach (INamedComponent component in GetComponents(context))
			{
				if (component.Name == name)
					return component;
			}
			return null;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return value is INamedComponent ? ((INamedComponent)value).Name : string.Empty;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
