using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Moves items from step to step of their workflow.
	/// </summary>
	public class WorkflowManager : IDisposable
	{
		/// <summary>
		/// The item put in the step; the step's actions are what its settings ask of the move.
		/// </summary>
		public OnTimeItem PerformItemWorkflowStepActions( OnTimeItem item, WorkflowStep step )
		{
			item.WorkflowStepId = step.WorkflowStepId;
			return item;
		}

		/// <summary>
		/// The work after an item was saved in the step; steps here start no process of their own.
		/// </summary>
		public void PerformItemProcess( OnTimeItem item, WorkflowStep step )
		{
		}

		public void Dispose()
		{
		}
	}
}
