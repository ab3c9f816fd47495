using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class Projects
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId, ParentId, Name, Path, IsActive FROM Projects ORDER BY Name, ProjectId" );
		}

		/// <summary>
		/// The projects (ProjectId, ParentId, Name, Path, IsActive) of the table given, or of all
		/// projects when it is null, that the permissions reach; inactive ones only when asked for
		/// or listed (a table without IsActive counts all as active).
		/// </summary>
		public DataSet GetVisibleProjects( SecurityRolePermissions permissions, DataSet projects, bool inactiveProjectsVisible, List<int> projectIdsToIncludeIfInactive )
		{
			DataSet ds = projects == null ? GetAllDataSet() : projects.Copy();
			foreach( DataRow row in ds.Tables[0].Select() )
			{
				bool hidden = !inactiveProjectsVisible && row.Table.Columns.Contains( "IsActive" ) && !Convert.ToBoolean( row["IsActive"] ) &&
					( projectIdsToIncludeIfInactive == null || !projectIdsToIncludeIfInactive.Contains( ( int )row["ProjectId"] ) );
				if( !permissions.HasProjectAccess( ( int )row["ProjectId"] ) || hidden )
				{
					row.Delete();
				}
			}
			ds.AcceptChanges();
			return ds;
		}

		/// <summary>
		/// Writes the Path of every project again from the ParentId chain: the ids from the root
		/// project down to the project, each between bars.
		/// </summary>
		public void UpdateProjectPaths()
		{
			Dictionary<int, int> parents = new Dictionary<int, int>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId, ParentId FROM Projects" ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					parents[( int )row["ProjectId"]] = ( int )row["ParentId"];
				}
			}
			foreach( int projectId in parents.Keys )
			{
				string path = "|";
				// A parent id without a project ends the chain.
				for( int id = projectId; id != 0; )
				{
					path = "|" + id + path;
					int parentId;
					id = parents.TryGetValue( id, out parentId ) ? parentId : 0;
				}
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Projects SET Path = @path WHERE ProjectId = @id",
					new MySqlParameter( "@path", path ),
					new MySqlParameter( "@id", projectId ) );
			}
		}

		/// <summary>
		/// Marks as archived the defects, features or tasks of the project and its subprojects (of
		/// all projects when projectId is 0 or less) that have not changed since the date and are
		/// not archived yet; the number of items marked.
		/// </summary>
		public int ArchiveItems( ItemTypes itemType, int projectId, DateTime notChangedSince )
		{
			string table = new[] { "Defects", "Features", "Tasks" }[( int )itemType];
			return SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE " + table + " SET Archived = 1, LastUpdatedDateTime = LastUpdatedDateTime WHERE Archived = 0 AND LastUpdatedDateTime < @date" +
				" AND (@projectId <= 0 OR ProjectId IN (SELECT ProjectId FROM Projects WHERE Path LIKE CONCAT('%|', @projectId, '|%')))",
				new MySqlParameter( "@date", notChangedSince ),
				new MySqlParameter( "@projectId", projectId ) );
		}
		public DataSet GetVisibleProjects( SecurityRolePermissions permissions, DataSet projects, bool inactiveProjectsVisible )
		{
			return GetVisibleProjects( permissions, projects, inactiveProjectsVisible, null );
		}


		private const string ProjectColumns = "p.ProjectId, p.ParentId, p.Name, p.Path, p.Description, p.StartDate, p.DueDate, p.IsActive";
		private static DataTable _projectsCache;

		/// <summary>
		/// Forgets the projects read so far, so the next GetByProjectId reads them again.
		/// </summary>
		public void ResetCache()
		{
			_projectsCache = null;
		}

		/// <summary>
		/// The project, or null when there is none with the id; all projects are read at once and
		/// kept until ResetCache or a change through this class.
		/// </summary>
		public Project GetByProjectId( int projectId )
		{
			DataTable projects = _projectsCache;
			if( projects == null )
			{
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + ProjectColumns + ", EXISTS(SELECT 1 FROM Projects c WHERE c.ParentId = p.ProjectId) AS HasChildren FROM Projects p" ) )
				{
					projects = ds.Tables[0];
					projects.PrimaryKey = new[] { projects.Columns["ProjectId"] };
					_projectsCache = projects;
				}
			}
			DataRow row = projects.Rows.Find( projectId );
			return row == null ? null : Project.FromDataRow( row );
		}

		/// <summary>
		/// The projects the permissions reach, by name, keyed on ProjectId, with the signed-in
		/// user's favourite (FavoriteId, 0: none, and FavoriteIncludeChildren) of each; inactive
		/// projects and their subprojects only when asked for.
		/// </summary>
		public DataSet GetVisibleProjects( SecurityRolePermissions permissions, bool inactiveProjectsVisible )
		{
			User user = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + ProjectColumns +
				", f.FavoriteId AS Favorite, f.IncludeChildren AS FavoriteChildren FROM Projects p LEFT JOIN Favorites f ON f.FavoriteId = (SELECT MIN(FavoriteId) FROM Favorites WHERE UserId = @userId AND SourceType = 0 AND SourceId = p.ProjectId) ORDER BY p.Name, p.ProjectId",
				new MySqlParameter( "@userId", user != null ? user.UserId : 0 ) );
			DataTable projects = ds.Tables[0];
			projects.Columns.Add( "FavoriteId", typeof( int ) );
			projects.Columns.Add( "FavoriteIncludeChildren", typeof( bool ) );
			List<string> inactivePaths = new List<string>();
			foreach( DataRow row in projects.Rows )
			{
				row["FavoriteId"] = row["Favorite"] is DBNull ? 0 : Convert.ToInt32( row["Favorite"] );
				row["FavoriteIncludeChildren"] = !( row["FavoriteChildren"] is DBNull ) && Convert.ToBoolean( row["FavoriteChildren"] );
				if( !inactiveProjectsVisible && !( bool )row["IsActive"] )
				{
					inactivePaths.Add( ( string )row["Path"] );
				}
			}
			foreach( DataRow row in projects.Select() )
			{
				if( !permissions.HasProjectAccess( ( int )row["ProjectId"] ) || inactivePaths.Exists( path => ( ( string )row["Path"] ).StartsWith( path ) ) )
				{
					row.Delete();
				}
			}
			projects.Columns.Remove( "Favorite" );
			projects.Columns.Remove( "FavoriteChildren" );
			ds.AcceptChanges();
			projects.PrimaryKey = new[] { projects.Columns["ProjectId"] };
			return ds;
		}

		/// <summary>
		/// Fills the DisplayName column of the projects with the name and the dates the flags
		/// ask for, e.g. "Web site (1/2/2024 - 3/4/2024)"; a date not set is left out.
		/// </summary>
		public void AddNameWithDate( DataSet projects, UserSettings.DatesShownOnTreeFlags shownDates )
		{
			foreach( DataRow row in projects.Tables[0].Rows )
			{
				List<string> dates = new List<string>();
				foreach( string column in new[] { "StartDate", "DueDate" } )
				{
					UserSettings.DatesShownOnTreeFlags flag = column == "StartDate" ? UserSettings.DatesShownOnTreeFlags.StartDate : UserSettings.DatesShownOnTreeFlags.DueDate;
					if( ( shownDates & flag ) != 0 && ( DateTime )row[column] > OnTimeConstants.MinValidDate )
					{
						dates.Add( ( ( DateTime )row[column] ).ToString( "d" ) );
					}
				}
				row["DisplayName"] = dates.Count == 0 ? row["Name"] : row["Name"] + " (" + string.Join( " - ", dates.ToArray() ) + ")";
			}
		}

		/// <summary>
		/// Stores a new project and sets its id and path.
		/// </summary>
		public void AddProject( Project project )
		{
			project.ProjectId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Projects (ParentId, Name, Description, StartDate, DueDate, IsActive) VALUES (@parentId, @name, @description, @startDate, @dueDate, @isActive); SELECT LAST_INSERT_ID();", ProjectParameters( project ) ) );
			project.Path = SetPath( project.ProjectId, project.ParentId );
			ResetCache();
		}

		/// <summary>
		/// Stores the project; a new parent gives it and its subprojects new paths.
		/// </summary>
		public void UpdateProject( Project project )
		{
			List<MySqlParameter> parameters = new List<MySqlParameter>( ProjectParameters( project ) );
			parameters.Add( new MySqlParameter( "@id", project.ProjectId ) );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Projects SET ParentId = @parentId, Name = @name, Description = @description, StartDate = @startDate, DueDate = @dueDate, IsActive = @isActive WHERE ProjectId = @id", parameters.ToArray() );
			UpdateProjectPaths();
			ResetCache();
		}

		private static MySqlParameter[] ProjectParameters( Project project )
		{
			return new[]
			{
				new MySqlParameter( "@parentId", project.ParentId ),
				new MySqlParameter( "@name", project.Name ),
				new MySqlParameter( "@description", project.Description ?? string.Empty ),
				new MySqlParameter( "@startDate", project.StartDate ),
				new MySqlParameter( "@dueDate", project.DueDate ),
				new MySqlParameter( "@isActive", project.IsActive )
			};
		}

		private static string SetPath( int projectId, int parentId )
		{
			object parentPath = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT Path FROM Projects WHERE ProjectId = @id", new MySqlParameter( "@id", parentId ) );
			string path = ( parentPath as string ?? "|" ) + projectId + "|";
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Projects SET Path = @path WHERE ProjectId = @id", new MySqlParameter( "@path", path ), new MySqlParameter( "@id", projectId ) );
			return path;
		}

		/// <summary>
		/// The project and all its subprojects, deepest first.
		/// </summary>
		public List<int> GetProjectAndSubprojectIds( int projectId )
		{
			List<int> ids = new List<int>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId FROM Projects WHERE Path LIKE CONCAT('%|', @id, '|%') ORDER BY LENGTH(Path) DESC", new MySqlParameter( "@id", projectId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					ids.Add( ( int )row["ProjectId"] );
				}
			}
			if( !ids.Contains( projectId ) )
			{
				ids.Add( projectId );
			}
			return ids;
		}

		/// <summary>
		/// Deletes the project with its items, wiki pages, settings and favourites once the user's
		/// session holds the locks of all of them. When another session holds some, nothing is
		/// deleted and they come back by lock type (item numbers, wiki page titles); an empty
		/// dictionary means the project is gone.
		/// </summary>
		public Dictionary<LockTypes, List<string>> Delete( int projectId, User user, string sessionId, int lockTimeout )
		{
			return Delete( new List<int> { projectId }, user, sessionId, lockTimeout );
		}

		/// <summary>
		/// Deletes the projects (subprojects before their parents) as Delete(int, ...) does one.
		/// </summary>
		public Dictionary<LockTypes, List<string>> Delete( List<int> projectIds, User user, string sessionId, int lockTimeout )
		{
			Dictionary<LockTypes, List<string>> lockedItems = new Dictionary<LockTypes, List<string>>();
			List<int> lockIds = new List<int>();
			LockManager lockManager = new LockManager();
			string ids = string.Join( ",", projectIds.ConvertAll( id => id.ToString() ).ToArray() );
			List<string[]> contents = new List<string[]>();
			foreach( ItemTypes itemType in new[] { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task, ItemTypes.Incident } )
			{
				OnTimeItems items = OnTimeItems.GetOnTimeItems( itemType );
				contents.Add( new[] { ( ( int )Conversion.ToLockType( itemType ) ).ToString(), items.TableName, items.IdColumn, items.IdColumn } );
			}
			contents.Add( new[] { ( ( int )LockTypes.WikiPage ).ToString(), "WikiPages", "WikiPageId", "Title" } );
			foreach( string[] content in contents )
			{
				LockTypes lockType = ( LockTypes )int.Parse( content[0] );
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + content[2] + " AS Id, " + content[3] + " AS Label FROM " + content[1] + " WHERE ProjectId IN (" + ids + ")" ) )
				{
					foreach( DataRow row in ds.Tables[0].Rows )
					{
						string lockedBy;
						int lockId = lockManager.AcquireLock( ( int )row["Id"], lockType, user.UserId, UserTypes.Standard, sessionId, lockTimeout, false, out lockedBy );
						if( lockId == 0 )
						{
							if( !lockedItems.ContainsKey( lockType ) )
							{
								lockedItems[lockType] = new List<string>();
							}
							lockedItems[lockType].Add( row["Label"].ToString() );
						}
						else
						{
							lockIds.Add( lockId );
						}
					}
				}
			}
			if( lockedItems.Count == 0 )
			{
				StringBuilder sql = new StringBuilder();
				foreach( string[] content in contents )
				{
					sql.Append( "DELETE FROM " + content[1] + " WHERE ProjectId IN (" + ids + ");" );
				}
				foreach( string table in new[] { "ProjectFieldTemplateSettings", "ProjectWorkflowSettings", "SecurityRoleProjects", "Projects" } )
				{
					sql.Append( "DELETE FROM " + table + " WHERE ProjectId IN (" + ids + ");" );
				}
				sql.Append( "DELETE FROM Favorites WHERE SourceType = 0 AND SourceId IN (" + ids + ");" );
				sql.Append( "DELETE FROM Attachments WHERE SourceType = " + ( int )AttachmentSourceTypes.Project + " AND ItemId IN (" + ids + ")" );
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, sql.ToString() );
				ResetCache();
			}
			lockIds.ForEach( lockManager.ReleaseLock );
			return lockedItems;
		}

		/// <summary>
		/// Adds a copy of the project (name, description, dates, active flag) with its field
		/// template and workflow settings under the parent given; the id of the copy.
		/// </summary>
		public int CopyProjectAndSettings( int projectId, int parentId )
		{
			MySqlParameter[] parameters = { new MySqlParameter( "@id", projectId ), new MySqlParameter( "@parentId", parentId ), new MySqlParameter( "@newId", ( object )0 ) };
			parameters[2].Value = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Projects (ParentId, Name, Description, StartDate, DueDate, IsActive) SELECT @parentId, Name, Description, StartDate, DueDate, IsActive FROM Projects WHERE ProjectId = @id; SELECT LAST_INSERT_ID();", parameters ) );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO ProjectFieldTemplateSettings (ProjectId, ItemType, Product, FieldTemplateId) SELECT @newId, ItemType, Product, FieldTemplateId FROM ProjectFieldTemplateSettings WHERE ProjectId = @id;" +
				"INSERT INTO ProjectWorkflowSettings (ProjectId, ItemType, WorkflowId) SELECT @newId, ItemType, WorkflowId FROM ProjectWorkflowSettings WHERE ProjectId = @id", parameters );
			SetPath( ( int )parameters[2].Value, parentId );
			ResetCache();
			return ( int )parameters[2].Value;
		}

		/// <summary>
		/// A setting of no field template for the item kind and product in the project.
		/// </summary>
		public static ProjectFieldTemplateSettings CreateBlankFieldTemplateSettings( ItemTypes itemType, int projectId, ValidProducts product )
		{
			return new ProjectFieldTemplateSettings { ProjectId = projectId, ItemType = itemType, Product = product };
		}

		/// <summary>
		/// The setting a new project starts with: the item kind's default (first) workflow.
		/// </summary>
		public static ProjectWorkflowSettings CreateBlankWorkflowSettings( ItemTypes itemType, int projectId )
		{
			return new ProjectWorkflowSettings { ProjectId = projectId, ItemType = itemType, WorkflowId = new Workflows().GetFirstWorkflowId( itemType ) };
		}
	}
}
