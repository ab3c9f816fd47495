using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class ProjectCopyFinishedEventArgs : EventArgs
	{
		public ProjectCopyFinishedEventArgs( Exception exception )
		{
			Exception = exception;
		}

		/// <summary>
		/// What stopped the copy, or null when it ran to its end or was aborted.
		/// </summary>
		public Exception Exception { get; private set; }
	}

	/// <summary>
	/// Copies a project with its settings, and as the options ask its items and subprojects, under
	/// a parent; made to run on a thread of its own, it tells its progress and its end by events.
	/// </summary>
	public class ProjectDetailedCopyHandler
	{
		private readonly int _projectId;
		private readonly int _parentId;
		private readonly ProjectDetailedCopyOptions _options;
		private readonly User _user;

		public ProjectDetailedCopyHandler( int projectId, int parentId, ProjectDetailedCopyOptions options, User user )
		{
			_projectId = projectId;
			_parentId = parentId;
			_options = options;
			_user = user;
		}

		/// <summary>
		/// Set to stop the copy after the project or item being copied.
		/// </summary>
		public bool AbortCopy { get; set; }

		public event EventHandler<ProgressHandlerEventArgs> Progress;
		public event EventHandler<ProjectCopyFinishedEventArgs> Finished;

		public void DetailedCopyProjectAndSettings()
		{
			Exception exception = null;
			try
			{
				int copyId = Copy( _projectId, _parentId );
				if( copyId > 0 && !string.IsNullOrEmpty( _options.Name ) )
				{
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Projects SET Name = @name WHERE ProjectId = @id", new MySqlParameter( "@name", _options.Name ), new MySqlParameter( "@id", copyId ) );
				}
			}
			catch( Exception exc )
			{
				exception = exc;
			}
			Finished?.Invoke( this, new ProjectCopyFinishedEventArgs( exception ) );
		}

		private int Copy( int projectId, int parentId )
		{
			Projects projects = new Projects();
			Project project = projects.GetByProjectId( projectId );
			if( AbortCopy || project == null )
			{
				return 0;
			}
			Progress?.Invoke( this, new ProgressHandlerEventArgs( project.Name ) );
			int copyId = projects.CopyProjectAndSettings( projectId, parentId );
			bool[] copyItems = { _options.CopyDefects, _options.CopyFeatures, _options.CopyTasks };
			foreach( ItemTypes itemType in OnTimeItems.StoredItemTypes )
			{
				if( !copyItems[( int )itemType] )
				{
					continue;
				}
				OnTimeItems items = OnTimeItems.GetOnTimeItems( itemType );
				// Subitems go along with their parents.
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + items.IdColumn + " FROM " + items.TableName + " WHERE ProjectId = @id AND ParentId = 0", new MySqlParameter( "@id", projectId ) ) )
				{
					foreach( DataRow row in ds.Tables[0].Rows )
					{
						if( AbortCopy )
						{
							return copyId;
						}
						items.UpdateItemProject( items.GetByItemId( ( int )row[0] ), copyId, null, null, true, _user.Permissions );
					}
				}
			}
			if( _options.CopySubprojects )
			{
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ProjectId FROM Projects WHERE ParentId = @id AND ProjectId <> @copyId ORDER BY ProjectId", new MySqlParameter( "@id", projectId ), new MySqlParameter( "@copyId", copyId ) ) )
				{
					foreach( DataRow row in ds.Tables[0].Rows )
					{
						Copy( ( int )row[0], copyId );
					}
				}
			}
			return copyId;
		}
	}
}
