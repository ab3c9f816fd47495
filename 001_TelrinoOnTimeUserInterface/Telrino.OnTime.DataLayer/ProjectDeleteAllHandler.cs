using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class ProjectDeleteAllFinishedEventArgs : EventArgs
	{
		public ProjectDeleteAllFinishedEventArgs( Exception exception, Dictionary<LockTypes, List<string>> lockedItemsDictionary )
		{
			Exception = exception;
			LockedItemsDictionary = lockedItemsDictionary;
		}

		public Exception Exception { get; private set; }

		/// <summary>
		/// What other sessions held, so that nothing was deleted (empty: all is deleted).
		/// </summary>
		public Dictionary<LockTypes, List<string>> LockedItemsDictionary { get; private set; }
	}

	/// <summary>
	/// Deletes a project with all its subprojects and what they hold (Projects.Delete); made to
	/// run on a thread of its own, it tells its progress and its end by events.
	/// </summary>
	public class ProjectDeleteAllHandler
	{
		private readonly int _projectId;
		private readonly User _user;
		private readonly string _sessionId;
		private readonly int _lockTimeout;

		public ProjectDeleteAllHandler( int projectId, User user, string sessionId, int lockTimeout )
		{
			_projectId = projectId;
			_user = user;
			_sessionId = sessionId;
			_lockTimeout = lockTimeout;
		}

		public event EventHandler<ProgressHandlerEventArgs> Progress;
		public event EventHandler<ProjectDeleteAllFinishedEventArgs> Finished;

		public void DeleteProjectAndContents()
		{
			Exception exception = null;
			Dictionary<LockTypes, List<string>> lockedItems = null;
			try
			{
				Projects projects = new Projects();
				List<int> projectIds = projects.GetProjectAndSubprojectIds( _projectId );
				Progress?.Invoke( this, new ProgressHandlerEventArgs( projects.GetByProjectId( _projectId ).Name ) );
				lockedItems = projects.Delete( projectIds, _user, _sessionId, _lockTimeout );
			}
			catch( Exception exc )
			{
				exception = exc;
			}
			Finished?.Invoke( this, new ProjectDeleteAllFinishedEventArgs( exception, lockedItems ) );
		}

		/// <summary>
		/// The warning that tells how many subprojects, items and wiki pages go with the project.
		/// </summary>
		public static string GetDeleteProjectAndContentsWarningString( ResourceManager rm, GlobalSettings gs, int projectId )
		{
			List<object> counts = new List<object>();
			string inProjects = " WHERE ProjectId IN (SELECT ProjectId FROM Projects WHERE Path LIKE CONCAT('%|', @id, '|%'))";
			counts.Add( Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM Projects" + inProjects, new MySqlParameter( "@id", projectId ) ) ) - 1 );
			foreach( ItemTypes itemType in OnTimeItems.StoredItemTypes )
			{
				counts.Add( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM " + OnTimeItems.GetOnTimeItems( itemType ).TableName + inProjects, new MySqlParameter( "@id", projectId ) ) );
				counts.Add( gs.GetItemReplacementString( itemType, true ) );
			}
			counts.Add( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM WikiPages" + inProjects, new MySqlParameter( "@id", projectId ) ) );
			return string.Format( rm.GetString( "projectTree_DeleteProjectAndContentsWarning" ), counts.ToArray() );
		}
	}
}
