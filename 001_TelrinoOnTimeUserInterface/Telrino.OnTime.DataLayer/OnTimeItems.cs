using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The items of one kind (table Defects, Features, Tasks or Incidents, keyed by DefectId ...).
	/// </summary>
	public class OnTimeItems
	{
		/// <summary>
		/// The singular names of the kinds, by ItemTypes number (ItemTypes names each kind twice).
		/// </summary>
		internal static readonly string[] Kinds = { "Defect", "Feature", "Task", "Incident" };

		/// <summary>
		/// The item kinds a project's contents are counted and copied by (the detailed copy has no incidents).
		/// </summary>
		internal static readonly ItemTypes[] StoredItemTypes = { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task };
		private readonly ItemTypes _itemType;

		protected OnTimeItems( ItemTypes itemType )
		{
			_itemType = itemType;
		}

		public static OnTimeItems GetOnTimeItems( ItemTypes itemType )
		{
			return new OnTimeItems( itemType );
		}

		internal string TableName
		{
			get { return Kinds[( int )_itemType] + "s"; }
		}

		internal string IdColumn
		{
			get { return Kinds[( int )_itemType] + "Id"; }
		}

		/// <summary>
		/// The item, or null when there is none with the id.
		/// </summary>
		public OnTimeItem GetByItemId( int itemId )
		{
			List<OnTimeItem> items = Read( IdColumn + " = @id", itemId );
			return items.Count == 0 ? null : items[0];
		}

		/// <summary>
		/// Saves the item's name, description, project, release and workflow step.
		/// </summary>
		public void UpdateItem( OnTimeItem item )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + TableName + " SET Name = @name, Description = @description, ProjectId = @projectId, ReleaseId = @releaseId, WorkflowStepId = @stepId WHERE " + IdColumn + " = @id",
				new MySqlParameter( "@name", item.Name ), new MySqlParameter( "@description", item.Description ), new MySqlParameter( "@projectId", item.ProjectId ), new MySqlParameter( "@releaseId", item.ReleaseId ),
				new MySqlParameter( "@stepId", ( object )item.WorkflowStepId ), new MySqlParameter( "@id", item.ItemId ) );
		}

		internal List<OnTimeItem> GetSubItems( int parentId, SecurityRolePermissions permissions )
		{
			return Read( "ParentId = @id", parentId ).FindAll( item => permissions == null || permissions.HasProjectAccess( item.ProjectId ) );
		}

		private List<OnTimeItem> Read( string condition, int id )
		{
			List<OnTimeItem> items = new List<OnTimeItem>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT i." + IdColumn + " AS ItemId, i.Name, i.Description, i.ProjectId, i.ReleaseId, i.WorkflowStepId, i.ParentId, EXISTS(SELECT 1 FROM " + TableName + " s WHERE s.ParentId = i." + IdColumn + ") AS HasSubItems FROM " + TableName + " i WHERE i." + condition + " ORDER BY i." + IdColumn, new MySqlParameter( "@id", id ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					OnTimeItem item = _itemType == ItemTypes.Incident ? new Incident() : new OnTimeItem();
					item.ItemId = ( int )row["ItemId"];
					item.ItemType = _itemType;
					item.ProjectId = ( int )row["ProjectId"];
					item.Name = ( string )row["Name"];
					item.Description = row["Description"] as string ?? string.Empty;
					item.ReleaseId = ( int )row["ReleaseId"];
					item.WorkflowStepId = ( int )row["WorkflowStepId"];
					item.ParentId = ( int )row["ParentId"];
					item.SubitemType = item.ParentId > 0 ? SubitemTypes.SubItem : Convert.ToBoolean( row["HasSubItems"] ) ? SubitemTypes.Parent : SubitemTypes.None;
					items.Add( item );
				}
			}
			return items;
		}

		/// <summary>
		/// Moves the item with its subitems (those the permissions reach; all when null) to the
		/// project, or adds copies of them there when copy is set. The items keep their workflow
		/// step: the project's workflow settings and workflow are not applied to them.
		/// </summary>
		public void UpdateItemProject( OnTimeItem item, int projectId, ProjectWorkflowSettings settings, Workflow workflow, bool copy, SecurityRolePermissions permissions )
		{
			List<OnTimeItem> subItems = item.SubitemType == SubitemTypes.Parent ? GetSubItems( item.ItemId, permissions ) : new List<OnTimeItem>();
			if( !copy )
			{
				subItems.Add( item );
				foreach( OnTimeItem moved in subItems )
				{
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + TableName + " SET ProjectId = @projectId WHERE " + IdColumn + " = @id",
						new MySqlParameter( "@projectId", projectId ),
						new MySqlParameter( "@id", moved.ItemId ) );
				}
				return;
			}
			int copyId = Copy( item.ItemId, projectId, item.ParentId );
			foreach( OnTimeItem subItem in subItems )
			{
				Copy( subItem.ItemId, projectId, copyId );
			}
		}

		private int Copy( int itemId, int projectId, int parentId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT * FROM " + TableName + " WHERE " + IdColumn + " = @id", new MySqlParameter( "@id", itemId ) ) )
			{
				List<string> columns = new List<string>();
				List<MySqlParameter> parameters = new List<MySqlParameter>();
				foreach( DataColumn column in ds.Tables[0].Columns )
				{
					if( column.ColumnName == IdColumn || column.ColumnName == "LastUpdatedDateTime" )
					{
						continue;
					}
					object value = ds.Tables[0].Rows[0][column];
					value = column.ColumnName == "ProjectId" ? projectId : column.ColumnName == "ParentId" ? ( object )parentId : value;
					columns.Add( column.ColumnName );
					parameters.Add( new MySqlParameter( "@p" + parameters.Count, value ) );
				}
				return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO " + TableName + " (" + string.Join( ", ", columns.ToArray() ) + ") VALUES (" + string.Join( ", ", parameters.ConvertAll( p => p.ParameterName ).ToArray() ) + "); SELECT LAST_INSERT_ID();", parameters.ToArray() ) );
			}
		}
	}
}
