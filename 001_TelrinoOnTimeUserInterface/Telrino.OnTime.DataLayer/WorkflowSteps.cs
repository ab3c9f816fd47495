using System;
using System.Data;
using System.Linq;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The steps of the workflows, numbered 1 to N by StepOrder within each workflow.
	/// </summary>
	public class WorkflowSteps
	{
		internal static WorkflowStep FromDataRow( DataRow row )
		{
			WorkflowStep step = new WorkflowStep();
			step.WorkflowStepId = ( int )row["WorkflowStepId"];
			step.WorkflowId = ( int )row["WorkflowId"];
			step.StepName = ( string )row["StepName"];
			step.StepOrder = ( int )row["StepOrder"];
			step.RequireEdit = Convert.ToBoolean( row["RequireEdit"] );
			step.PromptWorkLogEntry = Convert.ToBoolean( row["PromptWorkLogEntry"] );
			step.RequireWorkLogEntry = Convert.ToBoolean( row["RequireWorkLogEntry"] );
			step.UpdateTimeEstimate = Convert.ToBoolean( row["UpdateTimeEstimate"] );
			return step;
		}

		public WorkflowStep GetByWorkflowStepId( int workflowStepId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT * FROM WorkflowSteps WHERE WorkflowStepId = @id", new MySqlParameter( "@id", workflowStepId ) ) )
			{
				return ds.Tables[0].Rows.Count == 0 ? null : FromDataRow( ds.Tables[0].Rows[0] );
			}
		}

		/// <summary>
		/// The steps (WorkflowStepId, Step, Name) of the first workflow of the item kind, in step
		/// order.
		/// </summary>
		public DataSet GetByWorkflowStepType( WorkflowStepTypes workflowStepType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT WorkflowStepId, StepOrder AS Step, StepName AS Name FROM WorkflowSteps WHERE WorkflowId = @workflowId ORDER BY StepOrder",
				new MySqlParameter( "@workflowId", new Workflows().GetFirstWorkflowId( ( ItemTypes )workflowStepType ) ) );
		}

		/// <summary>
		/// Adds a new step (WorkflowStepId 0) or updates a stored one, with what moving an item
		/// into it asks.
		/// </summary>
		public void Save( WorkflowStep step )
		{
			MySqlParameter name = new MySqlParameter( "@name", step.StepName );
			MySqlParameter order = new MySqlParameter( "@order", step.StepOrder );
			MySqlParameter[] options = { new MySqlParameter( "@requireEdit", step.RequireEdit ), new MySqlParameter( "@prompt", step.PromptWorkLogEntry ),
				new MySqlParameter( "@require", step.RequireWorkLogEntry ), new MySqlParameter( "@estimate", step.UpdateTimeEstimate ) };
			if( step.WorkflowStepId == 0 )
			{
				step.WorkflowStepId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO WorkflowSteps (WorkflowId, StepName, StepOrder, RequireEdit, PromptWorkLogEntry, RequireWorkLogEntry, UpdateTimeEstimate) VALUES (@workflowId, @name, @order, @requireEdit, @prompt, @require, @estimate); SELECT LAST_INSERT_ID();",
					new[] { new MySqlParameter( "@workflowId", step.WorkflowId ), name, order }.Concat( options ).ToArray() ) );
			}
			else
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE WorkflowSteps SET StepName = @name, StepOrder = @order, RequireEdit = @requireEdit, PromptWorkLogEntry = @prompt, RequireWorkLogEntry = @require, UpdateTimeEstimate = @estimate WHERE WorkflowStepId = @id",
					new[] { name, order, new MySqlParameter( "@id", step.WorkflowStepId ) }.Concat( options ).ToArray() );
			}
		}

		/// <summary>
		/// Deletes a step; the steps after it move up one place, so the orders stay 1 to N.
		/// </summary>
		public void Delete( int workflowStepId )
		{
			WorkflowStep step = GetByWorkflowStepId( workflowStepId );
			if( step == null )
			{
				return;
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM WorkflowSteps WHERE WorkflowStepId = @id; UPDATE WorkflowSteps SET StepOrder = StepOrder - 1 WHERE WorkflowId = @workflowId AND StepOrder > @order",
				new MySqlParameter( "@id", workflowStepId ),
				new MySqlParameter( "@workflowId", step.WorkflowId ),
				new MySqlParameter( "@order", step.StepOrder ) );
		}

		public void MoveUp( int workflowStepId )
		{
			Move( workflowStepId, -1 );
		}

		public void MoveDown( int workflowStepId )
		{
			Move( workflowStepId, 1 );
		}

		/// <summary>
		/// Swaps a step with its neighbour in its workflow; the first does not move up and the
		/// last does not move down.
		/// </summary>
		private void Move( int workflowStepId, int offset )
		{
			WorkflowStep moved = GetByWorkflowStepId( workflowStepId );
			if( moved == null )
			{
				return;
			}
			Workflow workflow = new Workflows().GetEntireWorkflow( moved.WorkflowId );
			WorkflowStepCollection steps = workflow.WorkflowSteps;
			int index = steps.FindIndex( step => step.WorkflowStepId == workflowStepId );
			int other = index + offset;
			if( other < 0 || other >= steps.Count )
			{
				return;
			}
			steps[index] = steps[other];
			steps[other] = moved;
			// The orders are written out again as 1 to N.
			for( int i = 0; i < steps.Count; i++ )
			{
				steps[i].StepOrder = i + 1;
				Save( steps[i] );
			}
		}

		public WorkflowStep GetWorkflowStepById( int workflowStepId )
		{
			return GetByWorkflowStepId( workflowStepId );
		}
	}
}
