using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The fields of each kind of record: the built-in ones and the custom fields (table Fields).
	/// </summary>
	public class Fields
	{
		/// <summary>
		/// The fields of every record type, each type's built-in ones first.
		/// </summary>
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, RecordType, TableFieldName, FieldLabel, IsEditable, IsCustomField FROM Fields ORDER BY RecordType, IsCustomField, DisplayOrder, FieldId" );
		}

		/// <summary>
		/// The fields of a record type, the built-in ones first and the custom fields in their
		/// display order after them.
		/// </summary>
		public DataSet GetByRecordType( FieldRecordTypes recordType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, RecordType, TableFieldName, FieldLabel, FieldType, Format, PickListId, MultiSelect, MultiSelect AS IsMultiSelect, IsCustomField, DisplayOrder FROM Fields WHERE RecordType = @recordType ORDER BY IsCustomField, DisplayOrder, FieldId", new MySqlParameter( "@recordType", ( int )recordType ) );
		}

		/// <summary>
		/// The fields of an item kind, as GetByRecordType orders them, keyed on FieldId.
		/// </summary>
		public DataSet GetByItemType( ItemTypes itemType )
		{
			DataSet ds = GetByRecordType( ( FieldRecordTypes )( int )itemType );
			ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["FieldId"] };
			return ds;
		}

		/// <summary>
		/// The fields of a record type that items can be searched by, by label. Every field here
		/// belongs to the one product, so the product only names it.
		/// </summary>
		public DataSet GetSearchFields( FieldRecordTypes recordType, ValidProducts product )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, RecordType, TableFieldName, FieldLabel FROM Fields WHERE RecordType = @recordType ORDER BY FieldLabel, FieldId", new MySqlParameter( "@recordType", ( int )recordType ) );
		}

		/// <summary>
		/// The fields of the record types that can be searched by, by label, after a first row for
		/// all of them (FieldId -1, TableFieldName "[ALL]", no RecordType).
		/// </summary>
		public DataSet GetSearchFields( FieldRecordTypes[] recordTypes )
		{
			MySqlParameter[] parameters = new MySqlParameter[recordTypes.Length];
			string[] names = new string[recordTypes.Length];
			for( int i = 0; i < recordTypes.Length; i++ )
			{
				names[i] = "@recordType" + i;
				parameters[i] = new MySqlParameter( names[i], ( int )recordTypes[i] );
			}
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, RecordType, TableFieldName, FieldLabel FROM Fields WHERE RecordType IN (" + ( names.Length > 0 ? string.Join( ", ", names ) : "NULL" ) + ") ORDER BY FieldLabel, FieldId", parameters );
			DataRow all = ds.Tables[0].NewRow();
			all["FieldId"] = -1;
			all["TableFieldName"] = "[ALL]";
			all["FieldLabel"] = "[All fields]";
			ds.Tables[0].Rows.InsertAt( all, 0 );
			return ds;
		}

		/// <summary>
		/// The field of a record type stored under the column name, or null when there is none.
		/// </summary>
		public Field GetByTableFieldName( string tableFieldName, FieldRecordTypes recordType )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, TableFieldName, FieldType FROM Fields WHERE TableFieldName = @name AND RecordType = @recordType", new MySqlParameter( "@name", tableFieldName ), new MySqlParameter( "@recordType", ( int )recordType ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Field field = new Field();
				field.FieldId = ( int )row["FieldId"];
				field.TableFieldName = ( string )row["TableFieldName"];
				field.FieldType = ( FieldTypes )( int )row["FieldType"];
				return field;
			}
		}
	}
}
