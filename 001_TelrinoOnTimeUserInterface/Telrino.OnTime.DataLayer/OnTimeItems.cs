using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The items of one kind (tables Defects, Features, Tasks, Incidents).
	/// </summary>
	public class OnTimeItems
	{
		/// <summary>
		/// The singular names of the kinds, by ItemTypes number (ItemTypes names each kind twice).
		/// </summary>
		internal static readonly string[] Kinds = { "Defect", "Feature", "Task", "Incident" };
		private readonly ItemTypes _itemType;
		private readonly string _table;
		private readonly string _idColumn;

		private OnTimeItems( ItemTypes itemType )
		{
			_itemType = itemType;
			_table = Kinds[( int )itemType] + "s";
			_idColumn = Kinds[( int )itemType] + "Id";
		}

		public static OnTimeItems GetOnTimeItems( ItemTypes itemType )
		{
			return new OnTimeItems( itemType );
		}

		/// <summary>
		/// The item with the id, or null when there is none.
		/// </summary>
		public OnTimeItem GetByItemId( int itemId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT ProjectId, WorkflowStepId, Name, Description FROM " + _table + " WHERE " + _idColumn + " = @id", new MySqlParameter( "@id", itemId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				OnTimeItem item = new OnTimeItem();
				item.ItemType = _itemType;
				item.ItemId = itemId;
				item.ProjectId = ( int )row["ProjectId"];
				item.WorkflowStepId = ( int )row["WorkflowStepId"];
				item.Name = ( string )row["Name"];
				item.Description = row["Description"] as string ?? string.Empty;
				return item;
			}
		}

		/// <summary>
		/// Saves the item's name, description and workflow step.
		/// </summary>
		public void UpdateItem( OnTimeItem item )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE " + _table + " SET Name = @name, Description = @description, WorkflowStepId = @stepId WHERE " + _idColumn + " = @id",
				new MySqlParameter( "@name", item.Name ), new MySqlParameter( "@description", item.Description ), new MySqlParameter( "@stepId", ( object )item.WorkflowStepId ),
				new MySqlParameter( "@id", ( object )item.ItemId ) );
		}
	}
}
