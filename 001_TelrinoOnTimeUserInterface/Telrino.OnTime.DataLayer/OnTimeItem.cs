using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An item (defect, feature, task or incident): its name, description, project and workflow
	/// step.
	/// </summary>
	public class OnTimeItem
	{
		public ItemTypes ItemType { get; set; }
		public int ItemId { get; set; }
		public int ProjectId { get; set; }
		public int WorkflowStepId { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
	}
}
