using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Edits an item (BaseAddEditItemForm.GetEditItemForm): its name and description with
	/// FullEdit, and its workflow step among the steps allowed from the step it is at. OK saves it
	/// and tells the main tabs.
	/// </summary>
	public class ItemEditForm : BaseAddEditItemForm
	{
		private readonly TextBox nameTextBox = new TextBox();
		private readonly TextBox descriptionTextBox = new TextBox();
		private readonly ComboBox workflowStepComboBox = new ComboBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();
		private OnTimeItem _item;

		public ItemEditForm()
		{
			nameTextBox.SetBounds( 8, 8, 544, 20 );
			descriptionTextBox.SetBounds( 8, 34, 544, 240 );
			descriptionTextBox.Multiline = true;
			descriptionTextBox.ScrollBars = ScrollBars.Vertical;
			workflowStepComboBox.SetBounds( 8, 282, 250, 21 );
			workflowStepComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			workflowStepComboBox.DisplayMember = "StepName";
			okButton.SetBounds( 396, 282, 75, 23 );
			okButton.Text = "res_okButton";
			okButton.Click += okButton_Click;
			cancelButton.SetBounds( 477, 282, 75, 23 );
			cancelButton.Text = "res_cancelButton";
			cancelButton.Click += delegate { Close(); };
			Controls.AddRange( new Control[] { nameTextBox, descriptionTextBox, workflowStepComboBox, okButton, cancelButton } );
			CancelButton = cancelButton;
			ClientSize = new Size( 560, 313 );
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			GlobalSettings gs = GlobalSettings.Get();
			Utils.LocalizeControls( this, Utils.GetResourceManager(), "res_", gs.ItemTypeReplacementStrings );
			_item = OnTimeItems.GetOnTimeItems( ItemType ).GetByItemId( ItemId );
			Text = gs.GetItemReplacementString( ItemType ) + ": " + _item.Name;
			nameTextBox.Text = _item.Name;
			descriptionTextBox.Text = _item.Description;
			nameTextBox.ReadOnly = descriptionTextBox.ReadOnly = !FullEdit;
			WorkflowStep step = new WorkflowSteps().GetWorkflowStepById( DefaultWorkflowStepId );
			if( step != null )
			{
				foreach( WorkflowStep allowed in Workflows.GetAllowedSteps( new Workflows().GetEntireWorkflow( step.WorkflowId ), ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ), step ) )
				{
					workflowStepComboBox.Items.Add( allowed );
					if( allowed.WorkflowStepId == step.WorkflowStepId )
					{
						workflowStepComboBox.SelectedItem = allowed;
					}
				}
			}
			workflowStepComboBox.Enabled = workflowStepComboBox.Items.Count > 1;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			_item.Name = nameTextBox.Text;
			_item.Description = descriptionTextBox.Text;
			if( workflowStepComboBox.SelectedItem != null )
			{
				_item.WorkflowStepId = ( ( WorkflowStep )workflowStepComboBox.SelectedItem ).WorkflowStepId;
			}
			OnTimeItems.GetOnTimeItems( ItemType ).UpdateItem( _item );
			OnItemUpdated( this, new ItemUpdatedEventArgs { ItemType = ItemType } );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
