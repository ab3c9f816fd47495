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
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				PickList pickList = new PickList();
				pickList.PickListId = ( int )row["PickListId"];
				pickList.ParentPickListId = ( int )row["ParentPickListId"];
				pickList.Name = ( string )row["Name"];
				return pickList;
			}
		}

		public int AddPickList( PickList pickList )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO PickLists (ParentPickListId, Name) VALUES (@parentId, @name); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@parentId", pickList.ParentPickListId ),
				new MySqlParameter( "@name", pickList.Name ) ) );
		}

		public void UpdatePickList( PickList pickList )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE PickLists SET Name = @name WHERE PickListId = @id",
				new MySqlParameter( "@name", pickList.Name ),
				new MySqlParameter( "@id", pickList.PickListId ) );
		}

		/// <summary>
		/// Deletes the list with its values and its child lists.
		/// </summary>
		public void Delete( int pickListId )
		{
			using( DataSet children = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT PickListId FROM PickLists WHERE ParentPickListId = @id", new MySqlParameter( "@id", pickListId ) ) )
			{
				foreach( DataRow row in children.Tables[0].Rows )
				{
					Delete( ( int )row["PickListId"] );
				}
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM PickListValues WHERE PickListId = @id; DELETE FROM PickLists WHERE PickListId = @id", new MySqlParameter( "@id", pickListId ) );
		}
	}
}
