/*
 * Reads and writes PickLists rows, each holding an id, a parent id and a name. Lists form a tree
 * through ParentPickListId. Delete removes a whole subtree from the bottom up, taking each list's
 * values with it. PickListTypes is nested here and gives two extra names to its two values.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class PickLists
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT PickListId, ParentPickListId, Name FROM PickLists ORDER BY Name" );
		}

		public PickList GetByPickListId( int pickListId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT PickListId, ParentPickListId, Name FROM PickLists WHERE PickListId = @id", new MySqlParameter( "@id", pickListId ) ) )
			{
				// An unknown id gives null.
				return ds.Tables[0].Rows.Count == 0 ? null : new PickList( ds.Tables[0].Rows[0] );
			}
		}

		public int AddPickList( PickList pickList )
		{
			// The INSERT and LAST_INSERT_ID run in one batch, so the new list's id is returned.
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO PickLists (ParentPickListId, Name) VALUES (@parentId, @name); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@parentId", pickList.ParentPickListId ),
				new MySqlParameter( "@name", pickList.Name ) ) );
		}

		public void UpdatePickList( PickList pickList )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE PickLists SET ParentPickListId = @parentId, Name = @name WHERE PickListId = @id",
				new MySqlParameter( "@parentId", pickList.ParentPickListId ),
				new MySqlParameter( "@name", pickList.Name ),
				new MySqlParameter( "@id", pickList.PickListId ) );
		}

		/// <summary>
		/// Deletes a list with its values and its child lists, whose values hang under its own.
		/// </summary>
		public void Delete( int pickListId )
		{
			string connectionString = DataTools.GetConnectionString();
			// Child lists are deleted first through recursion, so the deepest lists go before
			// their parents.
			using( DataSet children = SqlHelper.ExecuteDataset( connectionString, CommandType.Text, "SELECT PickListId FROM PickLists WHERE ParentPickListId = @id", new MySqlParameter( "@id", pickListId ) ) )
			{
				foreach( DataRow child in children.Tables[0].Rows )
				{
					Delete( ( int )child["PickListId"] );
				}
			}
			// Both statements share the @id parameter. A list's values are removed before the list
			// row itself.
			SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "DELETE FROM PickListValues WHERE PickListId = @id; DELETE FROM PickLists WHERE PickListId = @id", new MySqlParameter( "@id", pickListId ) );
		}
		/// <summary>
		/// How a pick list's values are offered: as a list, or no longer offered (Disabled), when
		/// the values stored on items are still shown.
		/// </summary>
		public enum PickListTypes
		{
			List = 0,
			Disabled = 1,
			/// <summary>
			/// Manual has the same value as List (0) and External the same as Disabled (1). A
			/// switch therefore cannot have case labels for both names of a pair.
			/// </summary>
			Manual = List,
			External = Disabled
		}
	}
}
