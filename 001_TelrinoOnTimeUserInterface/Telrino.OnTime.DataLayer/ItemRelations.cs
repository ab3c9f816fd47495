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

		/// <summary>
		/// Relates the first item to the second by the relation type.
		/// </summary>
		public void Add( int itemRelationTypeId, Items.ItemTypes itemType1, int itemId1, Items.ItemTypes itemType2, int itemId2 )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO ItemRelations (ItemRelationTypeId, ItemType1, ItemId1, ItemType2, ItemId2) VALUES (@type, @t1, @i1, @t2, @i2)",
				new MySqlParameter( "@type", itemRelationTypeId ), new MySqlParameter( "@t1", ( int )itemType1 ), new MySqlParameter( "@i1", itemId1 ),
				new MySqlParameter( "@t2", ( int )itemType2 ), new MySqlParameter( "@i2", itemId2 ) );
		}
	}
}
