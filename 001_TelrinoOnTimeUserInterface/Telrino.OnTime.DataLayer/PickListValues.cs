/*
 * Reads and writes PickListValues rows with parameterized SQL through SqlHelper, and every query
 * selects the shared column list. Lists can have parent lists, and a value can hang under a value
 * of the parent list through ParentPickListValueId. GetByPickListIdWithParents walks up the chain
 * of lists with a recursive CTE, while Delete walks down the child values recursively.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class PickListValues
	{
		/// <summary>
		/// Each query that uses this list must give PickListValues the alias v.
		/// </summary>
		private const string Columns = "v.PickListValueId, v.PickListId, v.ParentPickListValueId, v.Value, v.DisplayOrder";

		/// <summary>
		/// The values of a list together with those of its parent lists up to the top one, which
		/// its own values hang under, in the order of their DisplayOrder.
		/// </summary>
		public DataSet GetByPickListIdWithParents( int pickListId )
		{
			// The CTE starts at the list and keeps adding the parent of the last list found until
			// ParentPickListId matches no list. For example, list 5 with parent 3, whose parent is
			// 0, yields lists 5 and 3. The values of those lists are mixed in one result by
			// DisplayOrder, with PickListValueId breaking ties.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"WITH RECURSIVE Lists AS (SELECT PickListId, ParentPickListId FROM PickLists WHERE PickListId = @id " +
				"UNION ALL SELECT p.PickListId, p.ParentPickListId FROM PickLists p JOIN Lists l ON p.PickListId = l.ParentPickListId) " +
				"SELECT " + Columns + " FROM PickListValues v JOIN Lists l ON v.PickListId = l.PickListId ORDER BY v.DisplayOrder, v.PickListValueId",
				new MySqlParameter( "@id", pickListId ) );
		}

		public PickListValue GetByPickListValueId( int pickListValueId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM PickListValues v WHERE v.PickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) ) )
			{
				// An unknown id gives null.
				return ds.Tables[0].Rows.Count == 0 ? null : new PickListValue( ds.Tables[0].Rows[0] );
			}
		}

		/// <summary>
		/// The DisplayOrder that puts a new value after the last one of its list.
		/// </summary>
		public int GetNextDisplayOrder( int pickListId )
		{
			// COALESCE makes an empty list start at 1. When the highest DisplayOrder is 4, the
			// result is 5.
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COALESCE(MAX(DisplayOrder), 0) + 1 FROM PickListValues WHERE PickListId = @id", new MySqlParameter( "@id", pickListId ) ) );
		}

		public int AddPickListValue( PickListValue pickListValue )
		{
			// LAST_INSERT_ID runs in the same batch as the INSERT and returns the new value's id,
			// which is passed back to the caller.
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO PickListValues (PickListId, ParentPickListValueId, Value, DisplayOrder) VALUES (@pickListId, @parentId, @value, @displayOrder); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@pickListId", pickListValue.PickListId ),
				new MySqlParameter( "@parentId", pickListValue.ParentPickListValueId ),
				new MySqlParameter( "@value", pickListValue.Value ),
				new MySqlParameter( "@displayOrder", pickListValue.DisplayOrder ) ) );
		}

		public void UpdatePickListValue( PickListValue pickListValue )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE PickListValues SET PickListId = @pickListId, ParentPickListValueId = @parentId, Value = @value, DisplayOrder = @displayOrder WHERE PickListValueId = @id",
				new MySqlParameter( "@pickListId", pickListValue.PickListId ),
				new MySqlParameter( "@parentId", pickListValue.ParentPickListValueId ),
				new MySqlParameter( "@value", pickListValue.Value ),
				new MySqlParameter( "@displayOrder", pickListValue.DisplayOrder ),
				new MySqlParameter( "@id", pickListValue.PickListValueId ) );
		}

		/// <summary>
		/// Deletes a value with the values of child lists that hang under it.
		/// </summary>
		public void Delete( int pickListValueId )
		{
			string connectionString = DataTools.GetConnectionString();
			// Children are deleted before their parent, depth first, so grandchildren go before
			// children and the value itself goes last.
			using( DataSet children = SqlHelper.ExecuteDataset( connectionString, CommandType.Text, "SELECT PickListValueId FROM PickListValues WHERE ParentPickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) ) )
			{
				foreach( DataRow child in children.Tables[0].Rows )
				{
					Delete( ( int )child["PickListValueId"] );
				}
			}
			SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "DELETE FROM PickListValues WHERE PickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) );
		}
		/// <summary>
		/// The values of the pick list itself, in their order.
		/// </summary>
		public DataSet GetByPickListId( int pickListId )
		{
			// Unlike GetByPickListIdWithParents, this returns only this list's own values.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM PickListValues v WHERE v.PickListId = @id ORDER BY v.DisplayOrder, v.PickListValueId",
				new MySqlParameter( "@id", pickListId ) );
		}
	}
}
