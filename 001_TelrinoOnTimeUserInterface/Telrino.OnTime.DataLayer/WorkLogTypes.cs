/*
 * Reads, adds and updates work log types through ListTypeTable; unlike severities and statuses
 * they have no DefaultColor column.
 */
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The work log types, in the order of their DisplayOrder.
	/// </summary>
	public class WorkLogTypes : ListTypeTable
	{
		public WorkLogTypes() : base( "WorkLogTypes", "WorkLogTypeId", "WorkLogTypeId, Name, DisplayOrder" )
		{
		}

		public WorkLogType GetByWorkLogTypeId( int workLogTypeId )
		{
			DataRow row = GetRow( workLogTypeId );
			return row == null ? null : new WorkLogType( row );
		}

		public int AddWorkLogType( WorkLogType workLogType )
		{
			// Two column names and two values, in the same order; the new id from Insert is copied
			// into the object.
			workLogType.WorkLogTypeId = Insert( "Name, DisplayOrder", workLogType.Name, workLogType.DisplayOrder );
			return workLogType.WorkLogTypeId;
		}

		public void UpdateWorkLogType( WorkLogType workLogType )
		{
			Update( workLogType.WorkLogTypeId, "Name, DisplayOrder", workLogType.Name, workLogType.DisplayOrder );
		}
	}
}
