/*
 * Reads and writes releases and the project links in ReleaseProjects. The full release table is
 * cached per instance in _all, with a computed HasChildren column. SaveProjects and Delete clear
 * that cache so the next read reloads it. GetAllVisibleReleases filters and sorts a copy of the
 * cache, and AddNameWithDate labels its rows with dates. Delete locks every defect, feature and
 * task of the release through LockManager before changing anything, and always releases those
 * locks at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The releases of the database (table Releases). The list of all of them is read once per instance and
	/// kept until ResetCache or a change here.
	/// </summary>
	public class Releases
	{
		/// <summary>
		/// Holds every release with HasChildren. A null value means the next GetAllVisibleReleases
		/// reads the table again.
		/// </summary>
		private DataTable _all;

		public void ResetCache()
		{
			_all = null;
		}

		/// <summary>
		/// All releases (ReleaseId, ParentReleaseId, ReleaseTypeId, ReleaseStatusTypeId, Name,
		/// StartDate, DueDate, IsActive, HasChildren), the inactive ones only when asked for, in the
		/// order of the sort string (a DataView sort: Name, StartDate or DueDate, " DESC" for
		/// descending). ReleaseId is the key.
		/// </summary>
		public DataSet GetAllVisibleReleases( bool inactiveReleasesVisible, string sortString )
		{
			if( _all == null )
			{
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
					"SELECT ReleaseId, ParentReleaseId, ReleaseTypeId, ReleaseStatusTypeId, Name, StartDate, DueDate, IsActive FROM Releases ORDER BY Name, ReleaseId" ) )
				{
					// The table is copied so that it outlives the DataSet, which is disposed at
					// the end of the using block.
					DataTable table = ds.Tables[0].Copy();
					table.Columns.Add( "HasChildren", typeof( bool ) );
					HashSet<int> parents = new HashSet<int>();
					foreach( DataRow row in table.Rows )
					{
						// All parent ids are gathered before any flag is set, so a release's flag
						// does not depend on row order. For example, rows 1 (parent 0) and 2
						// (parent 1) give 1 the value true and 2 the value false. ParentReleaseId
						// must not be NULL, since a top release carries a number here.
						parents.Add( ( int )row["ParentReleaseId"] );
					}
					foreach( DataRow row in table.Rows )
					{
						row["HasChildren"] = parents.Contains( ( int )row["ReleaseId"] );
					}
					_all = table;
				}
			}
			// Inactive releases are filtered out unless they were asked for, and an empty sort
			// string sorts by Name.
			DataView view = new DataView( _all, inactiveReleasesVisible ? string.Empty : "IsActive = true", string.IsNullOrEmpty( sortString ) ? "Name" : sortString, DataViewRowState.CurrentRows );
			// ToTable builds a new table, so callers can change the result without touching the
			// cache. The key lets callers look rows up by ReleaseId.
			DataTable visible = view.ToTable();
			visible.PrimaryKey = new DataColumn[] { visible.Columns["ReleaseId"] };
			DataSet result = new DataSet();
			result.Tables.Add( visible );
			return result;
		}

		/// <summary>
		/// Fills column DisplayName with each release's name and, as the flags ask, its start and
		/// due dates (those set) in brackets.
		/// </summary>
		public void AddNameWithDate( DataSet releases, UserSettings.DatesShownOnTreeFlags shownDates )
		{
			// The DataSet must already have a DisplayName column, since GetAllVisibleReleases does
			// not add one. A date is shown only when its flag is set and it is later than
			// MinValidDate. With both flags set and both dates present, the name becomes "Name
			// (start - due)" in the current culture's short date format.
			foreach( DataRow row in releases.Tables[0].Rows )
			{
				List<string> dates = new List<string>();
				if( ( shownDates & UserSettings.DatesShownOnTreeFlags.StartDate ) != 0 && ( DateTime )row["StartDate"] > OnTimeConstants.MinValidDate )
				{
					dates.Add( ( ( DateTime )row["StartDate"] ).ToString( "d" ) );
				}
				if( ( shownDates & UserSettings.DatesShownOnTreeFlags.DueDate ) != 0 && ( DateTime )row["DueDate"] > OnTimeConstants.MinValidDate )
				{
					dates.Add( ( ( DateTime )row["DueDate"] ).ToString( "d" ) );
				}
				row["DisplayName"] = dates.Count == 0 ? row["Name"] : row["Name"] + " (" + string.Join( " - ", dates.ToArray() ) + ")";
			}
		}

		public Release GetByReleaseId( int releaseId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT ReleaseId, ParentReleaseId, ReleaseTypeId, ReleaseStatusTypeId, Name, Description, StartDate, DueDate, IsActive FROM Releases WHERE ReleaseId = @id", new MySqlParameter( "@id", releaseId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Release release = new Release();
				release.ReleaseId = ( int )row["ReleaseId"];
				release.ParentReleaseId = ( int )row["ParentReleaseId"];
				release.ReleaseTypeId = ( int )row["ReleaseTypeId"];
				release.ReleaseStatusTypeId = ( int )row["ReleaseStatusTypeId"];
				release.Name = ( string )row["Name"];
				// A NULL description becomes an empty string. The other columns are cast directly
				// and must not be NULL.
				release.Description = row["Description"] as string ?? string.Empty;
				release.StartDate = ( DateTime )row["StartDate"];
				release.DueDate = ( DateTime )row["DueDate"];
				release.IsActive = ( bool )row["IsActive"];
				return release;
			}
		}

		public List<int> GetReleaseProjectIds( int releaseId )
		{
			List<int> projectIds = new List<int>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId FROM ReleaseProjects WHERE ReleaseId = @id ORDER BY ProjectId", new MySqlParameter( "@id", releaseId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					projectIds.Add( ( int )row["ProjectId"] );
				}
			}
			return projectIds;
		}

		public int AddRelease( Release release )
		{
			// The new id is written to the release before SaveProjects runs, so the project rows
			// receive it.
			release.ReleaseId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Releases (ParentReleaseId, ReleaseTypeId, ReleaseStatusTypeId, Name, Description, StartDate, DueDate, IsActive) VALUES (@parentId, @typeId, @statusId, @name, @description, @startDate, @dueDate, @isActive); SELECT LAST_INSERT_ID();",
				Parameters( release ) ) );
			SaveProjects( release );
			return release.ReleaseId;
		}

		/// <summary>
		/// Stores the release's values, and its projects when they were read.
		/// </summary>
		public void UpdateRelease( Release release )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE Releases SET ParentReleaseId = @parentId, ReleaseTypeId = @typeId, ReleaseStatusTypeId = @statusId, Name = @name, Description = @description, StartDate = @startDate, DueDate = @dueDate, IsActive = @isActive WHERE ReleaseId = @id",
				Parameters( release ) );
			SaveProjects( release );
		}

		private static MySqlParameter[] Parameters( Release release )
		{
			return new MySqlParameter[]
			{
				new MySqlParameter( "@id", release.ReleaseId ),
				new MySqlParameter( "@parentId", release.ParentReleaseId ),
				new MySqlParameter( "@typeId", release.ReleaseTypeId ),
				new MySqlParameter( "@statusId", release.ReleaseStatusTypeId ),
				new MySqlParameter( "@name", release.Name ),
				new MySqlParameter( "@description", release.Description ),
				new MySqlParameter( "@startDate", release.StartDate ),
				new MySqlParameter( "@dueDate", release.DueDate ),
				new MySqlParameter( "@isActive", release.IsActive )
			};
		}

		/// <summary>
		/// The cache is cleared even when no project list is given. A null ProjectIds leaves the
		/// existing links untouched, while an empty list removes all of them.
		/// </summary>
		private void SaveProjects( Release release )
		{
			_all = null;
			if( release.ProjectIds == null )
			{
				return;
			}
			// The old links are deleted and the list is written anew, with one INSERT per project.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ReleaseProjects WHERE ReleaseId = @id", new MySqlParameter( "@id", release.ReleaseId ) );
			foreach( int projectId in release.ProjectIds )
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO ReleaseProjects (ReleaseId, ProjectId) VALUES (@id, @projectId)",
					new MySqlParameter( "@id", release.ReleaseId ), new MySqlParameter( "@projectId", projectId ) );
			}
		}

		/// <summary>
		/// Deletes the release, taking its defects, features and tasks out of it. Each of them is
		/// locked for the user's session first; when any is locked by someone else nothing is
		/// changed and the ids of those items are returned by lock type (empty: deleted).
		/// </summary>
		public Dictionary<LockTypes, List<string>> Delete( int releaseId, User user, string sessionId, int timeout )
		{
			Dictionary<LockTypes, List<string>> problemItems = new Dictionary<LockTypes, List<string>>();
			LockManager lockManager = new LockManager();
			List<int> lockIds = new List<int>();
			// The index i also serves as the ItemTypes value for the lock type, so the order of
			// these tables must follow ItemTypes.
			string[] tables = { "Defects", "Features", "Tasks" };
			try
			{
				for( int i = 0; i < tables.Length; i++ )
				{
					LockTypes lockType = ( ( ItemTypes )i ).ToLockType();
					using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
						"SELECT " + tables[i].TrimEnd( 's' ) + "Id AS ItemId FROM " + tables[i] + " WHERE ReleaseId = @id", new MySqlParameter( "@id", releaseId ) ) )
					{
						foreach( DataRow row in ds.Tables[0].Rows )
						{
							string lockedBy;
							// A lock id of 0 means the item could not be locked. The loop still
							// goes on, so every item that could not be locked is collected before
							// anything is decided.
							int lockId = lockManager.AcquireLock( ( int )row["ItemId"], lockType, user.UserId, UserTypes.Standard, sessionId, timeout, false, out lockedBy );
							if( lockId == 0 )
							{
								if( !problemItems.ContainsKey( lockType ) )
								{
									problemItems.Add( lockType, new List<string>() );
								}
								problemItems[lockType].Add( row["ItemId"].ToString() );
							}
							else
							{
								lockIds.Add( lockId );
							}
						}
					}
				}
				// The release is changed only when every item was locked.
				if( problemItems.Count == 0 )
				{
					foreach( string table in tables )
					{
						// Items are given ReleaseId 0, so they belong to no release.
						SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + table + " SET ReleaseId = 0 WHERE ReleaseId = @id", new MySqlParameter( "@id", releaseId ) );
					}
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ReleaseProjects WHERE ReleaseId = @id; DELETE FROM Releases WHERE ReleaseId = @id", new MySqlParameter( "@id", releaseId ) );
					// The cache is cleared only after the release was actually deleted.
					_all = null;
				}
			}
			finally
			{
				// Every lock that was obtained is released here, whether the release was deleted,
				// refused or an exception occurred.
				foreach( int lockId in lockIds )
				{
					lockManager.ReleaseLock( lockId );
				}
			}
			// An empty dictionary means the release was deleted.
			return problemItems;
		}
	}
}
