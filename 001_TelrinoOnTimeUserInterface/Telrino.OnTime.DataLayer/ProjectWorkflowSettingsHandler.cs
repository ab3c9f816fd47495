using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The workflow the items of a kind follow in a project (a row of table ProjectWorkflowSettings).
	/// </summary>
	public class ProjectWorkflowSettings
	{
		public int ProjectId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int WorkflowId { get; set; }
	}

	public class ProjectWorkflowSettingsHandler
	{
		/// <summary>
		/// The settings of the project for the item kind, or null when none are stored.
		/// </summary>
		public ProjectWorkflowSettings GetByProjectAndItemType( int projectId, ItemTypes itemType )
		{
			object workflowId = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT WorkflowId FROM ProjectWorkflowSettings WHERE ProjectId = @projectId AND ItemType = @itemType",
				new MySqlParameter( "@projectId", projectId ), new MySqlParameter( "@itemType", ( int )itemType ) );
			return workflowId == null ? null : new ProjectWorkflowSettings { ProjectId = projectId, ItemType = itemType, WorkflowId = ( int )workflowId };
		}
	}
}
