/*
 * Reads and writes the incoming e-mail accounts. The list query leaves out the password, which
 * only the single-account read returns. Save chooses between INSERT and UPDATE by whether the
 * account's id is 0.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The incoming e-mail accounts (table EmailAccounts).
	/// </summary>
	public class EmailAccounts
	{
		public DataSet GetAllDataSet()
		{
			// Accounts are ordered by address, with the id as tie-break.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EmailAccountId, EmailAddress, Server, Port, UseSsl, UserName FROM EmailAccounts ORDER BY EmailAddress, EmailAccountId" );
		}

		/// <summary>
		/// The account with the id, or null when there is none.
		/// </summary>
		public EmailAccount GetByEmailAccountId( int emailAccountId )
		{
			// The casts below need a non-NULL value in every column they read; a NULL makes them
			// throw.
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EmailAccountId, EmailAddress, Server, Port, UseSsl, UserName, Password FROM EmailAccounts WHERE EmailAccountId = @id", new MySqlParameter( "@id", emailAccountId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				EmailAccount account = new EmailAccount();
				account.EmailAccountId = ( int )row["EmailAccountId"];
				account.EmailAddress = ( string )row["EmailAddress"];
				account.Server = ( string )row["Server"];
				account.Port = ( int )row["Port"];
				// Convert.ToBoolean accepts the flag whether the provider returns it as a bool or
				// as a number, where a plain cast would need the exact type.
				account.UseSsl = Convert.ToBoolean( row["UseSsl"] );
				account.UserName = ( string )row["UserName"];
				account.Password = ( string )row["Password"];
				return account;
			}
		}

		/// <summary>
		/// Adds an account that has no id yet (and gives it its id), and updates one that has.
		/// </summary>
		public void Save( EmailAccount account )
		{
			// One parameter array serves both statements, and the INSERT ignores @id. A null user
			// name or password is stored as an empty string. A null address or server becomes NULL
			// through SqlHelper.
			MySqlParameter[] parameters = {
				new MySqlParameter( "@address", account.EmailAddress ), new MySqlParameter( "@server", account.Server ), new MySqlParameter( "@port", ( object )account.Port ),
				new MySqlParameter( "@ssl", account.UseSsl ), new MySqlParameter( "@user", account.UserName ?? string.Empty ), new MySqlParameter( "@password", account.Password ?? string.Empty ),
				new MySqlParameter( "@id", ( object )account.EmailAccountId ) };
			// An id of 0 marks an account that is not stored yet. After the insert, LAST_INSERT_ID
			// from the same connection becomes its id.
			if( account.EmailAccountId == 0 )
			{
				account.EmailAccountId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
					"INSERT INTO EmailAccounts (EmailAddress, Server, Port, UseSsl, UserName, Password) VALUES (@address, @server, @port, @ssl, @user, @password); SELECT LAST_INSERT_ID();", parameters ) );
			}
			else
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
					"UPDATE EmailAccounts SET EmailAddress = @address, Server = @server, Port = @port, UseSsl = @ssl, UserName = @user, Password = @password WHERE EmailAccountId = @id", parameters );
			}
		}

		public void Delete( int emailAccountId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM EmailAccounts WHERE EmailAccountId = @id", new MySqlParameter( "@id", emailAccountId ) );
		}
	}
}
