/*
 * Reads and writes the rows of ReportShortcuts. One query joins each shortcut to its report for a
 * user and keeps the result in a static cache shared by all instances, keyed by connection and
 * user. The other reads and the add, update and delete statements go straight to the database. A
 * shortcut with UserId 0 belongs to everyone, so it shows up in every user's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The report shortcuts (table ReportShortcuts). The shortcuts of each user of a database are
	/// kept once read, until ResetCache.
	/// </summary>
	public class ReportShortcuts
	{
		/// <summary>
		/// The dictionary is static and each use locks on it, so every instance and thread shares
		/// one cache; an entry stays until ResetCache empties the whole dictionary.
		/// </summary>
		private static readonly Dictionary<string, DataSet> _byUserId = new Dictionary<string, DataSet>();

		public void ResetCache()
		{
			lock( _byUserId )
			{
				_byUserId.Clear();
			}
		}

		/// <summary>
		/// The user's shortcuts and everyone's with their reports: ReportShortcutId, ReportId, Name
		/// (the shortcut's), ReportType and IsActive (the report's). The caller gets its own copy.
		/// </summary>
		public DataSet GetWithReportsByUserId( int userId )
		{
			lock( _byUserId )
			{
				DataSet ds;
				// The connection string is part of the key, so the same user id in another
				// database gets its own entry; e.g. user 7 gives the connection string followed by
				// "|7".
				string key = DataTools.GetConnectionString() + "|" + userId;
				if( !_byUserId.TryGetValue( key, out ds ) )
				{
					// Rows with UserId 0 are everyone's shortcuts, so IN (0, @userId) returns them
					// along with the user's own; the inner join leaves out shortcuts whose report
					// row is missing.
					ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
						"SELECT s.ReportShortcutId, s.ReportId, s.Name, r.ReportType, r.IsActive FROM ReportShortcuts s JOIN Reports r ON r.ReportId = s.ReportId WHERE s.UserId IN (0, @userId) ORDER BY s.Name, s.ReportShortcutId",
						new MySqlParameter( "@userId", userId ) );
					_byUserId[key] = ds;
				}
				// A copy goes out so a caller that changes its DataSet leaves the cached one as
				// read.
				return ds.Copy();
			}
		}

		/// <summary>
		/// The report's shortcuts: ReportShortcutId, Name, UserId and ParametersSql.
		/// </summary>
		public DataSet GetByReportId( int reportId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportShortcutId, Name, UserId, ParametersSql FROM ReportShortcuts WHERE ReportId = @id ORDER BY Name, ReportShortcutId", new MySqlParameter( "@id", reportId ) );
		}

		public ReportShortcut GetByReportShortcutId( int reportShortcutId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportShortcutId, ReportId, Name, UserId, ParametersSql FROM ReportShortcuts WHERE ReportShortcutId = @id", new MySqlParameter( "@id", reportShortcutId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				ReportShortcut shortcut = new ReportShortcut();
				shortcut.ReportShortcutId = ( int )row["ReportShortcutId"];
				shortcut.ReportId = ( int )row["ReportId"];
				shortcut.Name = ( string )row["Name"];
				shortcut.UserId = ( int )row["UserId"];
				// A NULL ParametersSql arrives as DBNull, which the as cast turns into null and
				// then into an empty string.
				shortcut.ParametersSql = row["ParametersSql"] as string ?? string.Empty;
				return shortcut;
			}
		}

		public int AddReportShortcut( ReportShortcut shortcut )
		{
			// The INSERT and the SELECT run as one batch on one connection, so LAST_INSERT_ID is
			// this insert's id; it is written back into the shortcut as well as returned.
			shortcut.ReportShortcutId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO ReportShortcuts (ReportId, Name, UserId, ParametersSql) VALUES (@reportId, @name, @userId, @parametersSql); SELECT LAST_INSERT_ID();", Parameters( shortcut ) ) );
			return shortcut.ReportShortcutId;
		}

		public void UpdateReportShortcut( ReportShortcut shortcut )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE ReportShortcuts SET ReportId = @reportId, Name = @name, UserId = @userId, ParametersSql = @parametersSql WHERE ReportShortcutId = @id", Parameters( shortcut ) );
		}

		public void Delete( int reportShortcutId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ReportShortcuts WHERE ReportShortcutId = @id", new MySqlParameter( "@id", reportShortcutId ) );
		}

		private static MySqlParameter[] Parameters( ReportShortcut shortcut )
		{
			return new[]
			{
				new MySqlParameter( "@id", shortcut.ReportShortcutId ),
				new MySqlParameter( "@reportId", shortcut.ReportId ),
				new MySqlParameter( "@name", shortcut.Name ),
				new MySqlParameter( "@userId", shortcut.UserId ),
				new MySqlParameter( "@parametersSql", shortcut.ParametersSql )
			};
		}
	}
}
