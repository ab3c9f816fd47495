using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The item relation types, in the order of their DisplayOrder.
	/// </summary>
	public class ItemRelationTypes : ListTypeTable
	{
		private const string Columns = "Name, ParentDescription, ChildDescription, DisplayOrder";

		public ItemRelationTypes() : base( "ItemRelationTypes", "ItemRelationTypeId", "ItemRelationTypeId, " + Columns )
		{
		}

		public ItemRelationType GetByItemRelationTypeId( int itemRelationTypeId )
		{
			DataRow row = GetRow( itemRelationTypeId );
			return row == null ? null : new ItemRelationType( row );
		}

		/// <summary>
		/// Adds a relation type that has no id yet, and updates one that has.
		/// </summary>
		public void Save( ItemRelationType itemRelationType )
		{
			if( itemRelationType.ItemRelationTypeId == 0 )
			{
				itemRelationType.ItemRelationTypeId = Insert( Columns, itemRelationType.Name, itemRelationType.ParentDescription, itemRelationType.ChildDescription, itemRelationType.DisplayOrder );
			}
			else
			{
				Update( itemRelationType.ItemRelationTypeId, Columns, itemRelationType.Name, itemRelationType.ParentDescription, itemRelationType.ChildDescription, itemRelationType.DisplayOrder );
			}
		}
	}
}
