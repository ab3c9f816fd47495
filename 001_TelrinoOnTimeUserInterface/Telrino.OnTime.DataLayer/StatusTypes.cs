/*
 * Reads, adds and updates status types through ListTypeTable, set up with the StatusTypes table,
 * its id column and the columns read.
 */
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The status list, in the order of its DisplayOrder.
	/// </summary>
	public class StatusTypes : ListTypeTable
	{
		public StatusTypes() : base( "StatusTypes", "StatusTypeId", "StatusTypeId, Name, DisplayOrder, DefaultColor" )
		{
		}

		public StatusType GetByStatusTypeId( int statusTypeId )
		{
			DataRow row = GetRow( statusTypeId );
			return row == null ? null : new StatusType( row );
		}

		public int AddStatusType( StatusType statusType )
		{
			// The names in the column list pair up in order with the values after it; Insert
			// returns the new id.
			statusType.StatusTypeId = Insert( "Name, DisplayOrder, DefaultColor", statusType.Name, statusType.DisplayOrder, ToColorValue( statusType.DefaultColor ) );
			return statusType.StatusTypeId;
		}

		public void UpdateStatusType( StatusType statusType )
		{
			Update( statusType.StatusTypeId, "Name, DisplayOrder, DefaultColor", statusType.Name, statusType.DisplayOrder, ToColorValue( statusType.DefaultColor ) );
		}
	}
}
