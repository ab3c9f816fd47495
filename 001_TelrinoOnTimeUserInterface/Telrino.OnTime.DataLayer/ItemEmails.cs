using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The e-mails sent from items (table ItemEmails).
	/// </summary>
	public class ItemEmails
	{
		public DataSet GetByItem( Items.ItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EmailTo, Subject, SentDateTime FROM ItemEmails WHERE ItemType = @itemType AND ItemId = @itemId ORDER BY SentDateTime",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
