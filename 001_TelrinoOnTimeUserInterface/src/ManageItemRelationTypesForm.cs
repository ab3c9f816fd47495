/*
 * A form that shows item relation types in display order and lets the user add, edit, delete and
 * reorder them, and choose the default copy relation type. On load it localizes its controls and
 * calls GetRelationTypes, which refills both the list view and the combo from one DataSet. The
 * add, edit, delete and move handlers write through _itemRelationTypes and then call
 * GetRelationTypes again, passing the id of the type to reselect. Each list item's Tag holds its
 * relation type id, which those handlers read back. RefreshButtons enables actions to match the
 * current selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Telrino.Common.Utilities;
using Telrino.WinControls;


namespace Telrino.OnTime.UserInterface
{
	public class ManageItemRelationTypesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView relationTypesListView;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button addRelationTypeButton;
		private System.Windows.Forms.Button editRelationTypeButton;
		private System.Windows.Forms.Button deleteRelationTypeButton;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel dropDownPanel;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader parentDescriptionColumnHeader;
		private System.Windows.Forms.ColumnHeader childDescriptionColumnHeader;
		private System.Windows.Forms.Button moveRelationUpButton;
		private System.Windows.Forms.Button moveRelationDownButton;
		private DataComboBox itemRelationTypesCombo;
		private System.Windows.Forms.GroupBox groupBox1;

		private System.Resources.ResourceManager _rm;
		/// <summary>
		/// Global settings loaded once at construction; they supply text replacement strings for
		/// localizing, and the combo handler writes the default copy relation id back to them.
		/// </summary>
		private OnTime.DataLayer.GlobalSettings _gs;
		private OnTime.DataLayer.ItemRelationTypes _itemRelationTypes;

		public ManageItemRelationTypesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_rm = Utils.GetResourceManager();
			_gs = OnTime.DataLayer.GlobalSettings.Get();
			_itemRelationTypes = new OnTime.DataLayer.ItemRelationTypes();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManageItemRelationTypesForm));
			this.relationTypesListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.parentDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.childDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.addRelationTypeButton = new System.Windows.Forms.Button();
			this.deleteRelationTypeButton = new System.Windows.Forms.Button();
			this.editRelationTypeButton = new System.Windows.Forms.Button();
			this.moveRelationUpButton = new System.Windows.Forms.Button();
			this.moveRelationDownButton = new System.Windows.Forms.Button();
			this.itemRelationTypesCombo = new Telrino.WinControls.DataComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dropDownPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonPanel.SuspendLayout();
			this.dropDownPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// relationTypesListView
			// 
			this.relationTypesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.nameColumnHeader,
																									 this.parentDescriptionColumnHeader,
																									 this.childDescriptionColumnHeader});
			this.relationTypesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.relationTypesListView.FullRowSelect = true;
			this.relationTypesListView.GridLines = true;
			this.relationTypesListView.HideSelection = false;
			this.relationTypesListView.Location = new System.Drawing.Point(3, 16);
			this.relationTypesListView.Name = "relationTypesListView";
			this.relationTypesListView.Size = new System.Drawing.Size(386, 162);
			this.relationTypesListView.TabIndex = 0;
			this.relationTypesListView.View = System.Windows.Forms.View.Details;
			this.relationTypesListView.DoubleClick += new System.EventHandler(this.relationTypesListView_DoubleClick);
			this.relationTypesListView.SelectedIndexChanged += new System.EventHandler(this.relationTypesListView_SelectedIndexChanged);
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "res_manageRelationTypes_NameColumn";
			this.nameColumnHeader.Width = 80;
			// 
			// parentDescriptionColumnHeader
			// 
			this.parentDescriptionColumnHeader.Text = "res_manageRelationTypes_ParentColumn";
			this.parentDescriptionColumnHeader.Width = 140;
			// 
			// childDescriptionColumnHeader
			// 
			this.childDescriptionColumnHeader.Text = "res_manageRelationTypes_ChildColumn";
			this.childDescriptionColumnHeader.Width = 156;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.addRelationTypeButton);
			this.buttonPanel.Controls.Add(this.deleteRelationTypeButton);
			this.buttonPanel.Controls.Add(this.editRelationTypeButton);
			this.buttonPanel.Controls.Add(this.moveRelationUpButton);
			this.buttonPanel.Controls.Add(this.moveRelationDownButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonPanel.Location = new System.Drawing.Point(392, 0);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(92, 221);
			this.buttonPanel.TabIndex = 1;
			// 
			// addRelationTypeButton
			// 
			this.addRelationTypeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addRelationTypeButton.Location = new System.Drawing.Point(8, 12);
			this.addRelationTypeButton.Name = "addRelationTypeButton";
			this.addRelationTypeButton.TabIndex = 2;
			this.addRelationTypeButton.Text = "res_manageRelations_Add";
			this.addRelationTypeButton.Click += new System.EventHandler(this.addRelationTypeButton_Click);
			// 
			// deleteRelationTypeButton
			// 
			this.deleteRelationTypeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteRelationTypeButton.Location = new System.Drawing.Point(8, 76);
			this.deleteRelationTypeButton.Name = "deleteRelationTypeButton";
			this.deleteRelationTypeButton.TabIndex = 2;
			this.deleteRelationTypeButton.Text = "res_manageRelations_Delete";
			this.deleteRelationTypeButton.Click += new System.EventHandler(this.deleteRelationTypeButton_Click);
			// 
			// editRelationTypeButton
			// 
			this.editRelationTypeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editRelationTypeButton.Location = new System.Drawing.Point(8, 44);
			this.editRelationTypeButton.Name = "editRelationTypeButton";
			this.editRelationTypeButton.TabIndex = 2;
			this.editRelationTypeButton.Text = "res_manageRelations_Edit";
			this.editRelationTypeButton.Click += new System.EventHandler(this.editRelationTypeButton_Click);
			// 
			// moveRelationUpButton
			// 
			this.moveRelationUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveRelationUpButton.Location = new System.Drawing.Point(8, 116);
			this.moveRelationUpButton.Name = "moveRelationUpButton";
			this.moveRelationUpButton.TabIndex = 2;
			this.moveRelationUpButton.Text = "res_manageRelations_MoveUp";
			this.moveRelationUpButton.Click += new System.EventHandler(this.moveRelationUpButton_Click);
			// 
			// moveRelationDownButton
			// 
			this.moveRelationDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveRelationDownButton.Location = new System.Drawing.Point(8, 148);
			this.moveRelationDownButton.Name = "moveRelationDownButton";
			this.moveRelationDownButton.TabIndex = 2;
			this.moveRelationDownButton.Text = "res_manageRelations_MoveDown";
			this.moveRelationDownButton.Click += new System.EventHandler(this.moveRelationDownButton_Click);
			// 
			// itemRelationTypesCombo
			// 
			this.itemRelationTypesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.itemRelationTypesCombo.Location = new System.Drawing.Point(248, 8);
			this.itemRelationTypesCombo.Name = "itemRelationTypesCombo";
			this.itemRelationTypesCombo.Size = new System.Drawing.Size(144, 21);
			this.itemRelationTypesCombo.TabIndex = 2;
			this.itemRelationTypesCombo.SelectedIndexChanged += new System.EventHandler(this.itemRelationTypesCombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(4, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 28);
			this.label1.TabIndex = 3;
			this.label1.Text = "res_manageRelations_DefaultCopyRelation";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dropDownPanel
			// 
			this.dropDownPanel.Controls.Add(this.itemRelationTypesCombo);
			this.dropDownPanel.Controls.Add(this.label1);
			this.dropDownPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dropDownPanel.Location = new System.Drawing.Point(0, 181);
			this.dropDownPanel.Name = "dropDownPanel";
			this.dropDownPanel.Size = new System.Drawing.Size(392, 40);
			this.dropDownPanel.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.relationTypesListView);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 181);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "res_manageRelations_MainGroup";
			// 
			// ManageItemRelationTypesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(484, 221);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dropDownPanel);
			this.Controls.Add(this.buttonPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageItemRelationTypesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageItemRelationTypesForm";
			this.Load += new System.EventHandler(this.ManageItemRelationTypesForm_Load);
			this.buttonPanel.ResumeLayout(false);
			this.dropDownPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ManageItemRelationTypesForm_Load(object sender, System.EventArgs e) {
			Localize();
			// Passing 0 selects no row unless some relation type has id 0.
			GetRelationTypes( 0 );
		}

		private void Localize() {
			Utils.LocalizeControls(this, _rm, "res_", _gs.ItemTypeReplacementStrings);
		}

		/// <summary>
		/// The argument is compared with each row's id stored in Tag, not with a list position, so
		/// it names the type to select after the reload.
		/// </summary>
		private void GetRelationTypes( int listViewSelectedIndex ) {
			itemRelationTypesCombo.Items.Clear();
			relationTypesListView.Items.Clear();

			DataSet relationTypes = _itemRelationTypes.GetAllDataSet();
			// If the DataSet is null or doesn't hold exactly one table, both controls stay empty
			// and the buttons are not refreshed.
			if( relationTypes != null && relationTypes.Tables.Count == 1 ) {
				// The list view walks DefaultView, so rows appear by DisplayOrder; the move
				// handlers depend on this order to find the neighbouring type.
				relationTypes.Tables[0].DefaultView.Sort = "DisplayOrder";
				itemRelationTypesCombo.DataTableSource = relationTypes.Tables[0];
				itemRelationTypesCombo.DataIdField = "ItemRelationTypeId";
				itemRelationTypesCombo.DataTextField = "Name";
				// The root item "None" has value 0, so the default copy relation can be cleared.
				itemRelationTypesCombo.ShowRootItem = true;
				itemRelationTypesCombo.RootItemText = _rm.GetString("None");
				itemRelationTypesCombo.RootItemValue = 0;
				itemRelationTypesCombo.RefreshDataComboBox();
				itemRelationTypesCombo.SelectItemByValue(_gs.DefaultItemCopyRelationTypeId);

				foreach( DataRowView row in relationTypes.Tables[ 0 ].DefaultView ) {
					ListViewItem item = new ListViewItem(
						new string[] {
								row["Name"].ToString(),
								row["ParentDescription"].ToString(),
								row["ChildDescription"].ToString()
							}
						);
					// The id is boxed in Tag; later handlers cast it back with (int).
					item.Tag = (int)row["ItemRelationTypeId"];
					relationTypesListView.Items.Add( item );

					if( (int)item.Tag == listViewSelectedIndex ) {
						item.Selected = true;
					}
				}
				RefreshButtons();
			}
		}
		
		/// <summary>
		/// Delete needs at least one selected row, edit exactly one, and moving needs exactly one
		/// row that is not at that edge. With 3 rows and row 2 selected, up is enabled and down is
		/// not, since 2 &lt; 2 is false.
		/// </summary>
		private void RefreshButtons() {
			deleteRelationTypeButton.Enabled = relationTypesListView.SelectedItems.Count > 0;
			editRelationTypeButton.Enabled = relationTypesListView.SelectedItems.Count == 1;
			if( relationTypesListView.SelectedItems.Count == 1 ) {
				moveRelationUpButton.Enabled = relationTypesListView.SelectedItems[ 0 ].Index > 0;
				moveRelationDownButton.Enabled = relationTypesListView.SelectedItems[ 0 ].Index < relationTypesListView.Items.Count - 1;
			} else {
				moveRelationUpButton.Enabled = false;
				moveRelationDownButton.Enabled = false;
			}
		}

		private void relationTypesListView_SelectedIndexChanged(object sender, System.EventArgs e) {
			RefreshButtons();
		}

		/// <summary>
		/// Editing works on a single row, so a double-click with several rows selected does
		/// nothing.
		/// </summary>
		private void relationTypesListView_DoubleClick(object sender, System.EventArgs e) {
			if( relationTypesListView.SelectedItems.Count == 1 ) {
				EditRelationType();
			}
		}

		/// <summary>
		/// Swaps DisplayOrder with the next row, saves both types and reloads with the moved type
		/// selected; orders 3 and 5 become 5 and 3. The button is only enabled with one row
		/// selected, so SelectedItems[0] exists.
		/// </summary>
		private void moveRelationDownButton_Click(object sender, System.EventArgs e) {
			int index = relationTypesListView.SelectedItems[ 0 ].Index;
			if( index < relationTypesListView.Items.Count - 1 ) {
				OnTime.DataLayer.ItemRelationType itemRelationType = _itemRelationTypes.GetByItemRelationTypeId( (int)relationTypesListView.SelectedItems[ 0 ].Tag );
				index++;   // Index to next item to swap with
				OnTime.DataLayer.ItemRelationType itemRelationTypeToSwap = _itemRelationTypes.GetByItemRelationTypeId( (int)relationTypesListView.Items[ index ].Tag );
				int temp = itemRelationTypeToSwap.DisplayOrder;
				itemRelationTypeToSwap.DisplayOrder = itemRelationType.DisplayOrder;
				itemRelationType.DisplayOrder = temp;
				_itemRelationTypes.Save( itemRelationTypeToSwap );
				_itemRelationTypes.Save( itemRelationType );
				GetRelationTypes( itemRelationType.ItemRelationTypeId );
			}
		}

		/// <summary>
		/// Mirror of the move-down handler: swaps DisplayOrder with the previous row, saves both
		/// and reselects the moved type.
		/// </summary>
		private void moveRelationUpButton_Click(object sender, System.EventArgs e) {
			int index = relationTypesListView.SelectedItems[ 0 ].Index;
			if( index > 0 ) {
				OnTime.DataLayer.ItemRelationType itemRelationType = _itemRelationTypes.GetByItemRelationTypeId( (int)relationTypesListView.SelectedItems[ 0 ].Tag );
				index--;   // Index to previous item to swap with
				OnTime.DataLayer.ItemRelationType itemRelationTypeToSwap = _itemRelationTypes.GetByItemRelationTypeId( (int)relationTypesListView.Items[ index ].Tag );
				int temp = itemRelationType.DisplayOrder;
				itemRelationType.DisplayOrder = itemRelationTypeToSwap.DisplayOrder;
				itemRelationTypeToSwap.DisplayOrder = temp;
				_itemRelationTypes.Save( itemRelationType );
				_itemRelationTypes.Save( itemRelationTypeToSwap );
				GetRelationTypes( itemRelationType.ItemRelationTypeId );
			}
		}

		private void deleteRelationTypeButton_Click(object sender, System.EventArgs e) {
			if( MessageBox.Show( _rm.GetString( "manageRelations_DeleteMessage" ), 
				_rm.GetString( "manageRelations_DeleteHeader" ), MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
				// Every selected type is deleted once the user confirms, then the list reloads
				// with nothing selected.
				foreach( ListViewItem item in relationTypesListView.SelectedItems ) {
					_itemRelationTypes.Delete( (int)item.Tag );
				}
				GetRelationTypes( 0 );
			}
		}

		/// <summary>
		/// The dialog result is not checked; the list is reloaded whether the user saved or
		/// cancelled.
		/// </summary>
		private void EditRelationType() {
			using( AddEditItemRelationTypeForm form = new AddEditItemRelationTypeForm() ) {
				form.ItemRelationTypeId = (int)relationTypesListView.SelectedItems[ 0 ].Tag;
				form.ShowDialog();
			}
			// The selection is still the one from before the dialog because the reload happens on
			// this line, so the edited type is reselected.
			GetRelationTypes( (int)relationTypesListView.SelectedItems[ 0 ].Tag );
		}

		private void editRelationTypeButton_Click(object sender, System.EventArgs e) {
			EditRelationType();
		}

		private void addRelationTypeButton_Click(object sender, System.EventArgs e) {
			using( AddEditItemRelationTypeForm form = new AddEditItemRelationTypeForm() ) {
				// A new type goes after the last one. It gets the last type's DisplayOrder plus 1.
				int displayOrder = 1;
				// With an empty list the new type keeps DisplayOrder 1; if the last row has
				// DisplayOrder 4, the new one gets 5.
				if( relationTypesListView.Items.Count > 0 ) {
					displayOrder = _itemRelationTypes.GetByItemRelationTypeId( (int)relationTypesListView.Items[ relationTypesListView.Items.Count - 1 ].Tag ).DisplayOrder + 1;
				}
				form.DisplayOrder = displayOrder;
				form.ShowDialog();
			}
			GetRelationTypes( 0 );
		}

		private void itemRelationTypesCombo_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Stores the chosen id, 0 for "None", and saves the settings at once on every
			// selection change.
			_gs.DefaultItemCopyRelationTypeId = itemRelationTypesCombo.GetSelectedItemValue();
			_gs.Save();
		}


	}
}
