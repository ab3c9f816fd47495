using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The operators of each column type (table FilterOperators); numbers share the operators of
	/// Int, lists those of List.
	/// </summary>
	public class FilterOperators
	{
		private const string Columns = "FilterOperatorId, ColumnType, Operator, ResourceName FROM FilterOperators";

		/// <summary>
		/// The operators (FilterOperatorId, Operator, ResourceName) of a column type in their order.
		/// </summary>
		public DataSet GetByColumnType( ColumnTypes columnType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE ColumnType = @columnType ORDER BY FilterOperatorId", new MySqlParameter( "@columnType", ( int )columnType ) );
		}

		public FilterOperator GetByFilterOperatorId( int filterOperatorId )
		{
			return Read( "FilterOperatorId = @id", new MySqlParameter( "@id", filterOperatorId ) );
		}

		/// <summary>
		/// The operator of a column type written so, or null when it has none.
		/// </summary>
		public FilterOperator GetByOperator( string filterOperator, ColumnTypes columnType )
		{
			return Read( "Operator = @operator AND ColumnType = @columnType", new MySqlParameter( "@operator", filterOperator ), new MySqlParameter( "@columnType", ( int )columnType ) );
		}

		private static FilterOperator Read( string where, params MySqlParameter[] parameters )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE " + where, parameters ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				FilterOperator filterOperator = new FilterOperator();
				filterOperator.FilterOperatorId = ( int )row["FilterOperatorId"];
				filterOperator.ColumnType = ( ColumnTypes )( int )row["ColumnType"];
				filterOperator.Operator = ( string )row["Operator"];
				filterOperator.ResourceName = ( string )row["ResourceName"];
				return filterOperator;
			}
		}
	}
}
