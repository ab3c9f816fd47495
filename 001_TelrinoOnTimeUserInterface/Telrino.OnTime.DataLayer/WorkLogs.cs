using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The work logged on items (table WorkLogs), with the name of the user who did it.
	/// </summary>
	public class WorkLogs
	{
		public DataSet GetByItem( Items.ItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT w.*, TRIM(CONCAT(IFNULL(u.FirstName, ''), ' ', IFNULL(u.LastName, ''))) AS UserName FROM WorkLogs w LEFT JOIN Users u ON u.UserId = w.UserId WHERE w.ItemType = @itemType AND w.ItemId = @itemId ORDER BY w.WorkDateTime",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
