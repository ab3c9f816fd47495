/*
 * Dialog that creates or edits a field template and chooses which fields it includes. OnLoad
 * either starts a new template for TemplateItemType or loads the one of TemplateId. It then lists
 * every field of that item type and checks the ones the template already has. OK stores the
 * template, replaces its whole detail set with one row per checked field, and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds a field template for TemplateItemType, or edits the one of TemplateId: its name,
	/// description and the fields it shows.
	/// </summary>
	public class AddEditFieldTemplateForm : BaseForm
	{
		private Label nameLabel;
		private TextBox nameTextBox;
		private Label descriptionLabel;
		private TextBox descriptionTextBox;
		private Label fieldsLabel;
		private CheckedListBox fieldsCheckedListBox;
		private Button okButton;
		private Button cancelButton;

		private FieldTemplate _fieldTemplate;
		/// <summary>
		/// Entry i holds the FieldId of list item i; OK relies on this parallel order to map
		/// checked indices back to fields.
		/// </summary>
		private readonly List<int> _fieldIds = new List<int>();

		public AddEditFieldTemplateForm()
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
			this.fieldsLabel = new Label();
			this.fieldsCheckedListBox = new CheckedListBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.Location = new System.Drawing.Point( 8, 12 );
			this.nameLabel.Size = new System.Drawing.Size( 100, 16 );
			this.nameLabel.Text = "res_manageFields_Column_Name";
			this.nameTextBox.Location = new System.Drawing.Point( 112, 8 );
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size( 220, 20 );
			this.nameTextBox.TabIndex = 0;
			this.descriptionLabel.Location = new System.Drawing.Point( 8, 40 );
			this.descriptionLabel.Size = new System.Drawing.Size( 100, 16 );
			this.descriptionLabel.Text = "res_manageFields_Column_Description";
			this.descriptionTextBox.Location = new System.Drawing.Point( 112, 36 );
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size( 220, 20 );
			this.descriptionTextBox.TabIndex = 1;
			this.fieldsLabel.Location = new System.Drawing.Point( 8, 68 );
			this.fieldsLabel.Size = new System.Drawing.Size( 100, 16 );
			this.fieldsLabel.Text = "res_addEditFieldTemplate_Fields";
			this.fieldsCheckedListBox.CheckOnClick = true;
			this.fieldsCheckedListBox.Location = new System.Drawing.Point( 112, 64 );
			this.fieldsCheckedListBox.Name = "fieldsCheckedListBox";
			this.fieldsCheckedListBox.Size = new System.Drawing.Size( 220, 160 );
			this.fieldsCheckedListBox.TabIndex = 2;
			this.okButton.Location = new System.Drawing.Point( 176, 232 );
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 3;
			this.okButton.Text = "res_ok_Button";
			this.okButton.Click += new EventHandler( this.okButton_Click );
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point( 257, 232 );
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "res_cancel_Button";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size( 340, 264 );
			this.Controls.AddRange( new Control[] { this.nameLabel, this.nameTextBox, this.descriptionLabel, this.descriptionTextBox, this.fieldsLabel, this.fieldsCheckedListBox, this.okButton, this.cancelButton } );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditFieldTemplateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditFieldTemplate_Form";
			this.ResumeLayout( false );
		}

		public ItemTypes TemplateItemType { get; set; }

		/// <summary>
		/// 0 adds a new template; any other value is the template to edit.
		/// </summary>
		public int TemplateId { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			List<int> shown = new List<int>();
			if( TemplateId == 0 )
			{
				_fieldTemplate = new FieldTemplate();
				_fieldTemplate.ItemType = TemplateItemType;
			}
			else
			{
				_fieldTemplate = new FieldTemplates().GetByFieldTemplateId( TemplateId );
				nameTextBox.Text = _fieldTemplate.Name;
				descriptionTextBox.Text = _fieldTemplate.Description;
				foreach( FieldTemplateDetail detail in _fieldTemplate.CopyDetails() )
				{
					shown.Add( detail.FieldId );
				}
			}
			// The item-type enum is converted to FieldRecordTypes by its numeric value, so the two
			// enums must share values.
			using( DataSet ds = new Fields().GetByRecordType( ( FieldRecordTypes )( int )_fieldTemplate.ItemType ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					int fieldId = ( int )row["FieldId"];
					_fieldIds.Add( fieldId );
					fieldsCheckedListBox.Items.Add( row["FieldLabel"].ToString(), shown.Contains( fieldId ) );
				}
			}
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			if( nameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( this, _rm.GetString( "addEditFieldTemplate_Error_NoName" ), _rm.GetString( "error_Header" ) );
				return;
			}
			_fieldTemplate.Name = nameTextBox.Text;
			_fieldTemplate.Description = descriptionTextBox.Text;
			FieldTemplates fieldTemplates = new FieldTemplates();
			FieldTemplateDetails fieldTemplateDetails = new FieldTemplateDetails();
			if( _fieldTemplate.FieldTemplateId == 0 )
			{
				// After AddFieldTemplate, FieldTemplateId must hold the new id, since the detail
				// rows below are keyed by it.
				fieldTemplates.AddFieldTemplate( _fieldTemplate );
			}
			else
			{
				fieldTemplates.UpdateFieldTemplate( _fieldTemplate );
				// Old details are deleted and then re-added from the checks, so unchecking a field
				// removes it from the template.
				fieldTemplateDetails.DeleteByFieldTemplateId( _fieldTemplate.FieldTemplateId );
			}
			foreach( int index in fieldsCheckedListBox.CheckedIndices )
			{
				FieldTemplateDetail detail = new FieldTemplateDetail();
				detail.FieldTemplateId = _fieldTemplate.FieldTemplateId;
				detail.FieldId = _fieldIds[index];
				fieldTemplateDetails.AddFieldTemplateDetail( detail );
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
