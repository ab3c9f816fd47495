using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A named sequence of steps that items of one kind go through.
	/// </summary>
	public class Workflow
	{
		public int WorkflowId { get; internal set; }
		public ItemTypes ItemType { get; set; }
		public string WorkflowName { get; set; }
		public string WorkflowDescription { get; set; }
		public WorkflowStepCollection WorkflowSteps { get; } = new WorkflowStepCollection();

		/// <summary>
		/// Stores a new workflow with this one's item type, name, description and steps, and
		/// returns it.
		/// </summary>
		public Workflow Copy()
		{
			Workflow copy = new Workflow();
			copy.ItemType = ItemType;
			copy.WorkflowName = WorkflowName;
			copy.WorkflowDescription = WorkflowDescription;
			new Workflows().Save( copy );
			WorkflowSteps workflowSteps = new WorkflowSteps();
			foreach( WorkflowStep step in WorkflowSteps )
			{
				WorkflowStep stepCopy = new WorkflowStep();
				stepCopy.WorkflowId = copy.WorkflowId;
				stepCopy.StepName = step.StepName;
				stepCopy.StepOrder = step.StepOrder;
				stepCopy.RequireEdit = step.RequireEdit;
				stepCopy.PromptWorkLogEntry = step.PromptWorkLogEntry;
				stepCopy.RequireWorkLogEntry = step.RequireWorkLogEntry;
				stepCopy.UpdateTimeEstimate = step.UpdateTimeEstimate;
				workflowSteps.Save( stepCopy );
				copy.WorkflowSteps.Add( stepCopy );
			}
			return copy;
		}
	}
}
