using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Users
	{
		/// <summary>
		/// Every user with name, e-mail and role, by name.
		/// </summary>
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT UserId, FirstName, LastName, Email, SecurityRoleId FROM Users ORDER BY FirstName, LastName, UserId" );
		}

		/// <summary>
		/// Every user's id and full name (Name), by name.
		/// </summary>
		public DataSet GetUserNames()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT UserId, TRIM(CONCAT(FirstName, ' ', LastName)) AS Name FROM Users ORDER BY Name, UserId" );
		}

		/// <summary>
		/// The user with the id, or null when there is none; with loadPermissions its role's
		/// permissions are read at once, else on their first use.
		/// </summary>
		public User GetByUserId( int userId, bool loadPermissions )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth, SettingsXml FROM Users WHERE UserId = @id", new MySqlParameter( "@id", userId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				User user = new User();
				user.UserId = ( int )ds.Tables[0].Rows[0]["UserId"];
				user.SecurityRoleId = ( int )ds.Tables[0].Rows[0]["SecurityRoleId"];
				user.FirstName = ( string )ds.Tables[0].Rows[0]["FirstName"];
				user.LastName = ( string )ds.Tables[0].Rows[0]["LastName"];
				user.Email = ( string )ds.Tables[0].Rows[0]["Email"];
				user.UseWindowsAuth = ( bool )ds.Tables[0].Rows[0]["UseWindowsAuth"];
				user.Settings = UserSettings.Deserialize( ds.Tables[0].Rows[0]["SettingsXml"] as string );
				if( loadPermissions )
				{
					user.LoadPermissions();
				}
				return user;
			}
		}

		/// <summary>
		/// Saves the user's e-mail address and settings.
		/// </summary>
		public void UpdateUser( User user )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Users SET Email = @email, SettingsXml = @settings WHERE UserId = @id",
				new MySqlParameter( "@email", user.Email ?? string.Empty ), new MySqlParameter( "@settings", user.Settings.Serialize() ), new MySqlParameter( "@id", user.UserId ) );
		}

		/// <summary>
		/// Saves the user's settings.
		/// </summary>
		public void UpdateUserSettings( User user )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Users SET SettingsXml = @settings WHERE UserId = @id",
				new MySqlParameter( "@settings", user.Settings.Serialize() ), new MySqlParameter( "@id", user.UserId ) );
		}

		/// <summary>
		/// Stores a new user with its name, e-mail, role, sign-in kind and settings (no password);
		/// returns its id.
		/// </summary>
		public int AddUser( User user )
		{
			user.UserId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Users (SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth, SettingsXml) VALUES (@roleId, @firstName, @lastName, @email, @windowsAuth, @settings); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@roleId", user.SecurityRoleId ), new MySqlParameter( "@firstName", user.FirstName ?? string.Empty ), new MySqlParameter( "@lastName", user.LastName ?? string.Empty ),
				new MySqlParameter( "@email", user.Email ?? string.Empty ), new MySqlParameter( "@windowsAuth", user.UseWindowsAuth ), new MySqlParameter( "@settings", user.Settings.Serialize() ) ) );
			return user.UserId;
		}

		/// <summary>
		/// Saves the user's name, e-mail, security role and sign-in kind.
		/// </summary>
		public void UpdateUserDetails( User user )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Users SET SecurityRoleId = @roleId, FirstName = @firstName, LastName = @lastName, Email = @email, UseWindowsAuth = @windowsAuth WHERE UserId = @id",
				new MySqlParameter( "@roleId", user.SecurityRoleId ), new MySqlParameter( "@firstName", user.FirstName ?? string.Empty ), new MySqlParameter( "@lastName", user.LastName ?? string.Empty ),
				new MySqlParameter( "@email", user.Email ?? string.Empty ), new MySqlParameter( "@windowsAuth", user.UseWindowsAuth ), new MySqlParameter( "@id", user.UserId ) );
		}

		/// <summary>
		/// Sets (or resets) the user's password without asking for the old one.
		/// </summary>
		public void SetPassword( int userId, string password )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Users SET Password = @password WHERE UserId = @id",
				new MySqlParameter( "@password", HashPassword( userId, password ) ), new MySqlParameter( "@id", userId ) );
		}

		public void Delete( int userId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Users WHERE UserId = @id", new MySqlParameter( "@id", userId ) );
		}

		/// <summary>
		/// Sets a new password when the old one is the user's password (none set: empty); false
		/// when it is not. Only a salted hash is stored.
		/// </summary>
		public bool ChangePassword( int userId, string oldPassword, string newPassword )
		{
			return SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Users SET Password = @new WHERE UserId = @id AND Password = @old",
				new MySqlParameter( "@new", HashPassword( userId, newPassword ) ), new MySqlParameter( "@id", userId ), new MySqlParameter( "@old", HashPassword( userId, oldPassword ) ) ) == 1;
		}

		/// <summary>
		/// The user who signs in with the sign-in name (e-mail address or first and last name) and
		/// password, or null; with hashed the password is its stored hash, as remember-me keeps it.
		/// A user who signs in with the Windows account gives no password: it must be the account
		/// running the program (the part of the e-mail address before the @), and its name signs
		/// in too.
		/// </summary>
		public User SignIn( string login, string password, bool hashed )
		{
			if( string.IsNullOrEmpty( login ) || login.Trim().Length == 0 )
			{
				return null;
			}
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT UserId, Email, UseWindowsAuth, Password FROM Users WHERE Email = @login OR TRIM(CONCAT(FirstName, ' ', LastName)) = @login OR (UseWindowsAuth = 1 AND SUBSTRING_INDEX(Email, '@', 1) = @login) ORDER BY UserId",
				new MySqlParameter( "@login", login.Trim() ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					int userId = ( int )row["UserId"];
					bool signedIn = ( bool )row["UseWindowsAuth"]
						? string.Equals( ( ( string )row["Email"] ).Split( '@' )[0], Environment.UserName, StringComparison.OrdinalIgnoreCase )
						: ( string )row["Password"] == ( hashed ? password ?? string.Empty : HashPassword( userId, password ) );
					if( signedIn )
					{
						return GetByUserId( userId, true );
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The stored form of a password: empty for none, else the SHA-256 (hex) of the user id and
		/// the password.
		/// </summary>
		internal static string HashPassword( int userId, string password )
		{
			if( string.IsNullOrEmpty( password ) )
			{
				return string.Empty;
			}
			using( SHA256 sha = SHA256.Create() )
			{
				return BitConverter.ToString( sha.ComputeHash( Encoding.UTF8.GetBytes( userId + ":" + password ) ) ).Replace( "-", "" );
			}
		}

		internal static System.Collections.Hashtable GetReadMessages( int userId )
		{
			System.Collections.Hashtable readMessages = new System.Collections.Hashtable();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EmailMessageId FROM UserReadEmailMessages WHERE UserId = @id", new MySqlParameter( "@id", userId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					readMessages[( int )row["EmailMessageId"]] = 0;
				}
			}
			return readMessages;
		}

		/// <summary>
		/// Stores the e-mails the user has read.
		/// </summary>
		public void UpdateReadMessages( User user )
		{
			foreach( int emailMessageId in user.ReadMessages.Keys )
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT IGNORE INTO UserReadEmailMessages (UserId, EmailMessageId) VALUES (@userId, @id)",
					new MySqlParameter( "@userId", ( object )user.UserId ), new MySqlParameter( "@id", ( object )emailMessageId ) );
			}
		}

		#region Users tree

		/// <summary>
		/// The users (UserId, FirstName, LastName, Email, SecurityRoleId) with their role's name
		/// (RoleName), by role and name; only those whose name or e-mail holds the filter when one
		/// is given.
		/// </summary>
		public DataSet GetUsersTree( string filter )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT u.UserId, u.FirstName, u.LastName, u.Email, u.SecurityRoleId, COALESCE(r.RoleName, '') AS RoleName FROM Users u LEFT JOIN SecurityRoles r ON r.SecurityRoleId = u.SecurityRoleId" +
				" WHERE @filter = '' OR CONCAT(u.FirstName, ' ', u.LastName, ' ', u.Email) LIKE CONCAT('%', @filter, '%') ORDER BY RoleName, u.SecurityRoleId, u.LastName, u.FirstName, u.UserId",
				new MySqlParameter( "@filter", filter ?? string.Empty ) );
		}

		#endregion
	}
}
