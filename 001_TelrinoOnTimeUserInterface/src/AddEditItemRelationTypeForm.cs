/*
 * Dialog that creates or edits an item relation type's name and its parent and child descriptions.
 * OnLoad fills the boxes when ItemRelationTypeId resolves. Save re-reads the record, or makes a
 * new one with the caller's DisplayOrder, and writes it through ItemRelationTypes.Save. It then
 * copies the resulting id back into ItemRelationTypeId for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds an item relation type (ItemRelationTypeId 0, placed at DisplayOrder) or edits one:
	/// its name and the descriptions of its parent and child ends. It is saved on Save.
	/// </summary>
	public sealed class AddEditItemRelationTypeForm : BaseForm
	{
		private Label nameLabel;
		private Label parentDescriptionLabel;
		private Label childDescriptionLabel;
		private TextBox nameTextBox;
		private TextBox parentDescriptionTextBox;
		private TextBox childDescriptionTextBox;
		private Button saveButton;
		private Button cancelButton;

		private readonly ItemRelationTypes _itemRelationTypes = new ItemRelationTypes();

		public AddEditItemRelationTypeForm()
		{
			InitializeComponent();
		}

		public int ItemRelationTypeId { get; set; }
		/// <summary>
		/// Used only for a new type; an existing type keeps its stored order.
		/// </summary>
		public int DisplayOrder { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ItemRelationType itemRelationType = ItemRelationTypeId == 0 ? null : _itemRelationTypes.GetByItemRelationTypeId(ItemRelationTypeId);
			if(itemRelationType != null)
			{
				nameTextBox.Text = itemRelationType.Name;
				parentDescriptionTextBox.Text = itemRelationType.ParentDescription;
				childDescriptionTextBox.Text = itemRelationType.ChildDescription;
			}
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			if(nameTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, _rm.GetString("addEditItemRelationType_Error_NameRequired"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			// Re-read here rather than kept from OnLoad, so an id that no longer resolves is saved
			// as a new type.
			ItemRelationType itemRelationType = ItemRelationTypeId == 0 ? null : _itemRelationTypes.GetByItemRelationTypeId(ItemRelationTypeId);
			if(itemRelationType == null)
			{
				itemRelationType = new ItemRelationType();
				itemRelationType.DisplayOrder = DisplayOrder;
			}
			itemRelationType.Name = nameTextBox.Text;
			itemRelationType.ParentDescription = parentDescriptionTextBox.Text;
			itemRelationType.ChildDescription = childDescriptionTextBox.Text;
			_itemRelationTypes.Save(itemRelationType);
			// Copied back so that, after OK, the caller can read the id of the type just stored,
			// including a newly created one.
			ItemRelationTypeId = itemRelationType.ItemRelationTypeId;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.parentDescriptionLabel = new Label();
			this.childDescriptionLabel = new Label();
			this.nameTextBox = new TextBox();
			this.parentDescriptionTextBox = new TextBox();
			this.childDescriptionTextBox = new TextBox();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.SetBounds(8, 11, 90, 18);
			this.nameLabel.Text = "res_manageRelationTypes_NameColumn";
			this.nameTextBox.SetBounds(104, 8, 200, 20);
			this.nameTextBox.Name = "nameTextBox";
			this.parentDescriptionLabel.SetBounds(8, 37, 90, 18);
			this.parentDescriptionLabel.Text = "res_manageRelationTypes_ParentColumn";
			this.parentDescriptionTextBox.SetBounds(104, 34, 200, 20);
			this.parentDescriptionTextBox.Name = "parentDescriptionTextBox";
			this.childDescriptionLabel.SetBounds(8, 63, 90, 18);
			this.childDescriptionLabel.Text = "res_manageRelationTypes_ChildColumn";
			this.childDescriptionTextBox.SetBounds(104, 60, 200, 20);
			this.childDescriptionTextBox.Name = "childDescriptionTextBox";
			this.saveButton.SetBounds(148, 94, 75, 23);
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = "res_saveButton";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.cancelButton.SetBounds(229, 94, 75, 23);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.AcceptButton = this.saveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(312, 125);
			this.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.parentDescriptionLabel, this.parentDescriptionTextBox, this.childDescriptionLabel, this.childDescriptionTextBox, this.saveButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditItemRelationTypeForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditItemRelationType_Title";
			this.ResumeLayout(false);
		}
	}
}
