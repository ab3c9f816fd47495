using System.Collections.Generic;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The steps of a workflow; Sort puts them in step order.
	/// </summary>
	public class WorkflowStepCollection : List<WorkflowStep>
	{
		public WorkflowStep GetByWorkflowStepId( int workflowStepId )
		{
			return Find( step => step.WorkflowStepId == workflowStepId );
		}

		public void RemoveByWorkflowStepId( int workflowStepId )
		{
			RemoveAll( step => step.WorkflowStepId == workflowStepId );
		}
	}
}
