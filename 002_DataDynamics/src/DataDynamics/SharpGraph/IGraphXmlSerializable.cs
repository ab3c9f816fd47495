using System.Xml;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Defines custom serialization methods for XML serialization.
	/// </summary>
	public interface IGraphXmlSerializable
	{
		/// <summary>
		/// Converts the object to an XML node.
		/// </summary>
		XmlNode ToXml(string nodeName, GraphXmlSerializationContext context);

		/// <summary>
		/// Initializes the object from an XML node.
		/// </summary>
		void FromXml(XmlNode node, GraphXmlSerializationContext context);
	}
}
