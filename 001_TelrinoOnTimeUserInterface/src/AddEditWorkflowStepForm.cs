/*
 * Edits a workflow step's name and its flags. OnLoad settles which step is edited, either handed
 * over, loaded by id or created new, and copies its values into the controls. Ticking the work-log
 * prompt enables the two boxes that depend on it, and unticking it clears them. OK rejects a blank
 * name, writes the controls and WorkflowStepOrder onto the step, saves it through WorkflowSteps
 * and closes.
 */
using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds or edits the name of a workflow step and what moving an item into it asks (an edit,
	/// a work log entry offered or required, the time estimate updated). The step is either
	/// handed over (WorkflowStep, with its place in WorkflowStepOrder), read by
	/// WorkflowStepToEditId, or a new step at the end of the first workflow of
	/// SelectedWorkflowStepType.
	/// </summary>
	public class AddEditWorkflowStepForm : BaseForm
	{
		private Label stepNameLabel;
		private TextBox stepNameTextBox;
		private CheckBox requireEditCheckBox;
		private CheckBox promptWorkLogEntryCheckBox;
		private CheckBox requireWorkLogEntryCheckBox;
		private CheckBox updateTimeEstimateCheckBox;
		private Button okButton;
		private Button cancelButton;

		public AddEditWorkflowStepForm()
		{
			InitializeComponent();
			LocalizeControl( this );
		}

		private void InitializeComponent()
		{
			this.stepNameLabel = new Label();
			this.stepNameTextBox = new TextBox();
			this.requireEditCheckBox = new CheckBox { Name = "requireEditCheckBox", Text = "res_addEditWorkflowStep_RequireEdit", Location = new System.Drawing.Point( 112, 34 ), Size = new System.Drawing.Size( 220, 20 ) };
			this.promptWorkLogEntryCheckBox = new CheckBox { Name = "promptWorkLogEntryCheckBox", Text = "res_addEditWorkflowStep_PromptWorkLogEntry", Location = new System.Drawing.Point( 112, 56 ), Size = new System.Drawing.Size( 220, 20 ) };
			this.requireWorkLogEntryCheckBox = new CheckBox { Name = "requireWorkLogEntryCheckBox", Text = "res_addEditWorkflowStep_RequireWorkLogEntry", Location = new System.Drawing.Point( 128, 78 ), Size = new System.Drawing.Size( 204, 20 ), Enabled = false };
			this.updateTimeEstimateCheckBox = new CheckBox { Name = "updateTimeEstimateCheckBox", Text = "res_addEditWorkflowStep_UpdateTimeEstimate", Location = new System.Drawing.Point( 128, 100 ), Size = new System.Drawing.Size( 204, 20 ), Enabled = false };
			// The work log entry is required and the estimate updated only where one is asked for.
			this.promptWorkLogEntryCheckBox.CheckedChanged += delegate
			{
				this.requireWorkLogEntryCheckBox.Enabled = this.updateTimeEstimateCheckBox.Enabled = this.promptWorkLogEntryCheckBox.Checked;
				if( !this.promptWorkLogEntryCheckBox.Checked ) this.requireWorkLogEntryCheckBox.Checked = this.updateTimeEstimateCheckBox.Checked = false;
			};
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.stepNameLabel.Location = new System.Drawing.Point( 8, 12 );
			this.stepNameLabel.Size = new System.Drawing.Size( 100, 16 );
			this.stepNameLabel.Text = "res_workflowStepColumnName";
			this.stepNameTextBox.Location = new System.Drawing.Point( 112, 8 );
			this.stepNameTextBox.Name = "stepNameTextBox";
			this.stepNameTextBox.Size = new System.Drawing.Size( 220, 20 );
			this.stepNameTextBox.TabIndex = 0;
			this.okButton.Location = new System.Drawing.Point( 176, 128 );
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "res_ok_Button";
			this.okButton.Click += new EventHandler( this.okButton_Click );
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point( 257, 128 );
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "res_cancel_Button";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size( 340, 160 );
			this.Controls.AddRange( new Control[] { this.stepNameLabel, this.stepNameTextBox, this.requireEditCheckBox, this.promptWorkLogEntryCheckBox, this.requireWorkLogEntryCheckBox, this.updateTimeEstimateCheckBox, this.okButton, this.cancelButton } );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditWorkflowStepForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_manageWorkflow_Form";
			this.ResumeLayout( false );
		}

		public WorkflowStep WorkflowStep { get; set; }
		public int WorkflowStepOrder { get; set; }
		public Workflow Workflow { get; set; }
		public ItemTypes ItemType { get; set; }
		public int WorkflowStepToEditId { get; set; }
		public WorkflowStepTypes SelectedWorkflowStepType { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// A step handed in wins; otherwise a non-zero WorkflowStepToEditId loads that step,
			// and otherwise a new step is created.
			if( WorkflowStep == null && WorkflowStepToEditId != 0 )
			{
				WorkflowStep = new WorkflowSteps().GetByWorkflowStepId( WorkflowStepToEditId );
				WorkflowStepOrder = WorkflowStep.StepOrder;
			}
			else if( WorkflowStep == null )
			{
				Workflows workflows = new Workflows();
				// The step type is cast to ItemTypes to find the first workflow of that kind.
				Workflow = workflows.GetEntireWorkflow( workflows.GetFirstWorkflowId( ( ItemTypes )SelectedWorkflowStepType ) );
				WorkflowStep = new WorkflowStep();
				WorkflowStep.WorkflowId = Workflow.WorkflowId;
				// The new step goes last: a workflow with 4 steps gives order 5.
				WorkflowStepOrder = Workflow.WorkflowSteps.Count + 1;
			}
			stepNameTextBox.Text = WorkflowStep.StepName;
			requireEditCheckBox.Checked = WorkflowStep.RequireEdit;
			// The prompt box is set before the two boxes that depend on it, so when it is ticked
			// its handler enables them first.
			promptWorkLogEntryCheckBox.Checked = WorkflowStep.PromptWorkLogEntry;
			requireWorkLogEntryCheckBox.Checked = WorkflowStep.RequireWorkLogEntry;
			updateTimeEstimateCheckBox.Checked = WorkflowStep.UpdateTimeEstimate;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			if( stepNameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( this, _rm.GetString( "addEditWorkflowStep_Error_NoName" ), _rm.GetString( "error_Header" ) );
				return;
			}
			WorkflowStep.StepName = stepNameTextBox.Text;
			// The order is taken from WorkflowStepOrder, not from the step itself, so a step that
			// was handed in gets the order the caller set.
			WorkflowStep.StepOrder = WorkflowStepOrder;
			WorkflowStep.RequireEdit = requireEditCheckBox.Checked;
			WorkflowStep.PromptWorkLogEntry = promptWorkLogEntryCheckBox.Checked;
			WorkflowStep.RequireWorkLogEntry = requireWorkLogEntryCheckBox.Checked;
			WorkflowStep.UpdateTimeEstimate = updateTimeEstimateCheckBox.Checked;
			new WorkflowSteps().Save( WorkflowStep );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
