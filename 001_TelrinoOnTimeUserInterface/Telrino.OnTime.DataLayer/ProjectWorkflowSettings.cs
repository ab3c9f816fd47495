using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The workflow (0: none) that items of one kind follow in a project.
	/// </summary>
	public class ProjectWorkflowSettings
	{
		public int ProjectId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int WorkflowId { get; set; }
	}
}
