/*
 * Reads, adds and updates severity types through the shared ListTypeTable helpers, which get the
 * table, the id column and the column list from the constructor.
 */
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The severity list, in the order of its DisplayOrder.
	/// </summary>
	public class SeverityTypes : ListTypeTable
	{
		public SeverityTypes() : base( "SeverityTypes", "SeverityTypeId", "SeverityTypeId, Name, DisplayOrder, DefaultColor" )
		{
		}

		public SeverityType GetBySeverityTypeId( int severityTypeId )
		{
			// GetRow gives null when no row has the id, and that becomes a null SeverityType.
			DataRow row = GetRow( severityTypeId );
			return row == null ? null : new SeverityType( row );
		}

		public int AddSeverityType( SeverityType severityType )
		{
			// The color goes through ToColorValue before it is stored; Insert returns the new id,
			// which is copied into the object.
			severityType.SeverityTypeId = Insert( "Name, DisplayOrder, DefaultColor", severityType.Name, severityType.DisplayOrder, ToColorValue( severityType.DefaultColor ) );
			return severityType.SeverityTypeId;
		}

		public void UpdateSeverityType( SeverityType severityType )
		{
			Update( severityType.SeverityTypeId, "Name, DisplayOrder, DefaultColor", severityType.Name, severityType.DisplayOrder, ToColorValue( severityType.DefaultColor ) );
		}
	}
}
