using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes the workflow settings of projects; what was read is kept until ResetCache.
	/// </summary>
	public class ProjectWorkflowSettingsHandler
	{
		private static readonly Dictionary<string, ProjectWorkflowSettings> _cache = new Dictionary<string, ProjectWorkflowSettings>();

		public void ResetCache()
		{
			lock( _cache )
			{
				_cache.Clear();
			}
		}

		/// <summary>
		/// The project's setting for the item kind; a project with none stored follows the first
		/// workflow of the kind.
		/// </summary>
		public ProjectWorkflowSettings GetByProjectAndItemType( int projectId, ItemTypes itemType )
		{
			string key = projectId + "/" + ( int )itemType;
			lock( _cache )
			{
				ProjectWorkflowSettings settings;
				if( _cache.TryGetValue( key, out settings ) )
				{
					return settings;
				}
				object workflowId = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT WorkflowId FROM ProjectWorkflowSettings WHERE ProjectId = @projectId AND ItemType = @itemType",
					new MySqlParameter( "@projectId", projectId ),
					new MySqlParameter( "@itemType", ( int )itemType ) );
				settings = new ProjectWorkflowSettings { ProjectId = projectId, ItemType = itemType, WorkflowId = workflowId == null ? new Workflows().GetFirstWorkflowId( itemType ) : ( int )workflowId };
				_cache[key] = settings;
				return settings;
			}
		}

		/// <summary>
		/// The same, for callers that hold the projects' rows.
		/// </summary>
		public ProjectWorkflowSettings GetByProjectAndItemType( int projectId, ItemTypes itemType, DataSet projects )
		{
			return GetByProjectAndItemType( projectId, itemType );
		}

		/// <summary>
		/// Stores the setting, replacing the one the project had for the item kind.
		/// </summary>
		public void Save( ProjectWorkflowSettings settings )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "REPLACE INTO ProjectWorkflowSettings (ProjectId, ItemType, WorkflowId) VALUES (@projectId, @itemType, @workflowId)",
				new MySqlParameter( "@projectId", settings.ProjectId ),
				new MySqlParameter( "@itemType", ( int )settings.ItemType ),
				new MySqlParameter( "@workflowId", settings.WorkflowId ) );
			ResetCache();
		}
	}
}
