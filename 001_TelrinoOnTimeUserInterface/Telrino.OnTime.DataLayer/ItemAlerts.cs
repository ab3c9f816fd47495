/*
 * Reads the alerts on one item, matched by alert item type (as an int) and item id, with the
 * earliest due first.
 */
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The alerts set on items (table Alerts).
	/// </summary>
	public class ItemAlerts
	{
		public DataSet GetByItem( Alerts.AlertItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT AlertId, Name, DueDateTime FROM Alerts WHERE ItemType = @itemType AND ItemId = @itemId ORDER BY DueDateTime",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
