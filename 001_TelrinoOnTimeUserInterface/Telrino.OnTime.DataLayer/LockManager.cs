using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Locks on what one session edits (table Locks): a lock keeps other sessions from taking it
	/// until it is released or its timeout passes without a refresh.
	/// </summary>
	public class LockManager
	{
		private const string Holder = "SELECT l.LockId, l.UserId, l.SessionId, TRIM(CONCAT(COALESCE(u.FirstName, ''), ' ', COALESCE(u.LastName, ''))) AS UserName FROM Locks l LEFT JOIN Users u ON u.UserId = l.UserId AND l.UserType = 0 WHERE l.LockType = @lockType AND l.ItemId = @itemId";

		/// <summary>
		/// Takes the lock of an item for the user's session for timeout minutes, or renews it
		/// when the session holds it already. Returns its id, or 0 when another session holds
		/// it; then lockedBy names that session's user when showLockedBy is set.
		/// </summary>
		public int AcquireLock( int itemId, LockTypes lockType, int userId, UserTypes userType, string sessionId, int timeout, bool showLockedBy, out string lockedBy )
		{
			lockedBy = string.Empty;
			string connectionString = DataTools.GetConnectionString();
			MySqlParameter[] parameters = new MySqlParameter[]
			{
				new MySqlParameter( "@lockType", ( int )lockType ),
				new MySqlParameter( "@itemId", itemId ),
				new MySqlParameter( "@userId", userId ),
				new MySqlParameter( "@userType", ( int )userType ),
				new MySqlParameter( "@sessionId", sessionId ),
				new MySqlParameter( "@timeout", timeout )
			};
			SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "DELETE FROM Locks WHERE LockType = @lockType AND ItemId = @itemId AND Expires < NOW()", parameters );
			using( DataSet ds = SqlHelper.ExecuteDataset( connectionString, CommandType.Text, Holder, parameters ) )
			{
				if( ds.Tables[0].Rows.Count > 0 )
				{
					DataRow row = ds.Tables[0].Rows[0];
					if( ( string )row["SessionId"] != sessionId || ( int )row["UserId"] != userId )
					{
						if( showLockedBy )
						{
							lockedBy = ( string )row["UserName"];
						}
						return 0;
					}
					int lockId = ( int )row["LockId"];
					RefreshLock( lockId );
					return lockId;
				}
			}
			return Convert.ToInt32( SqlHelper.ExecuteScalar( connectionString, CommandType.Text, "INSERT INTO Locks (LockType, ItemId, UserId, UserType, SessionId, TimeoutMinutes, Expires) VALUES (@lockType, @itemId, @userId, @userType, @sessionId, @timeout, NOW() + INTERVAL @timeout MINUTE); SELECT LAST_INSERT_ID();", parameters ) );
		}

		/// <summary>
		/// Whether the session may save the item: it holds the lock still, or takes it again
		/// (newLockId is the lock it holds), and nobody stored the item after lastUpdated.
		/// </summary>
		public bool ValidateLock( int lockId, int itemId, LockTypes lockType, int userId, UserTypes userType, string sessionId, int timeout, DateTime lastUpdated, bool showLockedBy, out int newLockId, out string lockedBy )
		{
			newLockId = AcquireLock( itemId, lockType, userId, userType, sessionId, timeout, showLockedBy, out lockedBy );
			return newLockId != 0 && GetLastUpdated( lockType, itemId ) <= lastUpdated;
		}

		/// <summary>
		/// When the locked item was last stored; only locks of the notification settings are validated so far.
		/// </summary>
		private static DateTime GetLastUpdated( LockTypes lockType, int itemId )
		{
			return ( DateTime )SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT LastUpdated FROM NotificationSettings LIMIT 1" );
		}

		/// <summary>
		/// Holds the lock for its timeout from now.
		/// </summary>
		public void RefreshLock( int lockId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Locks SET Expires = NOW() + INTERVAL TimeoutMinutes MINUTE WHERE LockId = @id", new MySqlParameter( "@id", lockId ) );
		}

		public void ReleaseLock( int lockId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Locks WHERE LockId = @id", new MySqlParameter( "@id", lockId ) );
		}

		/// <summary>
		/// Releases every lock the user's session holds.
		/// </summary>
		public void ReleaseLock( int userId, UserTypes userType, string sessionId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Locks WHERE UserId = @userId AND UserType = @userType AND SessionId = @sessionId",
				new MySqlParameter( "@userId", userId ), new MySqlParameter( "@userType", ( int )userType ), new MySqlParameter( "@sessionId", sessionId ) );
		}

		/// <summary>
		/// Every lock with its holder's name (column UserName).
		/// </summary>
		public DataSet GetAllLocks()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT l.LockId, l.LockType, l.ItemId, l.UserId, l.SessionId, l.Expires, TRIM(CONCAT(COALESCE(u.FirstName, ''), ' ', COALESCE(u.LastName, ''))) AS UserName FROM Locks l LEFT JOIN Users u ON u.UserId = l.UserId AND l.UserType = 0 ORDER BY l.LockId" );
		}
	}
}
