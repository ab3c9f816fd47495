using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field of a record type (a row of table Fields).
	/// </summary>
	public class Field
	{
		public int FieldId { get; set; }
		public string TableFieldName { get; set; }
		public string FieldLabel { get; set; }
		public FieldTypes FieldType { get; set; }

		/// <summary>
		/// The field of a row that holds FieldId, FieldLabel and FieldType, and TableFieldName
		/// when it has that column.
		/// </summary>
		public static Field FromDataRow( DataRow row )
		{
			Field field = new Field();
			field.FieldId = ( int )row["FieldId"];
			field.FieldLabel = ( string )row["FieldLabel"];
			field.FieldType = ( FieldTypes )( int )row["FieldType"];
			if( row.Table.Columns.Contains( "TableFieldName" ) && row["TableFieldName"] != System.DBNull.Value )
			{
				field.TableFieldName = ( string )row["TableFieldName"];
			}
			return field;
		}
	}
}
