/*
 * Edits the name and description of a caller-supplied Workflow. OnLoad shows its values. OK
 * rejects a blank name, copies the text back onto the same object, saves it through Workflows and
 * closes the dialog.
 */
using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds or edits a workflow's name and description. Set Workflow before showing the dialog:
	/// a new one (WorkflowId 0) with its ItemType is added, a stored one is updated.
	/// </summary>
	public class AddEditWorkflowForm : BaseForm
	{
		private Label nameLabel;
		private TextBox nameTextBox;
		private Label descriptionLabel;
		private TextBox descriptionTextBox;
		private Button okButton;
		private Button cancelButton;

		public AddEditWorkflowForm()
		{
			InitializeComponent();
			LocalizeControl( this );
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.descriptionLabel = new Label();
			this.descriptionTextBox = new TextBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.Location = new System.Drawing.Point( 8, 12 );
			this.nameLabel.Size = new System.Drawing.Size( 100, 16 );
			this.nameLabel.Text = "res_workflowNameColumnName";
			this.nameTextBox.Location = new System.Drawing.Point( 112, 8 );
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size( 220, 20 );
			this.nameTextBox.TabIndex = 0;
			this.descriptionLabel.Location = new System.Drawing.Point( 8, 40 );
			this.descriptionLabel.Size = new System.Drawing.Size( 100, 16 );
			this.descriptionLabel.Text = "res_workflowDescriptionColumnName";
			this.descriptionTextBox.Location = new System.Drawing.Point( 112, 36 );
			this.descriptionTextBox.Multiline = true;
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size( 220, 60 );
			this.descriptionTextBox.TabIndex = 1;
			this.okButton.Location = new System.Drawing.Point( 176, 104 );
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "res_ok_Button";
			this.okButton.Click += new EventHandler( this.okButton_Click );
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point( 257, 104 );
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "res_cancel_Button";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size( 340, 136 );
			this.Controls.AddRange( new Control[] { this.nameLabel, this.nameTextBox, this.descriptionLabel, this.descriptionTextBox, this.okButton, this.cancelButton } );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditWorkflowForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_manageWorkflowForm_Title";
			this.ResumeLayout( false );
		}

		public Workflow Workflow { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			nameTextBox.Text = Workflow.WorkflowName;
			descriptionTextBox.Text = Workflow.WorkflowDescription;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			// A whitespace-only name is rejected and the dialog stays open; a valid name is saved
			// untrimmed.
			if( nameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( this, _rm.GetString( "addEditWorkflow_Error_NoName" ), _rm.GetString( "error_Header" ) );
				return;
			}
			Workflow.WorkflowName = nameTextBox.Text;
			Workflow.WorkflowDescription = descriptionTextBox.Text;
			new Workflows().Save( Workflow );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
