/*
 * Drives the workflow forms and the WorkflowSteps data layer against a fresh test database, which
 * starts with a Default workflow whose steps are New, In progress and Done. Each test changes
 * workflows or steps, then reopens the form or queries the database to check that names, order and
 * step numbers were stored. Answer registers a dialog handler that fills a text box and clicks OK,
 * then clicks the button that opens the dialog. Open and Select pump messages so load and
 * selection handlers have run before the next step.
 */
using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class WorkflowFormsTests
	{
		/// <summary>
		/// Returns the same form, typed, so it can sit in a using statement.
		/// </summary>
		private static T Open<T>( T form ) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Select( ListView list, int index )
		{
			list.Items[index].Selected = true;
			Application.DoEvents();
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		private static void Answer<T>( string textBox, string text, Form form, string button ) where T : Form
		{
			// The handler is registered before the click because the dialog opens from within that
			// click.
			FormDriver.AnswerDialog<T>( f => { FormDriver.Field<TextBox>( f, textBox ).Text = text; Click( f, "okButton" ); }, () => Click( form, button ) );
		}

		private static string[] Texts( ListView list, int column = 0 )
		{
			string[] texts = new string[list.Items.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				// Column 0 is the item text; a column past the row's subitems throws.
				texts[i] = list.Items[i].SubItems[column].Text;
			}
			return texts;
		}

		[Fact]
		public void ManagesWorkflowsAndTheirStepsThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageWorkflowForm form = Open( new ManageWorkflowForm() ) )
				{
					ListView workflows = FormDriver.Field<ListView>( form, "defectworkflowListView" );
					ListView steps = FormDriver.Field<ListView>( form, "defectworkflowStepsListView" );
					Assert.Equal( new[] { "Default" }, Texts( workflows ) );
					Select( workflows, 0 );
					Assert.Equal( new[] { "New", "In progress", "Done" }, Texts( steps ) );

					// The new step is appended after the last one.
					Answer<AddEditWorkflowStepForm>( "stepNameTextBox", "Verified", form, "addDefectWorkflowStepButton" );
					Assert.Equal( new[] { "New", "In progress", "Done", "Verified" }, Texts( steps ) );
					Select( steps, 3 );
					Click( form, "defectWorkflowStepMoveUpButton" );
					// Moving index 3 up swaps it with Done, and the moved step stays selected.
					Assert.Equal( new[] { "New", "In progress", "Verified", "Done" }, Texts( steps ) );
					Assert.True( steps.Items[2].Selected );
					Select( steps, 1 );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteDefectWorkflowStepButton" ) ) );
					Assert.Equal( new[] { "New", "Verified", "Done" }, Texts( steps ) );
					// After In progress is deleted, the second column renumbers 1, 2, 3 with no
					// gap.
					Assert.Equal( new[] { "1", "2", "3" }, Texts( steps, 1 ) );

					// The copy is added second and selected, and it has the same three steps.
					Click( form, "copyDefectWorkflowButton" );
					Assert.Equal( 2, workflows.Items.Count );
					Assert.True( workflows.Items[1].Selected );
					Assert.Equal( new[] { "New", "Verified", "Done" }, Texts( steps ) );
					Answer<AddEditWorkflowForm>( "nameTextBox", "Triage", form, "editDefectWorkflowButton" );
					Assert.Equal( new[] { "Default", "Triage" }, Texts( workflows ) );

					Answer<AddEditWorkflowForm>( "nameTextBox", "Hotfix", form, "addDefectWorkflowButton" );
					Assert.Equal( new[] { "Default", "Triage", "Hotfix" }, Texts( workflows ) );
					// The workflow just added is the one deleted, so adding a workflow also
					// selected it.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteDefectWorkflowButton" ) ) );
					Assert.Equal( new[] { "Default", "Triage" }, Texts( workflows ) );
				}

				using( ManageWorkflowForm form = Open( new ManageWorkflowForm() ) )
				{
					ListView workflows = FormDriver.Field<ListView>( form, "defectworkflowListView" );
					Assert.Equal( new[] { "Default", "Triage" }, Texts( workflows ) );
					Select( workflows, 1 );
					Assert.Equal( new[] { "New", "Verified", "Done" }, Texts( FormDriver.Field<ListView>( form, "defectworkflowStepsListView" ) ) );
				}
				// No step is left whose workflow is gone, so deleting Hotfix also removed its
				// steps. COUNT(*) comes back as a long, hence 0L.
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM WorkflowSteps s LEFT JOIN Workflows w ON w.WorkflowId = s.WorkflowId WHERE w.WorkflowId IS NULL" ).Rows[0][0] );
			}
		}

		/// <summary>
		/// The older editor shows step numbers in column 0 and names in column 1, the reverse of
		/// the newer form.
		/// </summary>
		[Fact]
		public void ManagesTheStepsOfTheFirstWorkflowOfEachKindThroughTheOlderStepEditor()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageWorkflowStepsForm form = Open( new ManageWorkflowStepsForm() ) )
				{
					ListView steps = FormDriver.Field<ListView>( form, "featureStepsListView" );
					// The step type is set before the add button is clicked.
					form.SelectedWorkflowStepType = WorkflowStepTypes.Feature;
					Answer<AddEditWorkflowStepForm>( "stepNameTextBox", "Released", form, "featureAddNewStepButton" );
					Assert.Equal( new[] { "New", "In progress", "Done", "Released" }, Texts( steps, 1 ) );
					Assert.Equal( new[] { "1", "2", "3", "4" }, Texts( steps ) );
					Select( steps, 0 );
					Answer<AddEditWorkflowStepForm>( "stepNameTextBox", "Proposed", form, "featureEditStepButton" );
					Select( steps, 3 );
					// After the edit the steps are Proposed, In progress, Done, Released. Moving
					// Released up and then deleting In progress leaves Proposed, Released, Done.
					Click( form, "featureMoveUpButton" );
					Select( steps, 1 );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "featureDeleteStepButton" ) ) );
					Assert.Equal( new[] { "Proposed", "Released", "Done" }, Texts( steps, 1 ) );
				}
				using( ManageWorkflowStepsForm form = Open( new ManageWorkflowStepsForm() ) )
				{
					Assert.Equal( new[] { "Proposed", "Released", "Done" }, Texts( FormDriver.Field<ListView>( form, "featureStepsListView" ), 1 ) );
					// The defect steps are untouched, so the feature edits stayed in the feature
					// workflow.
					Assert.Equal( new[] { "New", "In progress", "Done" }, Texts( FormDriver.Field<ListView>( form, "defectStepsListView" ), 1 ) );
				}
			}
		}

		[Fact]
		public void RefusesAWorkflowOrStepWithoutAName()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( AddEditWorkflowForm form = Open( new AddEditWorkflowForm { Workflow = new Workflow { ItemType = ItemTypes.Task } } ) )
				{
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
					// DialogResult stays None, so the form stays open after the message.
					Assert.Equal( DialogResult.None, form.DialogResult );
				}
				using( AddEditWorkflowStepForm form = Open( new AddEditWorkflowStepForm { WorkflowStepToEditId = 1 } ) )
				{
					// A name that is only a space counts as no name.
					FormDriver.Field<TextBox>( form, "stepNameTextBox" ).Text = " ";
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
				}
				// Four workflows and step 1 still named New show that neither refusal wrote to the
				// database.
				Assert.Equal( 4L, db.Query( "SELECT COUNT(*) FROM Workflows" ).Rows[0][0] );
				Assert.Equal( "New", db.Query( "SELECT StepName FROM WorkflowSteps WHERE WorkflowStepId = 1" ).Rows[0][0] );
			}
		}

		[Fact]
		public void StepsStayNumberedOneToNWhenMovedOrDeleted()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				WorkflowSteps workflowSteps = new WorkflowSteps();
				// The rows are read once, before any change, so rows[0], rows[1] and rows[2] keep
				// the ids of New, In progress and Done while the order shifts.
				DataRowCollection rows = workflowSteps.GetByWorkflowStepType( WorkflowStepTypes.Defect ).Tables[0].Rows;
				workflowSteps.MoveUp( ( int )rows[0]["WorkflowStepId"] );
				workflowSteps.MoveDown( ( int )rows[2]["WorkflowStepId"] );
				// Deleting New leaves two steps, which must be renumbered 1 and 2. Moving In
				// progress down then puts Done first.
				workflowSteps.Delete( ( int )rows[0]["WorkflowStepId"] );
				workflowSteps.MoveDown( ( int )rows[1]["WorkflowStepId"] );
				DataRowCollection after = workflowSteps.GetByWorkflowStepType( WorkflowStepTypes.Defect ).Tables[0].Rows;
				// Step is compared with boxed ints, so the column must read back as int for these
				// to be equal.
				Assert.Equal( new object[] { "Done", 1, "In progress", 2 }, new[] { after[0]["Name"], after[0]["Step"], after[1]["Name"], after[1]["Step"] } );
			}
		}
	}
}
