/*
 * ListTypeTable receives the table name, key column and selected columns here and runs the actual
 * SQL. This class only adds scoping by owner and maps rows to CategoryType objects.
 */
using System.Data;
using MySqlConnector;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The categories, each owner's in the order of their DisplayOrder.
	/// </summary>
	public class CategoryTypes : ListTypeTable
	{
		public CategoryTypes() : base( "CategoryTypes", "CategoryTypeId", "CategoryTypeId, Name, DisplayOrder, OwnerId" )
		{
		}

		public DataSet GetByOwnerId( int ownerId )
		{
			// Returns the rows of one owner through the base Select with this filter.
			return Select( "WHERE OwnerId = @ownerId", new MySqlParameter( "@ownerId", ownerId ) );
		}

		public CategoryType GetByCategoryTypeId( int categoryTypeId )
		{
			DataRow row = GetRow( categoryTypeId );
			// Returns null when no row has the id.
			return row == null ? null : new CategoryType( row );
		}

		public int AddCategoryType( CategoryType categoryType )
		{
			// The id that Insert returns is written back to the object as well as returned.
			categoryType.CategoryTypeId = Insert( "Name, DisplayOrder, OwnerId", categoryType.Name, categoryType.DisplayOrder, categoryType.OwnerId );
			return categoryType.CategoryTypeId;
		}

		public void UpdateCategoryType( CategoryType categoryType )
		{
			Update( categoryType.CategoryTypeId, "Name, DisplayOrder, OwnerId", categoryType.Name, categoryType.DisplayOrder, categoryType.OwnerId );
		}

		/// <summary>
		/// Moves a category within the categories of its owner.
		/// </summary>
		public void MoveUp( int categoryTypeId, int ownerId )
		{
			// The owner filter limits the move to that owner's categories. A step of -1 moves the
			// category up and 1 moves it down.
			Move( categoryTypeId, -1, "WHERE OwnerId = @ownerId", new MySqlParameter( "@ownerId", ownerId ) );
		}

		public void MoveDown( int categoryTypeId, int ownerId )
		{
			Move( categoryTypeId, 1, "WHERE OwnerId = @ownerId", new MySqlParameter( "@ownerId", ownerId ) );
		}
	}
}
