/*
 * Builds the fixed list of "within" periods as an in-memory table, with no database involved.
 */
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The periods of the "within" date operator (OperatorId, ResourceName), keyed by OperatorId.
	/// </summary>
	public static class WithinDateOperators
	{
		public static DataTable GetOperators()
		{
			// Each id is paired with a resource key such as "filterCondition_withinToday"; the
			// order of the ids is the row order.
			return OperatorTable( "filterCondition_", "withinToday", "withinYesterday", "withinThisWeek", "withinLastWeek", "withinThisMonth", "withinLastMonth", "withinThisYear", "withinLastYear" );
		}

		internal static DataTable OperatorTable( string resourcePrefix, params string[] operatorIds )
		{
			DataTable table = new DataTable( "Operators" );
			table.Columns.Add( "OperatorId", typeof( string ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			// The primary key lets rows be found by OperatorId and makes a repeated id throw when
			// it is added.
			table.PrimaryKey = new DataColumn[] { table.Columns["OperatorId"] };
			foreach( string operatorId in operatorIds )
			{
				table.Rows.Add( operatorId, resourcePrefix + operatorId );
			}
			return table;
		}
	}
}
