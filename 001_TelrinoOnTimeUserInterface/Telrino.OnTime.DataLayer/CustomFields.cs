/*
 * Keeps the administrator's added fields as rows of Fields with IsCustomField = 1 and each item's
 * values for them as text rows of CustomFieldValues. Static helpers build the lookup tables of
 * field types and formats; the instance methods read, add, change and delete field definitions.
 * AddCustomField names each new field Custom_[FieldId], and that name is the key LoadValues,
 * SaveValues and ListColumns all go by. SaveValues writes dates and numbers in one fixed invariant
 * form so that ListColumns can cast Date and Currency values back to typed columns.
 */
using System;
using System.Data;
using System.Globalization;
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
		/// <summary>
		/// Shared by GetAllDataSet and GetByCustomFieldId; GetByCustomFieldId reads these columns
		/// by name, so a rename here must be made there too.
		/// </summary>
		private const string Columns = "FieldId, RecordType, TableFieldName, FieldLabel, FieldType, StringSize, Format, PickListId, MultiSelect, DisplayOrder";

		/// <summary>
		/// The types a custom field can have (EnumId, ResourceName), keyed by EnumId.
		/// </summary>
		public static DataTable GetCustomFieldTypes()
		{
			// Enum.GetValues returns the members sorted by number, so the rows come as 0
			// SingleLineText, 1 Currency, 2 Date, 3 PickList, 5 Boolean, 6 YesNo, not in
			// declaration order.
			DataTable table = new DataTable( "CustomFieldTypes" );
			table.Columns.Add( "EnumId", typeof( int ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			// The key on EnumId lets a caller find a type's row with Rows.Find by its stored
			// FieldType number.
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
			// Boolean and YesNo both offer "Yes/No"; SingleLineText and PickList get no rows, so
			// they have no format to choose.
			table.Rows.Add( ( int )CustomFieldTypes.Boolean, "True/False", "customFieldFormat_TrueFalse" );
			table.Rows.Add( ( int )CustomFieldTypes.Boolean, "Yes/No", "customFieldFormat_YesNo" );
			table.Rows.Add( ( int )CustomFieldTypes.YesNo, "Yes/No", "customFieldFormat_YesNo" );
			table.Rows.Add( ( int )CustomFieldTypes.YesNo, "Y/N", "customFieldFormat_YN" );
			// Date and Currency formats are composite format strings with a {0:...} slot, meant
			// for string.Format with the value as its only argument.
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
			// COALESCE makes a record type with no custom fields start at 1; if its highest
			// DisplayOrder is 4, the result is 5.
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COALESCE(MAX(DisplayOrder), 0) + 1 FROM Fields WHERE IsCustomField = 1 AND RecordType = @recordType", new MySqlParameter( "@recordType", ( int )recordType ) ) );
		}

		public int AddCustomField( CustomField customField )
		{
			// One batch inserts the row, names it after its new id (FieldId 42 becomes Custom_42)
			// and returns that id; the UPDATE leaves LAST_INSERT_ID unchanged, so the final SELECT
			// still gives the inserted id. The id is returned, not set on customField.
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Fields (RecordType, FieldLabel, FieldType, StringSize, Format, PickListId, MultiSelect, DisplayOrder, IsCustomField) VALUES (@recordType, @fieldLabel, @fieldType, @stringSize, @format, @pickListId, @multiSelect, @displayOrder, 1); " +
				"UPDATE Fields SET TableFieldName = CONCAT('Custom_', FieldId) WHERE FieldId = LAST_INSERT_ID(); SELECT LAST_INSERT_ID();",
				Parameters( customField ) );
			return Convert.ToInt32( id );
		}

		public void UpdateCustomField( CustomField customField )
		{
			// Parameters gives the eight shared values; @id is appended as a ninth for the WHERE
			// clause.
			MySqlParameter[] parameters = Parameters( customField );
			Array.Resize( ref parameters, parameters.Length + 1 );
			parameters[parameters.Length - 1] = new MySqlParameter( "@id", customField.CustomFieldId );
			// TableFieldName is not touched, so stored values stay linked to the field; the
			// IsCustomField test keeps this from changing a built-in field.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE Fields SET RecordType = @recordType, FieldLabel = @fieldLabel, FieldType = @fieldType, StringSize = @stringSize, Format = @format, PickListId = @pickListId, MultiSelect = @multiSelect, DisplayOrder = @displayOrder WHERE FieldId = @id AND IsCustomField = 1",
				parameters );
		}

		/// <summary>
		/// Deletes the field with its values and takes it out of the field templates that show it.
		/// </summary>
		public void Delete( int customFieldId )
		{
			// Template entries and values go before the field row itself; only the Fields delete
			// checks IsCustomField, the other two match on FieldId alone.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FieldTemplateDetails WHERE FieldId = @id; DELETE FROM CustomFieldValues WHERE FieldId = @id; DELETE FROM Fields WHERE FieldId = @id AND IsCustomField = 1", new MySqlParameter( "@id", customFieldId ) );
		}

		/// <summary>
		/// Puts the item's custom field values (table CustomFieldValues) in its values under the
		/// fields' names (Custom_[FieldId]), as their text.
		/// </summary>
		internal static void LoadValues( OnTimeItem item )
		{
			// The record type test keeps a field of another record type from being read for an
			// item whose id happens to match.
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT f.TableFieldName, v.CustomValue FROM CustomFieldValues v JOIN Fields f ON f.FieldId = v.FieldId WHERE v.ItemId = @id AND f.RecordType = @recordType AND f.IsCustomField = 1",
				new MySqlParameter( "@id", item.ItemId ), new MySqlParameter( "@recordType", ( int )item.FieldRecordType ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					// Values arrive as the stored text, even for dates and numbers; they are not
					// converted back to their types here.
					item.Values[( string )row["TableFieldName"]] = row["CustomValue"];
				}
			}
		}

		/// <summary>
		/// Stores the custom field values the item has (Custom_[FieldId]); an empty value clears
		/// the field. Dates are kept as yyyy-MM-dd HH:mm:ss, numbers in the invariant culture.
		/// </summary>
		internal static void SaveValues( OnTimeItem item )
		{
			foreach( System.Collections.Generic.KeyValuePair<string, object> value in item.Values )
			{
				int fieldId;
				// Only keys "Custom_" (any case) followed by a whole number are stored;
				// Substring(7) skips that prefix, so "Custom_42" gives field 42, while "Custom_x"
				// or a built-in column name is skipped.
				if( !value.Key.StartsWith( "Custom_", StringComparison.OrdinalIgnoreCase ) || !int.TryParse( value.Key.Substring( 7 ), out fieldId ) ) continue;
				// The fixed date form and invariant numbers ("12.50", never "12,50") are what the
				// CASTs in ListColumns read back. A null or DBNull value converts to an empty
				// string, which deletes the stored value.
				string text = value.Value is DateTime ? ( ( DateTime )value.Value ).ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture ) : Convert.ToString( value.Value, CultureInfo.InvariantCulture );
				// @value is passed to both statements but only the REPLACE uses it.
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
					string.IsNullOrEmpty( text ) ? "DELETE FROM CustomFieldValues WHERE FieldId = @fieldId AND ItemId = @id" : "REPLACE INTO CustomFieldValues (FieldId, ItemId, CustomValue) VALUES (@fieldId, @id, @value)",
					new MySqlParameter( "@fieldId", fieldId ), new MySqlParameter( "@id", item.ItemId ), new MySqlParameter( "@value", text ?? string.Empty ) );
			}
		}

		/// <summary>
		/// The select list of the item lists' custom field columns (", ... AS Custom_[FieldId]") of
		/// the item table aliased t: dates as dates, numbers as numbers, the rest as text.
		/// </summary>
		internal static string ListColumns( FieldRecordTypes recordType, string idColumn )
		{
			System.Text.StringBuilder columns = new System.Text.StringBuilder();
			// Called for each list query, so the columns follow the fields as they are now.
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, FieldType FROM Fields WHERE IsCustomField = 1 AND RecordType = @recordType", new MySqlParameter( "@recordType", ( int )recordType ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					int type = ( int )row["FieldType"];
					// Only Date and Currency fields are cast; pick lists, yes/no and text stay
					// text.
					string value = type == ( int )CustomFieldTypes.Date ? "CAST(v.CustomValue AS DATETIME)" : type == ( int )CustomFieldTypes.Currency ? "CAST(v.CustomValue AS DECIMAL(19,4))" : "v.CustomValue";
					// A Date field 42 with idColumn DefectId gives ", (SELECT CAST(v.CustomValue
					// AS DATETIME) FROM CustomFieldValues v WHERE v.FieldId = 42 AND v.ItemId =
					// t.DefectId) AS Custom_42". With no fields the result is empty, so callers
					// can append it after their own columns.
					columns.AppendFormat( ", (SELECT {0} FROM CustomFieldValues v WHERE v.FieldId = {1} AND v.ItemId = t.{2}) AS Custom_{1}", value, row["FieldId"], idColumn );
				}
			}
			return columns.ToString();
		}

		private static MySqlParameter[] Parameters( CustomField customField )
		{
			// The names match the placeholders of both the INSERT and the UPDATE; a null Format is
			// stored as an empty string.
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
