using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class PickListValues
	{
		private const string Columns = "PickListValueId, PickListId, ParentPickListValueId, Value, DisplayOrder";

		/// <summary>
		/// The values of a list and of all the lists above it.
		/// </summary>
		public DataSet GetByPickListIdWithParents( int pickListId )
		{
			List<string> names = new List<string>();
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			PickLists pickLists = new PickLists();
			for( PickList pickList = pickLists.GetByPickListId( pickListId ); pickList != null && names.Count < 100; pickList = pickLists.GetByPickListId( pickList.ParentPickListId ) )
			{
				names.Add( "@p" + names.Count );
				parameters.Add( new MySqlParameter( names[names.Count - 1], pickList.PickListId ) );
			}
			if( names.Count == 0 )
			{
				names.Add( "@p0" );
				parameters.Add( new MySqlParameter( "@p0", pickListId ) );
			}
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM PickListValues WHERE PickListId IN (" + string.Join( ", ", names ) + ") ORDER BY DisplayOrder", parameters.ToArray() );
		}

		public PickListValue GetByPickListValueId( int pickListValueId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM PickListValues WHERE PickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				PickListValue value = new PickListValue();
				value.PickListValueId = ( int )row["PickListValueId"];
				value.PickListId = ( int )row["PickListId"];
				value.ParentPickListValueId = ( int )row["ParentPickListValueId"];
				value.Value = ( string )row["Value"];
				value.DisplayOrder = ( int )row["DisplayOrder"];
				return value;
			}
		}

		public int GetNextDisplayOrder( int pickListId )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COALESCE(MAX(DisplayOrder), 0) + 1 FROM PickListValues WHERE PickListId = @id", new MySqlParameter( "@id", pickListId ) ) );
		}

		public int AddPickListValue( PickListValue value )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO PickListValues (PickListId, ParentPickListValueId, Value, DisplayOrder) VALUES (@pickListId, @parentId, @value, @displayOrder); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@pickListId", value.PickListId ),
				new MySqlParameter( "@parentId", value.ParentPickListValueId ),
				new MySqlParameter( "@value", value.Value ),
				new MySqlParameter( "@displayOrder", value.DisplayOrder ) ) );
		}

		public void UpdatePickListValue( PickListValue value )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE PickListValues SET Value = @value, DisplayOrder = @displayOrder WHERE PickListValueId = @id",
				new MySqlParameter( "@value", value.Value ),
				new MySqlParameter( "@displayOrder", value.DisplayOrder ),
				new MySqlParameter( "@id", value.PickListValueId ) );
		}

		/// <summary>
		/// Deletes the value with the values under it.
		/// </summary>
		public void Delete( int pickListValueId )
		{
			using( DataSet children = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT PickListValueId FROM PickListValues WHERE ParentPickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) ) )
			{
				foreach( DataRow row in children.Tables[0].Rows )
				{
					Delete( ( int )row["PickListValueId"] );
				}
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM PickListValues WHERE PickListValueId = @id", new MySqlParameter( "@id", pickListValueId ) );
		}
	}
}
