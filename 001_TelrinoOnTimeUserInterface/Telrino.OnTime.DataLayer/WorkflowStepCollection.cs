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
		public System.Data.DataSet ToDataSet()
		{
			return ToDataSet( false );
		}

		/// <summary>
		/// The steps as rows (WorkflowStepId, StepName, RequireWorkLogEntry).
		/// </summary>
		public System.Data.DataSet ToDataSet( bool withSettings )
		{
			System.Data.DataTable table = new System.Data.DataTable();
			table.Columns.Add( "WorkflowStepId", typeof( int ) );
			table.Columns.Add( "StepName", typeof( string ) );
			table.Columns.Add( "RequireWorkLogEntry", typeof( bool ) );
			foreach( WorkflowStep step in this )
			{
				table.Rows.Add( step.WorkflowStepId, step.StepName, step.RequireWorkLogEntry );
			}
			System.Data.DataSet ds = new System.Data.DataSet();
			ds.Tables.Add( table );
			return ds;
		}
	}
}
