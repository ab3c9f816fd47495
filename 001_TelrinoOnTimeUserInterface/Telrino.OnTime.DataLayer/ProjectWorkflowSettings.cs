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
}
