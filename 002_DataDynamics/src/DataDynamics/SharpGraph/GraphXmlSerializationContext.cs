using System.Collections;
using System.Xml;

namespace DataDynamics.SharpGraph
{
	#region GraphXmlSerializationContext

    /// <summary>
	/// Defines serialization context.
	/// </summary>
	public sealed class GraphXmlSerializationContext
	{
		#region Private

        private XmlDocument m_doc;

		#endregion

		/// <summary>
		/// Keeps callers from creating a context without a direction and document.
		/// </summary>
		private GraphXmlSerializationContext()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="GraphXmlSerializationContext"/> class.
		/// </summary>
		public GraphXmlSerializationContext(DirectionType direction, XmlDocument doc, bool includeData)
			: this(direction, doc, includeData, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GraphXmlSerializationContext"/> class.
		/// </summary>
		public GraphXmlSerializationContext(DirectionType direction, XmlDocument doc, bool includeData, bool useComponentReferences)
		{
			m_doc = doc;
			m_includeData = includeData;

			// Without component references RegisteredComponents stays null, so callers must check
			// it before use.
			if (useComponentReferences)
				m_registeredComponents = new Hashtable();

			m_direction = direction;
		}

		/// <summary>
		/// Gets XML document.
		/// </summary>
		public XmlDocument Doc
		{
			get { return m_doc; }
		}

		private Hashtable m_registeredComponents = null;

		/// <summary>
		/// Gets registered components.
		/// </summary>
		public Hashtable RegisteredComponents
		{
			get { return m_registeredComponents; }
		}

		/// <summary>
		/// The initializer is always overwritten by the constructor argument.
		/// </summary>
		private bool m_includeData = true;

		/// <summary>
		/// Gets a value indicating whether data should be included.
		/// </summary>
		public bool IncludeData
		{
			get { return m_includeData; }
		}

		/// <summary>
		/// Off unless set; neither constructor sets it.
		/// </summary>
		private bool m_strictImport = false;

		/// <summary>
		/// Gets or sets a value indicating whether strict checking should be performed during importing.
		/// </summary>
		public bool StrictImport
		{
			get { return m_strictImport; }
			set { m_strictImport = value; }
		}

		private DirectionType m_direction;

		/// <summary>
		/// Gets the mode direction.
		/// </summary>
		public DirectionType Direction
		{
			get { return m_direction; }
		}

		/// <summary>
		/// Specifies directions.
		/// </summary>
		public enum DirectionType
		{
			ToXml = 0,
			FromXml = 1,
		}
    }

	#endregion
}
