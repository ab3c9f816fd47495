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
			if( row.Table.Columns.Contains( "Format" ) ) field.Format = row["Format"].ToString();
			if( row.Table.Columns.Contains( "IsCustomField" ) ) field.IsCustomField = System.Convert.ToBoolean( row["IsCustomField"] );
			if( row.Table.Columns.Contains( "PickListId" ) ) field.PickListId = ( int )row["PickListId"];
			return field;
		}
		/// <summary>
		/// The format of the field's values ("{0:d}" ...; for a hyperlink the command with the
		/// column tokens [Column]), and whether it is a custom field.
		/// </summary>
		public string Format { get; set; } = string.Empty;
		public bool IsCustomField { get; set; }
		public int PickListId { get; set; }

		/// <summary>
		/// The command of a hyperlink field for the item's row: the format with each [Column]
		/// replaced by the row's value, split into the file and its arguments at the first space.
		/// </summary>
		public void GetLinkInfo( DataRow row, out string file, out string parameters )
		{
			string link = Format.Trim();
			foreach( string token in Fields.ExtractHyperlinkFieldTokens( link ) )
			{
				link = link.Replace( "[" + token + "]", row.Table.Columns.Contains( token ) ? row[token].ToString() : string.Empty );
			}
			int space = link.IndexOf( ' ' );
			file = space < 0 ? link : link.Substring( 0, space );
			parameters = space < 0 ? string.Empty : link.Substring( space + 1 );
		}
	}
}
