using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using DataDynamics.SharpGraph.Windows;
using DataDynamics.SharpGraph.Windows.Exchange;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Validation against the chart, and XML written and read property by property.
	/// </summary>
	public abstract partial class Item : IGraphXmlSerializable
	{
		#region Validation

		/// <summary>
		/// Checks the item against the chart it belongs to; an item outside a chart is not checked.
		/// </summary>
		public void CheckProperties()
		{
			IGraphItem root = this;
			while (root.Parent != null)
				root = root.Parent;
			SharpGraphPropertyHolder holder = root as SharpGraphPropertyHolder;
			if (holder != null && holder.chart != null)
				CheckPropertiesValidityImpl(holder.chart);
		}

		protected virtual void CheckPropertiesValidityImpl(SharpGraph.Windows.SharpGraph control)
		{
		}

		#endregion

		#region XML

		/// <summary>
		/// The readable and writable properties (and content collections) that are shown in the
		/// property grid and not hidden from the designer's code serializer.
		/// </summary>
		internal virtual PropertyInfo[] GetPropertiesForXmlSerialization(GraphXmlSerializationContext context)
		{
			ArrayList result = new ArrayList();
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || property.GetIndexParameters().Length != 0)
					continue;
				BrowsableAttribute browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute));
				if (browsable != null && !browsable.Browsable)
					continue;
				DesignerSerializationVisibilityAttribute visibility = (DesignerSerializationVisibilityAttribute)Attribute.GetCustomAttribute(property, typeof(DesignerSerializationVisibilityAttribute));
				if (visibility != null && visibility.Visibility == DesignerSerializationVisibility.Hidden)
					continue;
				// A read-only property is kept only when its content is written (collections).
				if (!property.CanWrite && (visibility == null || visibility.Visibility != DesignerSerializationVisibility.Content))
					continue;
				result.Add(property);
			}
			return (PropertyInfo[])result.ToArray(typeof(PropertyInfo));
		}

		internal virtual XmlNode ToXml(string nodeName, GraphXmlSerializationContext context)
		{
			XmlElement result = context.Doc.CreateElement(nodeName);
			foreach (PropertyInfo property in GetPropertiesForXmlSerialization(context))
			{
				object value = property.GetValue(this, null);
				XmlNode node;
				if (value == null)
				{
					node = context.Doc.CreateElement(property.Name);
					XmlAttribute special = context.Doc.CreateAttribute("special-value");
					special.Value = "null";
					node.Attributes.Append(special);
				}
				else if (HasTextForm(value.GetType()))
				{
					node = context.Doc.CreateElement(property.Name);
					node.AppendChild(context.Doc.CreateTextNode(TypeDescriptor.GetConverter(value).ConvertToInvariantString(value)));
				}
				else
				{
					node = GraphExportHelper.SerializeToXml(value, property.Name, context);
				}
				if (node != null)
					result.AppendChild(node);
			}
			return result;
		}

		internal virtual void FromXml(XmlNode node, GraphXmlSerializationContext context)
		{
			foreach (PropertyInfo property in GetPropertiesForXmlSerialization(context))
			{
				XmlNode child = node[property.Name];
				if (child == null)
					continue;
				object value = property.GetValue(this, null);
				XmlAttribute special = child.Attributes["special-value"];
				if (special != null && special.Value == "null")
					value = null;
				else if (HasTextForm(property.PropertyType))
					value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(child.InnerText);
				else
					GraphExportHelper.DeserializeFromXml(ref value, child, property.PropertyType, context);
				if (property.CanWrite)
					property.SetValue(this, value, null);
			}
		}

		/// <summary>
		/// Items whose converter turns them into a single string (not an expandable object),
		/// such as value arrays, are written as that text.
		/// </summary>
		private static bool HasTextForm(Type type)
		{
			if (!typeof(Item).IsAssignableFrom(type))
				return false;
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			return !(converter is ExpandableObjectConverter) && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string));
		}

		XmlNode IGraphXmlSerializable.ToXml(string nodeName, GraphXmlSerializationContext context)
		{
			return ToXml(nodeName, context);
		}

		void IGraphXmlSerializable.FromXml(XmlNode node, GraphXmlSerializationContext context)
		{
			FromXml(node, context);
		}

		#endregion
	}
}
