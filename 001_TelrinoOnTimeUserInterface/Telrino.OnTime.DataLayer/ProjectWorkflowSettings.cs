using System.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The workflow the items of a kind follow in a project (0: none).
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
		/// The workflow of the kind in the project: the first workflow of the kind, as projects
		/// here keep no workflow of their own.
		/// </summary>
		public ProjectWorkflowSettings GetByProjectAndItemType( int projectId, ItemTypes itemType )
		{
			return new ProjectWorkflowSettings { ProjectId = projectId, ItemType = itemType, WorkflowId = new Workflows().GetFirstWorkflowId( itemType ) };
		}

		public ProjectWorkflowSettings GetByProjectAndItemType( int projectId, ItemTypes itemType, DataSet projects )
		{
			return GetByProjectAndItemType( projectId, itemType );
		}
	}
}
