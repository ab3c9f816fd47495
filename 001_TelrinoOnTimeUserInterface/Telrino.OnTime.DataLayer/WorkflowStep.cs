using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// One step of a workflow; steps sort by their StepOrder (1 to N within a workflow).
	/// </summary>
	public class WorkflowStep : IComparable<WorkflowStep>
	{
		public int WorkflowStepId { get; internal set; }
		public int WorkflowId { get; set; }
		public string StepName { get; set; }
		public int StepOrder { get; set; }

		public int CompareTo( WorkflowStep other )
		{
			return StepOrder.CompareTo( other.StepOrder );
		}
		/// <summary>
		/// What moving an item into the step asks: editing the item, a work log entry (offered or
		/// required), updating the item's time estimate (columns of WorkflowSteps).
		/// </summary>
		public bool RequireEdit { get; set; }
		public bool PromptWorkLogEntry { get; set; }
		public bool RequireWorkLogEntry { get; set; }
		public bool UpdateTimeEstimate { get; set; }
	}
}
