using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The relations between items (table ItemRelations), seen from either item, with the name of the relation type.
	/// </summary>
	public class ItemRelations
	{
		public DataSet GetByItem( Items.ItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT IFNULL(t.Name, '') AS RelationName, IF(r.ItemType1 = @itemType AND r.ItemId1 = @itemId, r.ItemType2, r.ItemType1) AS OtherItemType, IF(r.ItemType1 = @itemType AND r.ItemId1 = @itemId, r.ItemId2, r.ItemId1) AS OtherItemId FROM ItemRelations r LEFT JOIN ItemRelationTypes t ON t.ItemRelationTypeId = r.ItemRelationTypeId WHERE (r.ItemType1 = @itemType AND r.ItemId1 = @itemId) OR (r.ItemType2 = @itemType AND r.ItemId2 = @itemId)",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
