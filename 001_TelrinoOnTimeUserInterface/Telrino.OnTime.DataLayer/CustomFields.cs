using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The custom fields of every record type: the rows of table Fields with IsCustomField set,
	/// each kept in the order its DisplayOrder gives within its record type.
	/// </summary>
	public class CustomFields
	{
		private const string Columns = "FieldId, RecordType, FieldLabel, FieldType, StringSize, Format, PickListId, MultiSelect, DisplayOrder";

		/// <summary>
		/// The types a custom field can have (EnumId, ResourceName), keyed by EnumId.
		/// </summary>
		public static DataTable GetCustomFieldTypes()
		{
			DataTable table = new DataTable( "CustomFieldTypes" );
			table.Columns.Add( "EnumId", typeof( int ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			table.PrimaryKey = new DataColumn[] { table.Columns["EnumId"] };
			foreach( CustomFieldTypes type in Enum.GetValues( typeof( CustomFieldTypes ) ) )
			{
				table.Rows.Add( ( int )type, "customFieldType_" + type );
			}
			return table;
		}

		/// <summary>
		/// The display formats each field type offers (FieldType, FormatString, ResourceName).
		/// </summary>
		public static DataTable GetCustomFieldFormats()
		{
			DataTable table = new DataTable( "CustomFieldFormats" );
			table.Columns.Add( "FieldType", typeof( int ) );
			table.Columns.Add( "FormatString", typeof( string ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			table.Rows.Add( ( int )CustomFieldTypes.Boolean, "True/False", "customFieldFormat_TrueFalse" );
			table.Rows.Add( ( int )CustomFieldTypes.Boolean, "Yes/No", "customFieldFormat_YesNo" );
			table.Rows.Add( ( int )CustomFieldTypes.YesNo, "Yes/No", "customFieldFormat_YesNo" );
			table.Rows.Add( ( int )CustomFieldTypes.YesNo, "Y/N", "customFieldFormat_YN" );
			table.Rows.Add( ( int )CustomFieldTypes.Date, "{0:d}", "customFieldFormat_ShortDate" );
			table.Rows.Add( ( int )CustomFieldTypes.Date, "{0:g}", "customFieldFormat_DateTime" );
			table.Rows.Add( ( int )CustomFieldTypes.Currency, "{0:C}", "customFieldFormat_Currency" );
			return table;
		}

		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM Fields WHERE IsCustomField = 1 ORDER BY RecordType, DisplayOrder" );
		}

		public CustomField GetByCustomFieldId( int customFieldId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM Fields WHERE FieldId = @id AND IsCustomField = 1", new MySqlParameter( "@id", customFieldId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				CustomField customField = new CustomField();
				customField.CustomFieldId = ( int )row["FieldId"];
				customField.RecordType = ( CustomRecordTypes )( int )row["RecordType"];
				customField.FieldLabel = ( string )row["FieldLabel"];
				customField.FieldType = ( CustomFieldTypes )( int )row["FieldType"];
				customField.StringSize = ( int )row["StringSize"];
				customField.Format = ( string )row["Format"];
				customField.PickListId = ( int )row["PickListId"];
				customField.IsMultiSelect = Convert.ToBoolean( row["MultiSelect"] );
				customField.DisplayOrder = ( int )row["DisplayOrder"];
				return customField;
			}
		}

		/// <summary>
		/// The display order after the last custom field of a record type.
		/// </summary>
		public int GetNextDisplayOrder( CustomRecordTypes recordType )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COALESCE(MAX(DisplayOrder), 0) + 1 FROM Fields WHERE IsCustomField = 1 AND RecordType = @recordType", new MySqlParameter( "@recordType", ( int )recordType ) ) );
		}

		public int AddCustomField( CustomField customField )
		{
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Fields (RecordType, FieldLabel, FieldType, StringSize, Format, PickListId, MultiSelect, DisplayOrder, IsCustomField) VALUES (@recordType, @fieldLabel, @fieldType, @stringSize, @format, @pickListId, @multiSelect, @displayOrder, 1); SELECT LAST_INSERT_ID();",
				Parameters( customField ) );
			return Convert.ToInt32( id );
		}

		public void UpdateCustomField( CustomField customField )
		{
			MySqlParameter[] parameters = Parameters( customField );
			Array.Resize( ref parameters, parameters.Length + 1 );
			parameters[parameters.Length - 1] = new MySqlParameter( "@id", customField.CustomFieldId );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE Fields SET RecordType = @recordType, FieldLabel = @fieldLabel, FieldType = @fieldType, StringSize = @stringSize, Format = @format, PickListId = @pickListId, MultiSelect = @multiSelect, DisplayOrder = @displayOrder WHERE FieldId = @id AND IsCustomField = 1",
				parameters );
		}

		/// <summary>
		/// Deletes the field and takes it out of the field templates that show it.
		/// </summary>
		public void Delete( int customFieldId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FieldTemplateDetails WHERE FieldId = @id; DELETE FROM Fields WHERE FieldId = @id AND IsCustomField = 1", new MySqlParameter( "@id", customFieldId ) );
		}

		private static MySqlParameter[] Parameters( CustomField customField )
		{
			return new MySqlParameter[] {
				new MySqlParameter( "@recordType", ( int )customField.RecordType ),
				new MySqlParameter( "@fieldLabel", customField.FieldLabel ),
				new MySqlParameter( "@fieldType", ( int )customField.FieldType ),
				new MySqlParameter( "@stringSize", customField.StringSize ),
				new MySqlParameter( "@format", customField.Format ?? string.Empty ),
				new MySqlParameter( "@pickListId", customField.PickListId ),
				new MySqlParameter( "@multiSelect", customField.IsMultiSelect ),
				new MySqlParameter( "@displayOrder", customField.DisplayOrder ) };
		}
	}
}
