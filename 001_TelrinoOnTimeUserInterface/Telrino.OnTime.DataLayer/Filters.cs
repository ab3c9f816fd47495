using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The filters of every user (table Filters); CreatorName is the name of the user who made it.
	/// </summary>
	public class Filters
	{
		private const string Columns = "f.FilterId, f.FilterType, f.UserId, f.Name, f.Private, TRIM(CONCAT(COALESCE(u.FirstName, ''), ' ', COALESCE(u.LastName, ''))) AS CreatorName FROM Filters f LEFT JOIN Users u ON u.UserId = f.UserId";

		/// <summary>
		/// The filters of a kind that the user sees: the user's own and the ones that are not
		/// private, by name.
		/// </summary>
		public DataSet GetByUserAndFilterType( int userId, FilterTypes filterType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE f.FilterType = @filterType AND (f.UserId = @userId OR f.Private = 0) ORDER BY f.Name, f.FilterId",
				new MySqlParameter( "@filterType", ( int )filterType ),
				new MySqlParameter( "@userId", userId ) );
		}

		/// <summary>
		/// The filters of a kind, by name; private ones only when includePrivate is set.
		/// </summary>
		public DataSet GetByFilterType( FilterTypes filterType, bool includePrivate )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE f.FilterType = @filterType AND (f.Private = 0 OR @includePrivate) ORDER BY f.Name, f.FilterId",
				new MySqlParameter( "@filterType", ( int )filterType ),
				new MySqlParameter( "@includePrivate", includePrivate ) );
		}

		/// <summary>
		/// The filter with the id, or null when there is none.
		/// </summary>
		public Filter GetByFilterId( int filterId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " WHERE f.FilterId = @id", new MySqlParameter( "@id", filterId ) ) )
			{
				return ds.Tables[0].Rows.Count == 0 ? null : new Filter( ds.Tables[0].Rows[0] );
			}
		}

		/// <summary>
		/// Adds a new filter (FilterId 0) or updates a stored one.
		/// </summary>
		public void Save( Filter filter )
		{
			MySqlParameter[] parameters = new MySqlParameter[]
			{
				new MySqlParameter( "@filterType", ( int )filter.FilterType ),
				new MySqlParameter( "@userId", filter.UserId ),
				new MySqlParameter( "@name", filter.Name ),
				new MySqlParameter( "@private", filter.Private ),
				new MySqlParameter( "@id", filter.FilterId )
			};
			if( filter.FilterId == 0 )
			{
				filter.FilterId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Filters (FilterType, UserId, Name, Private) VALUES (@filterType, @userId, @name, @private); SELECT LAST_INSERT_ID();", parameters ) );
			}
			else
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Filters SET FilterType = @filterType, UserId = @userId, Name = @name, Private = @private WHERE FilterId = @id", parameters );
			}
		}

		/// <summary>
		/// Deletes the filter with its conditions.
		/// </summary>
		public void Delete( int filterId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FilterConditions WHERE FilterId = @id; DELETE FROM Filters WHERE FilterId = @id", new MySqlParameter( "@id", filterId ) );
		}
			/// <summary>
		/// The filter's conditions as SQL over the rows of the alias (" AND (...)"), their values as
		/// parameters added to the list; a number condition reads the item's id.
		/// </summary>
		internal string GetWhereClause( int filterId, string alias, System.Collections.Generic.List<MySqlParameter> parameters )
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			foreach( FilterCondition condition in new FilterConditions().GetByFilterId( filterId ) )
			{
				DataRow column = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT c.DatabaseField, c.FilterType, o.Operator FROM FilterableColumns c, FilterOperators o WHERE c.FilterableColumnId = @c AND o.FilterOperatorId = @o",
					new MySqlParameter( "@c", condition.FilterableColumnId ), new MySqlParameter( "@o", condition.FilterOperatorId ) ).Tables[0].Rows[0];
				string field = ( string )column["DatabaseField"];
				if( field == "ItemNumber" ) field = ( ( Items.ItemTypes )( int )column["FilterType"] ).ToString() + "Id";
				field = alias + "." + field;
				string p1 = "@f" + parameters.Count, p2 = "@f" + ( parameters.Count + 1 );
				parameters.Add( new MySqlParameter( p1, condition.FilterValue1 ) );
				parameters.Add( new MySqlParameter( p2, condition.FilterValue2 ) );
				string test;
				switch( ( string )column["Operator"] )
				{
					case "contains": test = field + " LIKE CONCAT('%', " + p1 + ", '%')"; break;
					case "does not contain": test = field + " NOT LIKE CONCAT('%', " + p1 + ", '%')"; break;
					case "starts with": test = field + " LIKE CONCAT(" + p1 + ", '%')"; break;
					case "ends with": test = field + " LIKE CONCAT('%', " + p1 + ")"; break;
					case "between": case "within": test = field + " BETWEEN " + p1 + " AND " + p2; break;
					case "in": test = "FIND_IN_SET(" + field + ", " + p1 + ") > 0"; break;
					case "not in": test = "FIND_IN_SET(" + field + ", " + p1 + ") = 0"; break;
					case "older than": test = field + " < NOW() - INTERVAL " + p1 + " DAY"; break;
					case "within last": test = field + " >= NOW() - INTERVAL " + p1 + " DAY"; break;
					case "within next": test = field + " BETWEEN NOW() AND NOW() + INTERVAL " + p1 + " DAY"; break;
					case "beyond next": test = field + " > NOW() + INTERVAL " + p1 + " DAY"; break;
					case "is empty": test = field + " IS NULL"; break;
					default: test = field + " " + column["Operator"] + " " + p1; break;
				}
				sql.Append( sql.Length == 0 ? string.Empty : condition.IsAnd ? " AND " : " OR " );
				sql.Append( condition.OpenParenthesis ).Append( test ).Append( condition.CloseParenthesis );
			}
			return sql.Length == 0 ? string.Empty : " AND (" + sql + ")";
		}
	}
}
