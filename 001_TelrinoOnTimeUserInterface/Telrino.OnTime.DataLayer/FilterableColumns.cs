/*
 * Reads the definitions of filterable columns, either as a DataSet for one filter type or as a
 * single FilterableColumn object by id.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The columns that conditions of each filter type can test (table FilterableColumns).
	/// </summary>
	public class FilterableColumns
	{
		/// <summary>
		/// Holds the column list and the FROM clause, so callers prefix SELECT and append WHERE.
		/// </summary>
		private const string Columns = "FilterableColumnId, FilterType, DatabaseField, ResourceName, UseResourceName, ColumnType, ListTable, ListValueColumn, ListDisplayColumn, ListParentColumn FROM FilterableColumns";

		/// <summary>
		/// The columns of a filter type (FilterableColumnId, ResourceName, UseResourceName, ...).
		/// </summary>
		public DataSet GetByFilterType( FilterTypes filterType )
		{
			// The filter type is compared as its int value, and the rows come back by id.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE FilterType = @filterType ORDER BY FilterableColumnId", new MySqlParameter( "@filterType", ( int )filterType ) );
		}

		public FilterableColumn GetByFilterableColumnId( int filterableColumnId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE FilterableColumnId = @id", new MySqlParameter( "@id", filterableColumnId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				FilterableColumn column = new FilterableColumn();
				column.FilterableColumnId = ( int )row["FilterableColumnId"];
				column.FilterType = ( FilterTypes )( int )row["FilterType"];
				column.DatabaseField = ( string )row["DatabaseField"];
				column.ResourceName = ( string )row["ResourceName"];
				column.UseResourceName = ( bool )row["UseResourceName"];
				column.ColumnType = ( ColumnTypes )( int )row["ColumnType"];
				// Convert.ToString turns a NULL list column into an empty string, whereas the
				// direct casts above need values of the exact type.
				column.ListTable = Convert.ToString( row["ListTable"] );
				column.ListValueColumn = Convert.ToString( row["ListValueColumn"] );
				column.ListDisplayColumn = Convert.ToString( row["ListDisplayColumn"] );
				column.ListParentColumn = Convert.ToString( row["ListParentColumn"] );
				return column;
			}
		}
	}
}
