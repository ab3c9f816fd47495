using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class Workflows
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT WorkflowId, ItemType, WorkflowName, WorkflowDescription FROM Workflows ORDER BY ItemType, WorkflowId" );
		}

		/// <summary>
		/// The workflow with all its steps, or null when there is none with this id.
		/// </summary>
		public Workflow GetEntireWorkflow( int workflowId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT WorkflowId, ItemType, WorkflowName, WorkflowDescription FROM Workflows WHERE WorkflowId = @id; SELECT * FROM WorkflowSteps WHERE WorkflowId = @id ORDER BY StepOrder", new MySqlParameter( "@id", workflowId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Workflow workflow = new Workflow();
				workflow.WorkflowId = ( int )row["WorkflowId"];
				workflow.ItemType = ( ItemTypes )( int )row["ItemType"];
				workflow.WorkflowName = ( string )row["WorkflowName"];
				workflow.WorkflowDescription = row["WorkflowDescription"] as string;
				foreach( DataRow stepRow in ds.Tables[1].Rows )
				{
					workflow.WorkflowSteps.Add( WorkflowSteps.FromDataRow( stepRow ) );
				}
				return workflow;
			}
		}

		/// <summary>
		/// The first workflow of an item kind, or 0 when it has none.
		/// </summary>
		public int GetFirstWorkflowId( ItemTypes itemType )
		{
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT MIN(WorkflowId) FROM Workflows WHERE ItemType = @itemType", new MySqlParameter( "@itemType", ( int )itemType ) );
			return id == null ? 0 : Convert.ToInt32( id );
		}

		/// <summary>
		/// Adds a new workflow (WorkflowId 0) or updates a stored one; its steps are saved on
		/// their own.
		/// </summary>
		public void Save( Workflow workflow )
		{
			MySqlParameter name = new MySqlParameter( "@name", workflow.WorkflowName );
			MySqlParameter description = new MySqlParameter( "@description", workflow.WorkflowDescription );
			if( workflow.WorkflowId == 0 )
			{
				workflow.WorkflowId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Workflows (ItemType, WorkflowName, WorkflowDescription) VALUES (@itemType, @name, @description); SELECT LAST_INSERT_ID();",
					new MySqlParameter( "@itemType", ( int )workflow.ItemType ), name, description ) );
			}
			else
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Workflows SET WorkflowName = @name, WorkflowDescription = @description WHERE WorkflowId = @id",
					name, description, new MySqlParameter( "@id", workflow.WorkflowId ) );
			}
		}

		/// <summary>
		/// Deletes the workflow with its steps.
		/// </summary>
		public void Delete( int workflowId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM WorkflowSteps WHERE WorkflowId = @id; DELETE FROM Workflows WHERE WorkflowId = @id", new MySqlParameter( "@id", workflowId ) );
		}

		/// <summary>
		/// The steps an item in the step may move to: every step of its workflow.
		/// </summary>
		public static WorkflowStepCollection GetAllowedSteps( Workflow workflow, User user, WorkflowStep currentStep )
		{
			return GetAllowedSteps( workflow, user, currentStep, true );
		}

		public static WorkflowStepCollection GetAllowedSteps( Workflow workflow, User user, WorkflowStep currentStep, bool includeCurrent )
		{
			WorkflowStepCollection steps = new WorkflowStepCollection();
			if( workflow == null ) return steps;
			foreach( WorkflowStep step in workflow.WorkflowSteps )
			{
				if( includeCurrent || currentStep == null || step.WorkflowStepId != currentStep.WorkflowStepId ) steps.Add( step );
			}
			return steps;
		}

		/// <summary>
		/// Checks that the item can be moved in its workflow together with the items checked
		/// before it: it must be at a step, of the same workflow as theirs (workflow, read from the
		/// first item's step).
		/// </summary>
		public static void CheckMultiEditWorkflowStep( OnTimeItem item, User user, ref Workflow workflow )
		{
			WorkflowStep step = new WorkflowSteps().GetWorkflowStepById( item.WorkflowStepId );
			if( step == null || workflow != null && workflow.WorkflowId != step.WorkflowId )
			{
				throw new Exceptions.WorkflowStepException( Telrino.Common.Utilities.Utils.GetResourceManager().GetString( "multiEditWorkflowException" ) );
			}
			if( workflow == null )
			{
				workflow = new Workflows().GetEntireWorkflow( step.WorkflowId );
			}
		}
	}
}
