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
		private static readonly string[] _names = { "Defect", "Feature", "Task", "Incident" };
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
			get { return _names[( int )_itemType] + "s"; }
		}

		internal string IdColumn
		{
			get { return _names[( int )_itemType] + "Id"; }
		}

		/// <summary>
		/// The item, or null when there is none with the id.
		/// </summary>
		public OnTimeItem GetByItemId( int itemId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT Name, ProjectId, ReleaseId FROM " + TableName + " WHERE " + IdColumn + " = @id", new MySqlParameter( "@id", itemId ) ) )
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
				return item;
			}
		}

		public void UpdateItem( OnTimeItem item )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + TableName + " SET Name = @name, ProjectId = @projectId, ReleaseId = @releaseId WHERE " + IdColumn + " = @id",
				new MySqlParameter( "@name", item.Name ), new MySqlParameter( "@projectId", item.ProjectId ), new MySqlParameter( "@releaseId", item.ReleaseId ), new MySqlParameter( "@id", item.ItemId ) );
		}
	}
}
