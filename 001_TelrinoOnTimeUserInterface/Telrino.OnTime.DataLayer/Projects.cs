using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class Projects
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId, ParentId, Name, Path FROM Projects ORDER BY Name, ProjectId" );
		}

		/// <summary>
		/// The projects (ProjectId, ParentId, Name, Path) of the table given, or of all projects
		/// when it is null, that the permissions reach. Projects here carry no active flag, so all
		/// of them count as active and the inactive choices change nothing.
		/// </summary>
		public DataSet GetVisibleProjects( SecurityRolePermissions permissions, DataSet projects, bool inactiveProjectsVisible, List<int> projectIdsToIncludeIfInactive )
		{
			DataSet ds = projects == null ? GetAllDataSet() : projects.Copy();
			foreach( DataRow row in ds.Tables[0].Select() )
			{
				if( !permissions.HasProjectAccess( ( int )row["ProjectId"] ) )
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

		/// <summary>
		/// The id of the project and of each of its subprojects.
		/// </summary>
		public List<int> GetProjectAndSubprojectIds( int projectId )
		{
			List<int> ids = new List<int> { projectId };
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId FROM Projects WHERE ProjectId <> @id AND Path LIKE CONCAT('%|', @id, '|%')", new MySqlParameter( "@id", projectId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows ) ids.Add( ( int )row["ProjectId"] );
			}
			return ids;
		}
	}
}
