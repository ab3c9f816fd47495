/*
 * Maps PriorityType objects to the generic row reads, inserts and updates of ListTypeTable, using
 * the PriorityTypes table, its key column and the columns to read.
 */
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The priority list, in the order of its DisplayOrder.
	/// </summary>
	public class PriorityTypes : ListTypeTable
	{
		public PriorityTypes() : base( "PriorityTypes", "PriorityTypeId", "PriorityTypeId, Name, DisplayOrder, DefaultColor" )
		{
		}

		public PriorityType GetByPriorityTypeId( int priorityTypeId )
		{
			DataRow row = GetRow( priorityTypeId );
			return row == null ? null : new PriorityType( row );
		}

		public int AddPriorityType( PriorityType priorityType )
		{
			// The id returned by Insert is written back to the object and also returned.
			// DefaultColor is stored in the form ToColorValue gives it.
			priorityType.PriorityTypeId = Insert( "Name, DisplayOrder, DefaultColor", priorityType.Name, priorityType.DisplayOrder, ToColorValue( priorityType.DefaultColor ) );
			return priorityType.PriorityTypeId;
		}

		public void UpdatePriorityType( PriorityType priorityType )
		{
			// The row is found by PriorityTypeId, and the three listed columns are overwritten.
			Update( priorityType.PriorityTypeId, "Name, DisplayOrder, DefaultColor", priorityType.Name, priorityType.DisplayOrder, ToColorValue( priorityType.DefaultColor ) );
		}
	}
}
