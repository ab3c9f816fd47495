using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The mappings of the columns an import writes, for one kind of item; kept in import templates
	/// as XML.
	/// </summary>
	public class FieldMappings
	{
		public List<FieldMapping> Mappings { get; set; } = new List<FieldMapping>();

		/// <summary>
		/// The columns of every kind of item: name, description, project, status, priority and the
		/// user it is assigned to.
		/// </summary>
		private void LoadCommonFieldMappings()
		{
			Mappings = new List<FieldMapping>();
			Add( "Name", "Name" );
			Add( "Description", "Description" );
			Add( "ProjectId", "Project" );
			Add( "StatusTypeId", "Status" );
			Add( "PriorityTypeId", "Priority" );
			Add( "AssignedToId", "Assigned to" );
		}

		private void Add( string databaseField, string displayField )
		{
			FieldMapping mapping = new FieldMapping();
			mapping.DatabaseField = databaseField;
			mapping.DisplayField = displayField;
			Mappings.Add( mapping );
		}

		public void LoadDefectFieldMappings()
		{
			LoadCommonFieldMappings();
			Add( "SeverityTypeId", "Severity" );
			Add( "ReportedById", "Reported by" );
		}

		public void LoadFeatureFieldMappings()
		{
			LoadCommonFieldMappings();
			Add( "RequestedById", "Requested by" );
			Add( "EstimatedDuration", "Estimated duration" );
			Add( "DurationUnitTypeId", "Estimated duration unit" );
		}

		public void LoadTaskFieldMappings()
		{
			LoadCommonFieldMappings();
			Add( "CategoryTypeId", "Category" );
			Add( "EstimatedDuration", "Estimated duration" );
			Add( "DurationUnitTypeId", "Estimated duration unit" );
			Add( "ActualDuration", "Actual duration" );
			Add( "ActualUnitTypeId", "Actual duration unit" );
		}

		public string Serialize()
		{
			using( StringWriter writer = new StringWriter() )
			{
				new XmlSerializer( typeof( FieldMappings ) ).Serialize( writer, this );
				return writer.ToString();
			}
		}

		public static FieldMappings DeSerialize( string xml )
		{
			using( StringReader reader = new StringReader( xml ) )
			{
				return ( FieldMappings )new XmlSerializer( typeof( FieldMappings ) ).Deserialize( reader );
			}
		}
	}
}
