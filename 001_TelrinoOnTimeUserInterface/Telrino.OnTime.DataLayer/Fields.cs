using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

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
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId, RecordType, TableFieldName, FieldLabel, FieldType, Format, PickListId, MultiSelect, IsCustomField, DisplayOrder FROM Fields WHERE RecordType = @recordType ORDER BY IsCustomField, DisplayOrder, FieldId", new MySqlParameter( "@recordType", ( int )recordType ) );
		}
	}
}
