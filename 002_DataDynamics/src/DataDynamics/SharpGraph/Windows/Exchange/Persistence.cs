/*
 * Saves chart settings to XML and restores them, using reflection on a fixed list of SharpGraph
 * property names together with GraphExportHelper. Writing appends one child per property in list
 * order. Reading finds each property's child element by name and deserialises it into the
 * property's current value. That value is written back only when the property has a setter, and
 * properties with no element are left as they are. The file overloads wrap all this in a root
 * element named SharpGraph.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;

namespace DataDynamics.SharpGraph.Windows.Exchange
{
	/// <summary>
	/// Writes the settings of a chart to XML and reads them back.
	/// </summary>
	internal static class Persistence
	{
		/// <summary>
		/// The chart settings in the order they are written: areas and legends before the series
		/// that refer to them.
		/// </summary>
		private static readonly string[] Properties = new string[]
			{
				"Backdrop", "Border", "GridLayout", "UIOptions", "DeviceMode", "ColorPalette",
				"ChartAreas", "Legends", "Titles", "Series"
			};

		public static void ToXml(SharpGraph chart, XmlNode controlNode, bool includeData)
		{
			// The target may be the document itself, whose OwnerDocument is null, so the document
			// is taken from the node in that case.
			XmlDocument document = controlNode is XmlDocument ? (XmlDocument)controlNode : controlNode.OwnerDocument;
			GraphXmlSerializationContext context = new GraphXmlSerializationContext(GraphXmlSerializationContext.DirectionType.ToXml, document, includeData);
			foreach (string name in Properties)
			{
				// Every name in Properties must be a public SharpGraph property; GetProperty would
				// return null for any other name, and GetValue would then fail.
				PropertyInfo property = typeof(SharpGraph).GetProperty(name);
				controlNode.AppendChild(GraphExportHelper.SerializeToXml(property.GetValue(chart, null), name, context));
			}
		}

		public static void ToXml(SharpGraph chart, string fileName, bool includeData)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("SharpGraph");
			document.AppendChild(root);
			ToXml(chart, root, includeData);
			document.Save(fileName);
		}

		public static void FromXml(SharpGraph chart, XmlNode controlNode)
		{
			// This uses controlNode.OwnerDocument and always includes data. The file overload
			// passes DocumentElement, so the owner document is never null there.
			GraphXmlSerializationContext context = new GraphXmlSerializationContext(GraphXmlSerializationContext.DirectionType.FromXml, controlNode.OwnerDocument, true);
			foreach (string name in Properties)
			{
				// The indexer returns the first child element with that name; a missing element
				// leaves the property untouched.
				XmlNode node = controlNode[name];
				if (node == null)
					continue;
				PropertyInfo property = typeof(SharpGraph).GetProperty(name);
				object value = property.GetValue(chart, null);
				// Passing the value by ref lets the helper fill the existing object or replace it.
				// Read-only properties keep only what was filled in place.
				GraphExportHelper.DeserializeFromXml(ref value, node, property.PropertyType, context);
				if (property.CanWrite)
					property.SetValue(chart, value, null);
			}
		}

		public static void FromXml(SharpGraph chart, string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			// The root's name is not checked; its children are matched by name.
			FromXml(chart, document.DocumentElement);
		}
	}
}
