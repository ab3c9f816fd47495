using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Who is told of the changes to an item, or to everything (table NotificationLists): users,
	/// by their address, or other addresses.
	/// </summary>
	public class NotificationLists
	{
		/// <summary>
		/// The recipients of a list (Name, Email; the user's name and address for a user), by name.
		/// </summary>
		public DataSet GetByItem( int itemId, NotificationTypes notificationType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT n.NotificationListId, TRIM(CONCAT(COALESCE(u.FirstName, ''), ' ', COALESCE(u.LastName, ''))) AS Name, COALESCE(u.Email, n.Email) AS Email FROM NotificationLists n LEFT JOIN Users u ON u.UserId = n.UserId WHERE n.NotificationType = @type AND n.ItemId = @itemId ORDER BY Name, Email",
				new MySqlParameter( "@type", ( int )notificationType ),
				new MySqlParameter( "@itemId", itemId ) );
		}

		/// <summary>
		/// Puts the user on the list, unless the user is on it.
		/// </summary>
		public void AddUser( int itemId, NotificationTypes notificationType, int userId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO NotificationLists (NotificationType, ItemId, UserId) SELECT @type, @itemId, @userId FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM NotificationLists WHERE NotificationType = @type AND ItemId = @itemId AND UserId = @userId)",
				new MySqlParameter( "@type", ( int )notificationType ), new MySqlParameter( "@itemId", itemId ), new MySqlParameter( "@userId", userId ) );
		}

		public void Delete( int notificationListId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM NotificationLists WHERE NotificationListId = @id", new MySqlParameter( "@id", notificationListId ) );
		}
	}
}
