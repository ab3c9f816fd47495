/*
 * Manages the custom fields of three record kinds (defects, features and tasks), each on its own
 * tab with a list and add, edit, delete and move buttons. On load the form reads the field-type
 * table and fills all three lists from one data set, filtered by record type and sorted by display
 * order. Each list item keeps its field id in Tag, which every edit, delete and move reads back to
 * reach the data layer. After any change all three lists are rebuilt and the button states are
 * recomputed from the current selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Summary description for ManageCustomFieldsForm.
	/// </summary>
	public class ManageCustomFieldsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView defectCustomFieldsListView;
		private System.Windows.Forms.Button addNewDefectFieldButton;
		private System.Windows.Forms.Button editDefectFieldButton;
		private System.Windows.Forms.Button deleteDefectFieldButton;
		private System.Windows.Forms.Button moveDownDefectFieldButton;
		private System.Windows.Forms.Button moveUpDefectFieldButton;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ListView featureCustomFieldsListView;
		private System.Windows.Forms.Button addNewFeatureFieldButton;
		private System.Windows.Forms.Button editFeatureFieldButton;
		private System.Windows.Forms.Button deleteFeatureFieldButton;
		private System.Windows.Forms.Button moveDownFeatureFieldButton;
		private System.Windows.Forms.Button moveUpFeatureFieldButton;
		private System.Windows.Forms.TabControl customFieldsTabControl;
		private System.Windows.Forms.TabPage defectsTabPage;
		private System.Windows.Forms.TabPage featuresTabPage;
		private System.Windows.Forms.TabPage tasksTabPage;
		private System.Windows.Forms.GroupBox taskFieldsGroupBox;
		private System.Windows.Forms.ListView taskCustomFieldsListView;
		private System.Windows.Forms.Button addNewTaskFieldButton;
		private System.Windows.Forms.Button editTaskFieldButton;
		private System.Windows.Forms.Button deleteTaskFieldButton;
		private System.Windows.Forms.Button moveDownTaskFieldButton;
		private System.Windows.Forms.Button moveUpTaskFieldButton;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private Telrino.OnTime.DataLayer.User currentUser;
		/// <summary>
		/// Loaded on form load and searched with Rows.Find by field type id, so it must be filled
		/// before the lists are built. Its ResourceName column supplies the resource key for each
		/// type's display text.
		/// </summary>
		private DataTable customFieldTypesTable;
		/// <summary>
		/// Turns resource keys into text for the type column and for the delete confirmation.
		/// </summary>
		private System.Resources.ResourceManager _rm;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ManageCustomFieldsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set here rather than on load, so it is ready before the Load handler builds the
			// lists.
			_rm = Telrino.Common.Utilities.Utils.GetResourceManager();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManageCustomFieldsForm));
			this.customFieldsTabControl = new System.Windows.Forms.TabControl();
			this.defectsTabPage = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.defectCustomFieldsListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.addNewDefectFieldButton = new System.Windows.Forms.Button();
			this.editDefectFieldButton = new System.Windows.Forms.Button();
			this.deleteDefectFieldButton = new System.Windows.Forms.Button();
			this.moveDownDefectFieldButton = new System.Windows.Forms.Button();
			this.moveUpDefectFieldButton = new System.Windows.Forms.Button();
			this.featuresTabPage = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.addNewFeatureFieldButton = new System.Windows.Forms.Button();
			this.editFeatureFieldButton = new System.Windows.Forms.Button();
			this.deleteFeatureFieldButton = new System.Windows.Forms.Button();
			this.moveDownFeatureFieldButton = new System.Windows.Forms.Button();
			this.moveUpFeatureFieldButton = new System.Windows.Forms.Button();
			this.featureCustomFieldsListView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.tasksTabPage = new System.Windows.Forms.TabPage();
			this.taskFieldsGroupBox = new System.Windows.Forms.GroupBox();
			this.taskCustomFieldsListView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.addNewTaskFieldButton = new System.Windows.Forms.Button();
			this.editTaskFieldButton = new System.Windows.Forms.Button();
			this.deleteTaskFieldButton = new System.Windows.Forms.Button();
			this.moveDownTaskFieldButton = new System.Windows.Forms.Button();
			this.moveUpTaskFieldButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.customFieldsTabControl.SuspendLayout();
			this.defectsTabPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.featuresTabPage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tasksTabPage.SuspendLayout();
			this.taskFieldsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// customFieldsTabControl
			// 
			this.customFieldsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.customFieldsTabControl.Controls.Add(this.defectsTabPage);
			this.customFieldsTabControl.Controls.Add(this.featuresTabPage);
			this.customFieldsTabControl.Controls.Add(this.tasksTabPage);
			this.customFieldsTabControl.Location = new System.Drawing.Point(4, 4);
			this.customFieldsTabControl.Name = "customFieldsTabControl";
			this.customFieldsTabControl.SelectedIndex = 0;
			this.customFieldsTabControl.Size = new System.Drawing.Size(374, 286);
			this.customFieldsTabControl.TabIndex = 0;
			// 
			// defectsTabPage
			// 
			this.defectsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.defectsTabPage.Controls.Add(this.groupBox1);
			this.defectsTabPage.Location = new System.Drawing.Point(4, 22);
			this.defectsTabPage.Name = "defectsTabPage";
			this.defectsTabPage.Size = new System.Drawing.Size(366, 260);
			this.defectsTabPage.TabIndex = 0;
			this.defectsTabPage.Text = "res_manageCustomFields_DefectsTab";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.defectCustomFieldsListView);
			this.groupBox1.Controls.Add(this.addNewDefectFieldButton);
			this.groupBox1.Controls.Add(this.editDefectFieldButton);
			this.groupBox1.Controls.Add(this.deleteDefectFieldButton);
			this.groupBox1.Controls.Add(this.moveDownDefectFieldButton);
			this.groupBox1.Controls.Add(this.moveUpDefectFieldButton);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(362, 256);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// defectCustomFieldsListView
			// 
			this.defectCustomFieldsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.defectCustomFieldsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										  this.columnHeader1,
																										  this.columnHeader2});
			this.defectCustomFieldsListView.FullRowSelect = true;
			this.defectCustomFieldsListView.HideSelection = false;
			this.defectCustomFieldsListView.Location = new System.Drawing.Point(4, 12);
			this.defectCustomFieldsListView.MultiSelect = false;
			this.defectCustomFieldsListView.Name = "defectCustomFieldsListView";
			this.defectCustomFieldsListView.Size = new System.Drawing.Size(266, 238);
			this.defectCustomFieldsListView.TabIndex = 0;
			this.defectCustomFieldsListView.View = System.Windows.Forms.View.Details;
			this.defectCustomFieldsListView.DoubleClick += new System.EventHandler(this.defectCustomFieldsListView_DoubleClick);
			this.defectCustomFieldsListView.SelectedIndexChanged += new System.EventHandler(this.defectCustomFieldsListView_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "res_manageCustomFields_LabelColumnHeader";
			this.columnHeader1.Width = 137;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "res_manageCustomFields_TypeColumnHeader";
			this.columnHeader2.Width = 118;
			// 
			// addNewDefectFieldButton
			// 
			this.addNewDefectFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.addNewDefectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addNewDefectFieldButton.Location = new System.Drawing.Point(278, 16);
			this.addNewDefectFieldButton.Name = "addNewDefectFieldButton";
			this.addNewDefectFieldButton.TabIndex = 1;
			this.addNewDefectFieldButton.Text = "res_manageCustomFields_AddNew";
			this.addNewDefectFieldButton.Click += new System.EventHandler(this.addNewDefectFieldButton_Click);
			// 
			// editDefectFieldButton
			// 
			this.editDefectFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.editDefectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editDefectFieldButton.Location = new System.Drawing.Point(278, 44);
			this.editDefectFieldButton.Name = "editDefectFieldButton";
			this.editDefectFieldButton.TabIndex = 1;
			this.editDefectFieldButton.Text = "res_manageCustomFields_Edit";
			this.editDefectFieldButton.Click += new System.EventHandler(this.editDefectFieldButton_Click);
			// 
			// deleteDefectFieldButton
			// 
			this.deleteDefectFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.deleteDefectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteDefectFieldButton.Location = new System.Drawing.Point(278, 72);
			this.deleteDefectFieldButton.Name = "deleteDefectFieldButton";
			this.deleteDefectFieldButton.TabIndex = 1;
			this.deleteDefectFieldButton.Text = "res_manageCustomFields_Delete";
			this.deleteDefectFieldButton.Click += new System.EventHandler(this.deleteDefectFieldButton_Click);
			// 
			// moveDownDefectFieldButton
			// 
			this.moveDownDefectFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveDownDefectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveDownDefectFieldButton.Location = new System.Drawing.Point(278, 226);
			this.moveDownDefectFieldButton.Name = "moveDownDefectFieldButton";
			this.moveDownDefectFieldButton.TabIndex = 1;
			this.moveDownDefectFieldButton.Text = "res_manageCustomFields_MoveDown";
			this.moveDownDefectFieldButton.Click += new System.EventHandler(this.moveDownDefectFieldButton_Click);
			// 
			// moveUpDefectFieldButton
			// 
			this.moveUpDefectFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveUpDefectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveUpDefectFieldButton.Location = new System.Drawing.Point(278, 198);
			this.moveUpDefectFieldButton.Name = "moveUpDefectFieldButton";
			this.moveUpDefectFieldButton.TabIndex = 1;
			this.moveUpDefectFieldButton.Text = "res_manageCustomFields_MoveUp";
			this.moveUpDefectFieldButton.Click += new System.EventHandler(this.moveUpDefectFieldButton_Click);
			// 
			// featuresTabPage
			// 
			this.featuresTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.featuresTabPage.Controls.Add(this.groupBox2);
			this.featuresTabPage.Location = new System.Drawing.Point(4, 22);
			this.featuresTabPage.Name = "featuresTabPage";
			this.featuresTabPage.Size = new System.Drawing.Size(366, 260);
			this.featuresTabPage.TabIndex = 1;
			this.featuresTabPage.Text = "res_manageCustomFields_FeaturesTab";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.addNewFeatureFieldButton);
			this.groupBox2.Controls.Add(this.editFeatureFieldButton);
			this.groupBox2.Controls.Add(this.deleteFeatureFieldButton);
			this.groupBox2.Controls.Add(this.moveDownFeatureFieldButton);
			this.groupBox2.Controls.Add(this.moveUpFeatureFieldButton);
			this.groupBox2.Controls.Add(this.featureCustomFieldsListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(362, 256);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// addNewFeatureFieldButton
			// 
			this.addNewFeatureFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.addNewFeatureFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addNewFeatureFieldButton.Location = new System.Drawing.Point(278, 16);
			this.addNewFeatureFieldButton.Name = "addNewFeatureFieldButton";
			this.addNewFeatureFieldButton.TabIndex = 5;
			this.addNewFeatureFieldButton.Text = "res_manageCustomFields_AddNew";
			this.addNewFeatureFieldButton.Click += new System.EventHandler(this.addNewFeatureFieldButton_Click);
			// 
			// editFeatureFieldButton
			// 
			this.editFeatureFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.editFeatureFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editFeatureFieldButton.Location = new System.Drawing.Point(278, 44);
			this.editFeatureFieldButton.Name = "editFeatureFieldButton";
			this.editFeatureFieldButton.TabIndex = 6;
			this.editFeatureFieldButton.Text = "res_manageCustomFields_Edit";
			this.editFeatureFieldButton.Click += new System.EventHandler(this.editFeatureFieldButton_Click);
			// 
			// deleteFeatureFieldButton
			// 
			this.deleteFeatureFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.deleteFeatureFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteFeatureFieldButton.Location = new System.Drawing.Point(278, 72);
			this.deleteFeatureFieldButton.Name = "deleteFeatureFieldButton";
			this.deleteFeatureFieldButton.TabIndex = 4;
			this.deleteFeatureFieldButton.Text = "res_manageCustomFields_Delete";
			this.deleteFeatureFieldButton.Click += new System.EventHandler(this.deleteFeatureFieldButton_Click);
			// 
			// moveDownFeatureFieldButton
			// 
			this.moveDownFeatureFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveDownFeatureFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveDownFeatureFieldButton.Location = new System.Drawing.Point(278, 226);
			this.moveDownFeatureFieldButton.Name = "moveDownFeatureFieldButton";
			this.moveDownFeatureFieldButton.TabIndex = 2;
			this.moveDownFeatureFieldButton.Text = "res_manageCustomFields_MoveDown";
			this.moveDownFeatureFieldButton.Click += new System.EventHandler(this.moveDownFeatureFieldButton_Click);
			// 
			// moveUpFeatureFieldButton
			// 
			this.moveUpFeatureFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveUpFeatureFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveUpFeatureFieldButton.Location = new System.Drawing.Point(278, 198);
			this.moveUpFeatureFieldButton.Name = "moveUpFeatureFieldButton";
			this.moveUpFeatureFieldButton.TabIndex = 3;
			this.moveUpFeatureFieldButton.Text = "res_manageCustomFields_MoveUp";
			this.moveUpFeatureFieldButton.Click += new System.EventHandler(this.moveUpFeatureFieldButton_Click);
			// 
			// featureCustomFieldsListView
			// 
			this.featureCustomFieldsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.featureCustomFieldsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										 this.columnHeader3,
																										 this.columnHeader4});
			this.featureCustomFieldsListView.FullRowSelect = true;
			this.featureCustomFieldsListView.HideSelection = false;
			this.featureCustomFieldsListView.Location = new System.Drawing.Point(4, 12);
			this.featureCustomFieldsListView.MultiSelect = false;
			this.featureCustomFieldsListView.Name = "featureCustomFieldsListView";
			this.featureCustomFieldsListView.Size = new System.Drawing.Size(266, 238);
			this.featureCustomFieldsListView.TabIndex = 0;
			this.featureCustomFieldsListView.View = System.Windows.Forms.View.Details;
			this.featureCustomFieldsListView.DoubleClick += new System.EventHandler(this.featureCustomFieldsListView_DoubleClick);
			this.featureCustomFieldsListView.SelectedIndexChanged += new System.EventHandler(this.featureCustomFieldsListView_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "res_manageCustomFields_LabelColumnHeader";
			this.columnHeader3.Width = 137;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "res_manageCustomFields_TypeColumnHeader";
			this.columnHeader4.Width = 118;
			// 
			// tasksTabPage
			// 
			this.tasksTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tasksTabPage.Controls.Add(this.taskFieldsGroupBox);
			this.tasksTabPage.Location = new System.Drawing.Point(4, 22);
			this.tasksTabPage.Name = "tasksTabPage";
			this.tasksTabPage.Size = new System.Drawing.Size(366, 260);
			this.tasksTabPage.TabIndex = 2;
			this.tasksTabPage.Text = "res_manageCustomFields_TasksTab";
			// 
			// taskFieldsGroupBox
			// 
			this.taskFieldsGroupBox.Controls.Add(this.taskCustomFieldsListView);
			this.taskFieldsGroupBox.Controls.Add(this.addNewTaskFieldButton);
			this.taskFieldsGroupBox.Controls.Add(this.editTaskFieldButton);
			this.taskFieldsGroupBox.Controls.Add(this.deleteTaskFieldButton);
			this.taskFieldsGroupBox.Controls.Add(this.moveDownTaskFieldButton);
			this.taskFieldsGroupBox.Controls.Add(this.moveUpTaskFieldButton);
			this.taskFieldsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taskFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.taskFieldsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.taskFieldsGroupBox.Name = "taskFieldsGroupBox";
			this.taskFieldsGroupBox.Size = new System.Drawing.Size(362, 256);
			this.taskFieldsGroupBox.TabIndex = 1;
			this.taskFieldsGroupBox.TabStop = false;
			// 
			// taskCustomFieldsListView
			// 
			this.taskCustomFieldsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.taskCustomFieldsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										this.columnHeader5,
																										this.columnHeader6});
			this.taskCustomFieldsListView.FullRowSelect = true;
			this.taskCustomFieldsListView.HideSelection = false;
			this.taskCustomFieldsListView.Location = new System.Drawing.Point(4, 12);
			this.taskCustomFieldsListView.MultiSelect = false;
			this.taskCustomFieldsListView.Name = "taskCustomFieldsListView";
			this.taskCustomFieldsListView.Size = new System.Drawing.Size(266, 238);
			this.taskCustomFieldsListView.TabIndex = 0;
			this.taskCustomFieldsListView.View = System.Windows.Forms.View.Details;
			this.taskCustomFieldsListView.DoubleClick += new System.EventHandler(this.taskCustomFieldsListView_DoubleClick);
			this.taskCustomFieldsListView.SelectedIndexChanged += new System.EventHandler(this.taskCustomFieldsListView_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "res_manageCustomFields_LabelColumnHeader";
			this.columnHeader5.Width = 137;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "res_manageCustomFields_TypeColumnHeader";
			this.columnHeader6.Width = 118;
			// 
			// addNewTaskFieldButton
			// 
			this.addNewTaskFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.addNewTaskFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addNewTaskFieldButton.Location = new System.Drawing.Point(278, 16);
			this.addNewTaskFieldButton.Name = "addNewTaskFieldButton";
			this.addNewTaskFieldButton.TabIndex = 1;
			this.addNewTaskFieldButton.Text = "res_manageCustomFields_AddNew";
			this.addNewTaskFieldButton.Click += new System.EventHandler(this.addNewTaskFieldButton_Click);
			// 
			// editTaskFieldButton
			// 
			this.editTaskFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.editTaskFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editTaskFieldButton.Location = new System.Drawing.Point(278, 44);
			this.editTaskFieldButton.Name = "editTaskFieldButton";
			this.editTaskFieldButton.TabIndex = 1;
			this.editTaskFieldButton.Text = "res_manageCustomFields_Edit";
			this.editTaskFieldButton.Click += new System.EventHandler(this.editTaskFieldButton_Click);
			// 
			// deleteTaskFieldButton
			// 
			this.deleteTaskFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.deleteTaskFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteTaskFieldButton.Location = new System.Drawing.Point(278, 72);
			this.deleteTaskFieldButton.Name = "deleteTaskFieldButton";
			this.deleteTaskFieldButton.TabIndex = 1;
			this.deleteTaskFieldButton.Text = "res_manageCustomFields_Delete";
			this.deleteTaskFieldButton.Click += new System.EventHandler(this.deleteTaskFieldButton_Click);
			// 
			// moveDownTaskFieldButton
			// 
			this.moveDownTaskFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveDownTaskFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveDownTaskFieldButton.Location = new System.Drawing.Point(278, 226);
			this.moveDownTaskFieldButton.Name = "moveDownTaskFieldButton";
			this.moveDownTaskFieldButton.TabIndex = 1;
			this.moveDownTaskFieldButton.Text = "res_manageCustomFields_MoveDown";
			this.moveDownTaskFieldButton.Click += new System.EventHandler(this.moveDownTaskFieldButton_Click);
			// 
			// moveUpTaskFieldButton
			// 
			this.moveUpTaskFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.moveUpTaskFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moveUpTaskFieldButton.Location = new System.Drawing.Point(278, 198);
			this.moveUpTaskFieldButton.Name = "moveUpTaskFieldButton";
			this.moveUpTaskFieldButton.TabIndex = 1;
			this.moveUpTaskFieldButton.Text = "res_manageCustomFields_MoveUp";
			this.moveUpTaskFieldButton.Click += new System.EventHandler(this.moveUpTaskFieldButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.closeButton.Location = new System.Drawing.Point(290, 298);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "res_close_Button";
			// 
			// ManageCustomFieldsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(382, 324);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.customFieldsTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageCustomFieldsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageCustomFields_Form";
			this.Load += new System.EventHandler(this.ManageCustomFieldsForm_Load);
			this.customFieldsTabControl.ResumeLayout(false);
			this.defectsTabPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.featuresTabPage.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tasksTabPage.ResumeLayout(false);
			this.taskFieldsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Write-only. Casts the record type to an int and uses it as the tab index. This picks the
		/// right tab only if the enum's numeric values match the tab order set up in
		/// InitializeComponent: defects, features, tasks.
		/// </summary>
		public Telrino.OnTime.DataLayer.CustomRecordTypes SelectedTab
		{
			set { customFieldsTabControl.SelectedIndex = (int)value; }
		}

		/// <summary>
		/// Localizes the controls, then reads the current user from AppDomain data. The types table
		/// is loaded before RefreshCustomFieldsListView because every row built there looks up its
		/// type.
		/// </summary>
		private void ManageCustomFieldsForm_Load(object sender, System.EventArgs e)
		{
			Localize();
			currentUser = (Telrino.OnTime.DataLayer.User)AppDomain.CurrentDomain.GetData("CurrentUser");
			customFieldTypesTable = Telrino.OnTime.DataLayer.CustomFields.GetCustomFieldTypes();
			RefreshCustomFieldsListView();
		}

		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
		}

		/// <summary>
		/// Fetches a fresh data set on each call and rebuilds all three lists from its first table.
		/// Clearing the lists drops any selection, which is why MoveUp and MoveDown reselect an
		/// item afterwards.
		/// </summary>
		private void RefreshCustomFieldsListView()
		{
			Telrino.OnTime.DataLayer.CustomFields customFields = new Telrino.OnTime.DataLayer.CustomFields();
			DataSet customFieldsSet = customFields.GetAllDataSet();

			defectCustomFieldsListView.Items.Clear();
			featureCustomFieldsListView.Items.Clear();
			taskCustomFieldsListView.Items.Clear();

			DataTable table = customFieldsSet.Tables[0];
			string filter = "RecordType = ";

			string[] itemArray;
			ListViewItem item;

			int currentRecordType = 0;
			// With record type 0 the filter reads "RecordType = 0". Matching rows are sorted by
			// DisplayOrder, so a row with order 3 is listed after one with order 1.
			DataRow[] currentCustomFieldRows = table.Select(filter + currentRecordType, "DisplayOrder");
			for (int i = 0; i < currentCustomFieldRows.Length; ++i)
			{
				DataRow row = currentCustomFieldRows[i];

				// The second column shows the localized type name. If a FieldType has no match in
				// the types table, Find returns null and the index into it throws.
				itemArray = new string[]{row["FieldLabel"].ToString(),
										 _rm.GetString(customFieldTypesTable.Rows.Find(row["FieldType"])["ResourceName"].ToString())};
				item = new ListViewItem(itemArray);
				// The FieldId is stored boxed as an int; EditCustomField, DeleteCustomField,
				// MoveUp and MoveDown cast it back to reach the record.
				item.Tag = (int)row["FieldId"];
				defectCustomFieldsListView.Items.Add(item);
			}

			table = customFieldsSet.Tables[0];
			filter = "RecordType = ";

			currentRecordType = 1;
			// Record type 1 fills the feature list using the same steps as the defect list.
			currentCustomFieldRows = table.Select(filter + currentRecordType, "DisplayOrder");
			for (int i = 0; i < currentCustomFieldRows.Length; ++i)
			{
				DataRow row = currentCustomFieldRows[i];

				itemArray = new string[]	{row["FieldLabel"].ToString(),
											 _rm.GetString(customFieldTypesTable.Rows.Find(row["FieldType"])["ResourceName"].ToString())};
				item = new ListViewItem(itemArray);
				item.Tag = (int)row["FieldId"];
				featureCustomFieldsListView.Items.Add(item);
			}

			table = customFieldsSet.Tables[0];
			filter = "RecordType = ";

			currentRecordType = 2;
			// Record type 2 fills the task list.
			currentCustomFieldRows = table.Select(filter + currentRecordType, "DisplayOrder");
			for (int i = 0; i < currentCustomFieldRows.Length; ++i)
			{
				DataRow row = currentCustomFieldRows[i];

				itemArray = new string[]	{row["FieldLabel"].ToString(),
											 _rm.GetString(customFieldTypesTable.Rows.Find(row["FieldType"])["ResourceName"].ToString())};
				item = new ListViewItem(itemArray);
				item.Tag = (int)row["FieldId"];
				taskCustomFieldsListView.Items.Add(item);
			}

			// Needed after the rebuild because the cleared lists have no selection, so edit,
			// delete and move must be disabled.
			RefreshButtons();
		}

		/// <summary>
		/// Recomputes the buttons on all three tabs, whichever list changed. The &amp;&amp;
		/// short-circuits, so SelectedIndices[0] is read only when one item is selected. For
		/// example, with 4 items and index 3 selected, move up is enabled and move down is not,
		/// because 3 &lt; 3 is false.
		/// </summary>
		private void RefreshButtons()
		{
			editDefectFieldButton.Enabled = (defectCustomFieldsListView.SelectedItems.Count == 1);
			deleteDefectFieldButton.Enabled = (defectCustomFieldsListView.SelectedItems.Count == 1);
			moveUpDefectFieldButton.Enabled = (defectCustomFieldsListView.SelectedItems.Count == 1 &&
											   defectCustomFieldsListView.SelectedIndices[0] > 0);
			moveDownDefectFieldButton.Enabled = (defectCustomFieldsListView.SelectedItems.Count == 1 &&
											     defectCustomFieldsListView.SelectedIndices[0] < defectCustomFieldsListView.Items.Count - 1);

			editFeatureFieldButton.Enabled = (featureCustomFieldsListView.SelectedItems.Count == 1);
			deleteFeatureFieldButton.Enabled = (featureCustomFieldsListView.SelectedItems.Count == 1);
			moveUpFeatureFieldButton.Enabled = (featureCustomFieldsListView.SelectedItems.Count == 1 &&
												featureCustomFieldsListView.SelectedIndices[0] > 0);
			moveDownFeatureFieldButton.Enabled = (featureCustomFieldsListView.SelectedItems.Count == 1 &&
												  featureCustomFieldsListView.SelectedIndices[0] < featureCustomFieldsListView.Items.Count - 1);

			editTaskFieldButton.Enabled = (taskCustomFieldsListView.SelectedItems.Count == 1);
			deleteTaskFieldButton.Enabled = (taskCustomFieldsListView.SelectedItems.Count == 1);
			moveUpTaskFieldButton.Enabled = (taskCustomFieldsListView.SelectedItems.Count == 1 &&
											 taskCustomFieldsListView.SelectedIndices[0] > 0);
			moveDownTaskFieldButton.Enabled = (taskCustomFieldsListView.SelectedItems.Count == 1 &&
											   taskCustomFieldsListView.SelectedIndices[0] < taskCustomFieldsListView.Items.Count - 1);
		}

		/// <summary>
		/// Shared by all three add buttons. The record type comes from the tab that is showing, not
		/// from the button that was clicked. The lists reload only when the dialog returns OK.
		/// </summary>
		private void AddCustomField()
		{
			AddEditCustomFieldForm addEditCustomFieldForm = new AddEditCustomFieldForm();
			if (customFieldsTabControl.SelectedTab == defectsTabPage)
				addEditCustomFieldForm.RecordType = Telrino.OnTime.DataLayer.CustomRecordTypes.Defect;
			else if (customFieldsTabControl.SelectedTab == featuresTabPage)
				addEditCustomFieldForm.RecordType = Telrino.OnTime.DataLayer.CustomRecordTypes.Feature;
            else if (customFieldsTabControl.SelectedTab == tasksTabPage)
				addEditCustomFieldForm.RecordType = Telrino.OnTime.DataLayer.CustomRecordTypes.Task;

			if (addEditCustomFieldForm.ShowDialog() == DialogResult.OK)
				RefreshCustomFieldsListView();
		}

		private void EditCustomField(ListView listView)
		{
			AddEditCustomFieldForm addEditCustomFieldForm = new AddEditCustomFieldForm();
			// Assumes exactly one item is selected. The lists allow only single selection, and the
			// edit button is enabled only for one selected item.
			addEditCustomFieldForm.CustomFieldIdToEdit = (int)listView.SelectedItems[0].Tag;
			addEditCustomFieldForm.ShowDialog();
			// Reloads whatever the dialog result was.
			RefreshCustomFieldsListView();
		}

		private void DeleteCustomField(ListView listView)
		{
			// Checks the selection again before asking. The delete runs only if the user answers
			// Yes.
			if (listView.SelectedItems.Count == 1 &&
				MessageBox.Show(_rm.GetString("manageCustomFields_Delete_Message"), _rm.GetString("manageCustomFields_Delete_Confirm"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				Telrino.OnTime.DataLayer.CustomFields customFields = new Telrino.OnTime.DataLayer.CustomFields();
				customFields.Delete((int)listView.SelectedItems[0].Tag);
				RefreshCustomFieldsListView();
			}
		}

		/// <summary>
		/// Swaps the DisplayOrder of the selected field and the one above it, saves both, and
		/// reloads. For example, if the selected item at index 2 has order 5 and index 1 has order
		/// 3, they become 3 and 5, and the field is listed at index 1. If both orders are equal,
		/// the swap changes nothing.
		/// </summary>
		private void MoveUp(ListView listView)
		{
			if (listView.SelectedItems.Count == 1 && listView.SelectedIndices[0] > 0)
			{
				Telrino.OnTime.DataLayer.CustomFields customFields = new Telrino.OnTime.DataLayer.CustomFields();

				Telrino.OnTime.DataLayer.CustomField customFieldStays = customFields.GetByCustomFieldId((int)listView.SelectedItems[0].Tag);
				int previousIndex = listView.SelectedIndices[0] - 1;
				Telrino.OnTime.DataLayer.CustomField customFieldMoves = customFields.GetByCustomFieldId((int)listView.Items[previousIndex].Tag);

				int tempIndex = customFieldStays.DisplayOrder;
				customFieldStays.DisplayOrder = customFieldMoves.DisplayOrder;
				customFieldMoves.DisplayOrder = tempIndex;

				customFields.UpdateCustomField(customFieldStays);
				customFields.UpdateCustomField(customFieldMoves);

				RefreshCustomFieldsListView();
				// Reselects the field at its new position. Setting Selected raises
				// SelectedIndexChanged, which updates the buttons.
				listView.Items[previousIndex].Selected = true;
			}
		}

		/// <summary>
		/// The mirror image of MoveUp. It swaps orders with the next item, so a field at index 1
		/// with order 3 and the next field with order 5 trade values, and the selection moves to
		/// index 2.
		/// </summary>
		private void MoveDown(ListView listView)
		{
			if (listView.SelectedItems.Count == 1 && listView.SelectedIndices[0] < listView.Items.Count - 1)
			{
				Telrino.OnTime.DataLayer.CustomFields customFields = new Telrino.OnTime.DataLayer.CustomFields();

				Telrino.OnTime.DataLayer.CustomField customFieldStays = customFields.GetByCustomFieldId((int)listView.SelectedItems[0].Tag);
				int nextIndex = listView.SelectedIndices[0] + 1;
				Telrino.OnTime.DataLayer.CustomField customFieldMoves = customFields.GetByCustomFieldId((int)listView.Items[nextIndex].Tag);

				int tempIndex = customFieldMoves.DisplayOrder;
				customFieldMoves.DisplayOrder = customFieldStays.DisplayOrder;
				customFieldStays.DisplayOrder = tempIndex;

				customFields.UpdateCustomField(customFieldMoves);
				customFields.UpdateCustomField(customFieldStays);

				RefreshCustomFieldsListView();
				listView.Items[nextIndex].Selected = true;
			}
		}

		/// <summary>
		/// Any change of selection updates the buttons on every tab.
		/// </summary>
		private void defectCustomFieldsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshButtons();
		}

		/// <summary>
		/// Runs AddCustomField, which chooses the record type from the selected tab.
		/// </summary>
		private void addNewDefectFieldButton_Click(object sender, System.EventArgs e)
		{
			AddCustomField();
		}

		private void editDefectFieldButton_Click(object sender, System.EventArgs e)
		{
			EditCustomField(defectCustomFieldsListView);
		}

		private void deleteDefectFieldButton_Click(object sender, System.EventArgs e)
		{
			DeleteCustomField(defectCustomFieldsListView);
		}

		private void moveUpDefectFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveUp(defectCustomFieldsListView);
		}

		private void moveDownDefectFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveDown(defectCustomFieldsListView);
		}

		/// <summary>
		/// Double-clicking opens the same edit dialog as the edit button, for the selected field.
		/// </summary>
		private void defectCustomFieldsListView_DoubleClick(object sender, System.EventArgs e)
		{
			EditCustomField(defectCustomFieldsListView);
		}

		/// <summary>
		/// The feature list updates the buttons the same way as the defect list.
		/// </summary>
		private void featureCustomFieldsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshButtons();
		}

		private void addNewFeatureFieldButton_Click(object sender, System.EventArgs e)
		{
			AddCustomField();
		}

		private void editFeatureFieldButton_Click(object sender, System.EventArgs e)
		{
			EditCustomField(featureCustomFieldsListView);
		}

		private void deleteFeatureFieldButton_Click(object sender, System.EventArgs e)
		{
			DeleteCustomField(featureCustomFieldsListView);
		}

		private void moveUpFeatureFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveUp(featureCustomFieldsListView);
		}

		private void moveDownFeatureFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveDown(featureCustomFieldsListView);
		}

		/// <summary>
		/// Double-clicking opens the edit dialog for the selected feature field.
		/// </summary>
		private void featureCustomFieldsListView_DoubleClick(object sender, System.EventArgs e)
		{
			EditCustomField(featureCustomFieldsListView);
		}

		/// <summary>
		/// The task add button also relies on the selected tab to set the record type.
		/// </summary>
		private void addNewTaskFieldButton_Click(object sender, System.EventArgs e)
		{
			AddCustomField();
		}

		private void editTaskFieldButton_Click(object sender, System.EventArgs e)
		{
			EditCustomField(taskCustomFieldsListView);
		}

		private void deleteTaskFieldButton_Click(object sender, System.EventArgs e)
		{
			DeleteCustomField(taskCustomFieldsListView);
		}

		private void moveUpTaskFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveUp(taskCustomFieldsListView);
		}

		private void moveDownTaskFieldButton_Click(object sender, System.EventArgs e)
		{
			MoveDown(taskCustomFieldsListView);
		}

		/// <summary>
		/// The task list updates the buttons the same way as the other lists.
		/// </summary>
		private void taskCustomFieldsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshButtons();
		}

		private void taskCustomFieldsListView_DoubleClick(object sender, System.EventArgs e)
		{
			EditCustomField(taskCustomFieldsListView);
		}
	}
}
