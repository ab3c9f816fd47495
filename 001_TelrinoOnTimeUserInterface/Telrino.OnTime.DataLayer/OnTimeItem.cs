using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An item (a defect, feature, task or incident: a row of the kind's table) with the values
	/// screens change on it (name, description, project, release, workflow step); OnTimeItems reads
	/// and stores it. A subitem names its parent item (ParentId, 0: none).
	/// </summary>
	public class OnTimeItem
	{
		public ItemTypes ItemType { get; set; }
		public int ItemId { get; set; }
		public int ProjectId { get; set; }
		public int ReleaseId { get; set; }
		public int WorkflowStepId { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public int ParentId { get; set; }
		public SubitemTypes SubitemType { get; set; }

		/// <summary>
		/// The number users know the item by.
		/// </summary>
		public virtual string ItemNumber
		{
			get { return ItemId.ToString(); }
		}

		/// <summary>
		/// The subitems of the item that the permissions reach (all of them when null).
		/// </summary>
		public List<OnTimeItem> GetSubItems( SecurityRolePermissions permissions )
		{
			return OnTimeItems.GetOnTimeItems( ItemType ).GetSubItems( ItemId, permissions );
		}

		/// <summary>
		/// Stores a copy of the item as a new one: the stored values, with the name, project and
		/// release it has here. Returns the copy.
		/// </summary>
		public OnTimeItem Duplicate( User user, GlobalSettings gs )
		{
			OnTimeItems items = OnTimeItems.GetOnTimeItems( ItemType );
			List<string> columns = new List<string>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT * FROM " + items.TableName + " LIMIT 0" ) )
			{
				foreach( DataColumn column in ds.Tables[0].Columns )
				{
					if( column.ColumnName != items.IdColumn && column.ColumnName != "LastUpdatedDateTime" && column.ColumnName != "Name" && column.ColumnName != "ProjectId" && column.ColumnName != "ReleaseId" )
					{
						columns.Add( column.ColumnName );
					}
				}
			}
			string list = string.Join( ", ", columns.ToArray() );
			OnTimeItem copy = ( OnTimeItem )MemberwiseClone();
			copy.ItemId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO " + items.TableName + " (Name, ProjectId, ReleaseId, " + list + ") SELECT @name, @projectId, @releaseId, " + list + " FROM " + items.TableName + " WHERE " + items.IdColumn + " = @id; SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@name", Name ), new MySqlParameter( "@projectId", ProjectId ), new MySqlParameter( "@releaseId", ReleaseId ), new MySqlParameter( "@id", ItemId ) ) );
			return copy;
		}
	}

	/// <summary>
	/// An incident, known by its number.
	/// </summary>
	public class Incident : OnTimeItem
	{
		public string IncidentNumber
		{
			get { return ItemId.ToString(); }
		}

		public override string ItemNumber
		{
			get { return IncidentNumber; }
		}
	}
}
