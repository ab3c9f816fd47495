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
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT Name, Description, ProjectId, ReleaseId, WorkflowStepId FROM " + TableName + " WHERE " + IdColumn + " = @id", new MySqlParameter( "@id", itemId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				OnTimeItem item = _itemType == ItemTypes.Incident ? new Incident() : new OnTimeItem();
				item.ItemType = _itemType;
				item.ItemId = itemId;
				item.Name = ( string )row["Name"];
				item.ProjectId = ( int )row["ProjectId"];
				item.ReleaseId = ( int )row["ReleaseId"];
				item.WorkflowStepId = ( int )row["WorkflowStepId"];
				item.Description = row["Description"] as string ?? string.Empty;
				return item;
			}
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
	}
}
