/*
 * A Windows Forms dialog that edits which global features, project features, reports and projects
 * each security role may use. On load, RefreshSecurityRoles fills the project tree, the report
 * list and the role combo box, and choosing a role in the combo box loads that role's access into
 * the checked lists and the tree. The internalChanges flag hides the form's own check-state
 * changes from the ItemCheck and AfterCheck handlers, so only user edits set unsavedChanges.
 * CheckUnsavedChanges offers to save before close, add, edit, copy and combo-box clicks. Saving
 * deletes the role's stored rows and re-adds whatever is checked, and admin roles are shown fully
 * checked with editing disabled.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;

#endregion

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Summary description for SecuritySettingsForm.
	/// </summary>
	public class SecuritySettingsForm : Form
	{
		#region "Variables"

		private GroupBox	groupBox1;
		private Label label1;
		private WinControls.DataComboBox securityRoleComboBox;
		private Button saveButton;
		private Button closeButton;
		private System.ComponentModel.IContainer components = null;
		private Button addNewRoleButton;
		private Button editRoleButton;
		private Button deleteRoleButton;
		private WinControls.DataTreeView projectsTreeView;
		private System.Windows.Forms.CheckedListBox roleProjectFeaturesCheckedListBox;
		private System.Windows.Forms.CheckedListBox roleFeaturesCheckedListBox;
		private System.Windows.Forms.ImageList treeViewImageList;
		private WinControls.AxoGroupBox groupBoxProjects;
		private WinControls.AxoGroupBox groupBoxPrivileges;
		private WinControls.AxoGroupBox groupBoxProjectFeatures;
		private WinControls.AxoGroupBox groupBoxGlobalFeatures;
		private WinControls.AxoGroupBox groupBoxReports;
		private System.Windows.Forms.Button advancedButton;
		private System.Windows.Forms.Button copyRoleButton;
		private System.Windows.Forms.CheckedListBox reportsCheckedListBox;
		/// <summary>
		/// Role loaded for the current combo selection; it stays null until a valid selection is
		/// loaded, and advancedButton_Click reads its id.
		/// </summary>
		private SecurityRole _selectedRole = null;
		/// <summary>
		/// True while securityRoleComboBox_SelectedIndexChanged sets check states in code, so the
		/// check handlers do not treat those changes as user edits.
		/// </summary>
		private bool internalChanges = false;
		/// <summary>
		/// Set by user check changes and cleared by SaveRoleChanges or CheckUnsavedChanges; it
		/// decides whether the save prompt appears.
		/// </summary>
		private bool unsavedChanges = false;
		private System.Resources.ResourceManager _rm = null;

		#endregion

		#region "Constructors"

		public SecuritySettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_rm = Telrino.Common.Utilities.Utils.GetResourceManager();
		}

		#endregion

		#region "Windows Designer Code"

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SecuritySettingsForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBoxProjects = new Telrino.WinControls.AxoGroupBox();
			this.projectsTreeView = new Telrino.WinControls.DataTreeView();
			this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.groupBoxPrivileges = new Telrino.WinControls.AxoGroupBox();
			this.groupBoxGlobalFeatures = new Telrino.WinControls.AxoGroupBox();
			this.roleFeaturesCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.groupBoxReports = new Telrino.WinControls.AxoGroupBox();
			this.reportsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.groupBoxProjectFeatures = new Telrino.WinControls.AxoGroupBox();
			this.roleProjectFeaturesCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.securityRoleComboBox = new Telrino.WinControls.DataComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.saveButton = new System.Windows.Forms.Button();
			this.addNewRoleButton = new System.Windows.Forms.Button();
			this.editRoleButton = new System.Windows.Forms.Button();
			this.deleteRoleButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.advancedButton = new System.Windows.Forms.Button();
			this.copyRoleButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBoxProjects.SuspendLayout();
			this.groupBoxPrivileges.SuspendLayout();
			this.groupBoxGlobalFeatures.SuspendLayout();
			this.groupBoxReports.SuspendLayout();
			this.groupBoxProjectFeatures.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBoxProjects);
			this.groupBox1.Controls.Add(this.groupBoxPrivileges);
			this.groupBox1.Controls.Add(this.securityRoleComboBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.saveButton);
			this.groupBox1.Controls.Add(this.addNewRoleButton);
			this.groupBox1.Controls.Add(this.editRoleButton);
			this.groupBox1.Controls.Add(this.deleteRoleButton);
			this.groupBox1.Controls.Add(this.closeButton);
			this.groupBox1.Controls.Add(this.advancedButton);
			this.groupBox1.Controls.Add(this.copyRoleButton);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(812, 486);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "res_securitySettings_group";
			// 
			// groupBoxProjects
			// 
			this.groupBoxProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxProjects.Controls.Add(this.projectsTreeView);
			this.groupBoxProjects.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxProjects.Location = new System.Drawing.Point(364, 52);
			this.groupBoxProjects.Name = "groupBoxProjects";
			this.groupBoxProjects.Size = new System.Drawing.Size(304, 426);
			this.groupBoxProjects.TabIndex = 9;
			this.groupBoxProjects.TabStop = false;
			this.groupBoxProjects.Text = "res_securitySettings_Projects";
			// 
			// projectsTreeView
			// 
			this.projectsTreeView.CheckBoxes = true;
			this.projectsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectsTreeView.HideSelection = false;
			this.projectsTreeView.HotTracking = true;
			this.projectsTreeView.ImageIndex = 1;
			this.projectsTreeView.ImageList = this.treeViewImageList;
			this.projectsTreeView.Location = new System.Drawing.Point(3, 16);
			this.projectsTreeView.Name = "projectsTreeView";
			this.projectsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																						 new System.Windows.Forms.TreeNode("All Projects", new System.Windows.Forms.TreeNode[] {
																																																   new System.Windows.Forms.TreeNode("Project A", new System.Windows.Forms.TreeNode[] {
																																																																					new System.Windows.Forms.TreeNode("Sub Project A")}),
																																																   new System.Windows.Forms.TreeNode("Project B"),
																																																   new System.Windows.Forms.TreeNode("Project C"),
																																																   new System.Windows.Forms.TreeNode("...")})});
			this.projectsTreeView.Size = new System.Drawing.Size(298, 407);
			this.projectsTreeView.TabIndex = 7;
			this.projectsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.projectsTreeView_AfterCheck);
			// 
			// treeViewImageList
			// 
			this.treeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.treeViewImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.treeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewImageList.ImageStream")));
			this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// groupBoxPrivileges
			// 
			this.groupBoxPrivileges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxPrivileges.Controls.Add(this.groupBoxGlobalFeatures);
			this.groupBoxPrivileges.Controls.Add(this.groupBoxReports);
			this.groupBoxPrivileges.Controls.Add(this.groupBoxProjectFeatures);
			this.groupBoxPrivileges.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxPrivileges.Location = new System.Drawing.Point(4, 52);
			this.groupBoxPrivileges.Name = "groupBoxPrivileges";
			this.groupBoxPrivileges.Size = new System.Drawing.Size(356, 426);
			this.groupBoxPrivileges.TabIndex = 8;
			this.groupBoxPrivileges.TabStop = false;
			this.groupBoxPrivileges.Text = "res_securitySettings_Privileges";
			// 
			// groupBoxGlobalFeatures
			// 
			this.groupBoxGlobalFeatures.Controls.Add(this.roleFeaturesCheckedListBox);
			this.groupBoxGlobalFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxGlobalFeatures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxGlobalFeatures.Location = new System.Drawing.Point(3, 160);
			this.groupBoxGlobalFeatures.Name = "groupBoxGlobalFeatures";
			this.groupBoxGlobalFeatures.Size = new System.Drawing.Size(350, 135);
			this.groupBoxGlobalFeatures.TabIndex = 5;
			this.groupBoxGlobalFeatures.TabStop = false;
			this.groupBoxGlobalFeatures.Text = "res_securitySettings_GlobalPrivileges";
			// 
			// roleFeaturesCheckedListBox
			// 
			this.roleFeaturesCheckedListBox.CheckOnClick = true;
			this.roleFeaturesCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.roleFeaturesCheckedListBox.Location = new System.Drawing.Point(3, 16);
			this.roleFeaturesCheckedListBox.Name = "roleFeaturesCheckedListBox";
			this.roleFeaturesCheckedListBox.Size = new System.Drawing.Size(344, 109);
			this.roleFeaturesCheckedListBox.TabIndex = 3;
			this.roleFeaturesCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.roleFeaturesCheckedListBox_ItemCheck);
			// 
			// groupBoxReports
			// 
			this.groupBoxReports.Controls.Add(this.reportsCheckedListBox);
			this.groupBoxReports.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBoxReports.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxReports.Location = new System.Drawing.Point(3, 295);
			this.groupBoxReports.Name = "groupBoxReports";
			this.groupBoxReports.Size = new System.Drawing.Size(350, 128);
			this.groupBoxReports.TabIndex = 7;
			this.groupBoxReports.TabStop = false;
			this.groupBoxReports.Text = "res_securitySettings_ReportPrivileges";
			// 
			// reportsCheckedListBox
			// 
			this.reportsCheckedListBox.CheckOnClick = true;
			this.reportsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportsCheckedListBox.Location = new System.Drawing.Point(3, 16);
			this.reportsCheckedListBox.Name = "reportsCheckedListBox";
			this.reportsCheckedListBox.Size = new System.Drawing.Size(344, 109);
			this.reportsCheckedListBox.TabIndex = 3;
			this.reportsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.reportsCheckedListBox_ItemCheck);
			// 
			// groupBoxProjectFeatures
			// 
			this.groupBoxProjectFeatures.Controls.Add(this.roleProjectFeaturesCheckedListBox);
			this.groupBoxProjectFeatures.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxProjectFeatures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxProjectFeatures.Location = new System.Drawing.Point(3, 16);
			this.groupBoxProjectFeatures.Name = "groupBoxProjectFeatures";
			this.groupBoxProjectFeatures.Size = new System.Drawing.Size(350, 144);
			this.groupBoxProjectFeatures.TabIndex = 6;
			this.groupBoxProjectFeatures.TabStop = false;
			this.groupBoxProjectFeatures.Text = "res_securitySettings_PermittedProjects";
			// 
			// roleProjectFeaturesCheckedListBox
			// 
			this.roleProjectFeaturesCheckedListBox.CheckOnClick = true;
			this.roleProjectFeaturesCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.roleProjectFeaturesCheckedListBox.Location = new System.Drawing.Point(3, 16);
			this.roleProjectFeaturesCheckedListBox.Name = "roleProjectFeaturesCheckedListBox";
			this.roleProjectFeaturesCheckedListBox.Size = new System.Drawing.Size(344, 124);
			this.roleProjectFeaturesCheckedListBox.TabIndex = 3;
			this.roleProjectFeaturesCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.roleProjectFeaturesCheckedListBox_ItemCheck);
			// 
			// securityRoleComboBox
			// 
			this.securityRoleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.securityRoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.securityRoleComboBox.Location = new System.Drawing.Point(216, 24);
			this.securityRoleComboBox.Name = "securityRoleComboBox";
			this.securityRoleComboBox.Size = new System.Drawing.Size(452, 21);
			this.securityRoleComboBox.TabIndex = 6;
			this.securityRoleComboBox.Click += new System.EventHandler(this.securityRoleComboBox_Click);
			this.securityRoleComboBox.SelectedIndexChanged += new System.EventHandler(this.securityRoleComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(204, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "res_securitySettings_NameLabel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(672, 422);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(136, 23);
			this.saveButton.TabIndex = 1;
			this.saveButton.Text = "res_saveChanges_Button";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// addNewRoleButton
			// 
			this.addNewRoleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addNewRoleButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addNewRoleButton.Location = new System.Drawing.Point(672, 24);
			this.addNewRoleButton.Name = "addNewRoleButton";
			this.addNewRoleButton.Size = new System.Drawing.Size(136, 23);
			this.addNewRoleButton.TabIndex = 1;
			this.addNewRoleButton.Text = "res_securitySettings_AddRole_Button";
			this.addNewRoleButton.Click += new System.EventHandler(this.addNewRoleButton_Click);
			// 
			// editRoleButton
			// 
			this.editRoleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editRoleButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editRoleButton.Location = new System.Drawing.Point(672, 52);
			this.editRoleButton.Name = "editRoleButton";
			this.editRoleButton.Size = new System.Drawing.Size(136, 23);
			this.editRoleButton.TabIndex = 1;
			this.editRoleButton.Text = "res_securitySettings_EditRole_Button";
			this.editRoleButton.Click += new System.EventHandler(this.editRoleButton_Click);
			// 
			// deleteRoleButton
			// 
			this.deleteRoleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteRoleButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteRoleButton.Location = new System.Drawing.Point(672, 80);
			this.deleteRoleButton.Name = "deleteRoleButton";
			this.deleteRoleButton.Size = new System.Drawing.Size(136, 23);
			this.deleteRoleButton.TabIndex = 1;
			this.deleteRoleButton.Text = "res_securitySettings_DeleteRole_Button";
			this.deleteRoleButton.Click += new System.EventHandler(this.deleteRoleButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.closeButton.Location = new System.Drawing.Point(672, 454);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(136, 23);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "res_close_Button";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// advancedButton
			// 
			this.advancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.advancedButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.advancedButton.Location = new System.Drawing.Point(672, 152);
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Size = new System.Drawing.Size(136, 23);
			this.advancedButton.TabIndex = 1;
			this.advancedButton.Text = "res_securitySettings_Advanced_Button";
			this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
			// 
			// copyRoleButton
			// 
			this.copyRoleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.copyRoleButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.copyRoleButton.Location = new System.Drawing.Point(672, 108);
			this.copyRoleButton.Name = "copyRoleButton";
			this.copyRoleButton.Size = new System.Drawing.Size(136, 23);
			this.copyRoleButton.TabIndex = 1;
			this.copyRoleButton.Text = "res_securitySettings_CopyRole_Button";
			this.copyRoleButton.Click += new System.EventHandler(this.copyRoleButton_Click);
			// 
			// SecuritySettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(812, 486);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(700, 520);
			this.Name = "SecuritySettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_securitySettings_form";
			this.Load += new System.EventHandler(this.SecuritySettingsForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBoxProjects.ResumeLayout(false);
			this.groupBoxPrivileges.ResumeLayout(false);
			this.groupBoxGlobalFeatures.ResumeLayout(false);
			this.groupBoxReports.ResumeLayout(false);
			this.groupBoxProjectFeatures.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region "Events"

		/// <summary>
		/// Resets both flags before the first load, so the checks made while loading do not count
		/// as edits; passing 0 relies on the fallback in RefreshSecurityRoles to pick the first
		/// role when no item matches.
		/// </summary>
		private void SecuritySettingsForm_Load(object sender, EventArgs e)
		{
			Localize ();
			unsavedChanges = false;
			internalChanges = false;
			RefreshSecurityRoles (0);
		}

		#endregion

		#region "Methods (Init)"


		/// <summary>
		/// The designer texts start with "res_", and that prefix is passed along with the form's
		/// resource manager.
		/// </summary>
		private void Localize()
		{
			Common.Utilities.Utils.LocalizeControls(this, this._rm, "res_");
		}

		/// <summary>
		/// Reloads the project tree, the report list and the role combo box from the data layer,
		/// then selects selectRoleId. The feature lists get their display and value members here,
		/// ahead of the data sources assigned on role selection, so SelectedValue yields
		/// SecurityFeatureId when SaveRoleChanges reads it.
		/// </summary>
		private void RefreshSecurityRoles (int selectRoleId)
		{
			this.securityRoleComboBox.Items.Clear();
			this.roleFeaturesCheckedListBox.DisplayMember = "FeatureName";
			this.roleFeaturesCheckedListBox.ValueMember = "SecurityFeatureId";
			this.roleProjectFeaturesCheckedListBox.DisplayMember = "FeatureName";
			this.roleProjectFeaturesCheckedListBox.ValueMember = "SecurityFeatureId";
			Projects projects = new Projects();
			using (DataSet projectsData = projects.GetAllDataSet())
			{
				// The ProjectId column is named as the tag field; SetProjectSelections and the
				// save code cast each node's Tag to int.
				this.projectsTreeView.DataTableSource = projectsData.Tables[0];
				this.projectsTreeView.BeginUpdate();
				this.projectsTreeView.ShowRootParent = true;
				this.projectsTreeView.RootNodeText = this._rm.GetString("allProjects");
				this.projectsTreeView.DataParentField = "ParentId";
				this.projectsTreeView.DataTagField = "ProjectId";
				this.projectsTreeView.DataTextField = "Name";
				this.projectsTreeView.RefreshDataTree();
				this.projectsTreeView.ExpandAll();
				this.projectsTreeView.EndUpdate();
			}
			DataLayer.Reports reports = new DataLayer.Reports();
			using (DataSet reportsData = reports.GetAllDataSet())
			{
				// Names are shown, and ReportId is the value that SaveRoleChanges stores for each
				// checked report.
				this.reportsCheckedListBox.DisplayMember = "Name";
				this.reportsCheckedListBox.ValueMember = "ReportId";
				this.reportsCheckedListBox.DataSource = DataTools.CopySubTable(reportsData.Tables[0], "", "Name");
			}

			SecurityRoles securityRoles = new SecurityRoles();
			using (DataSet allSecurityData = securityRoles.GetAllDataSet())
			{
				this.securityRoleComboBox.DataTableSource = allSecurityData.Tables[0];
				this.securityRoleComboBox.DataIdField = "SecurityRoleId";
				this.securityRoleComboBox.DataTextField = "RoleName";
				this.securityRoleComboBox.RefreshDataComboBox();
			}
			this.securityRoleComboBox.SelectItemByValue(selectRoleId);
			// If no role has the requested id, the first role in the list is selected instead.
			if (this.securityRoleComboBox.SelectedIndex == -1)
				this.securityRoleComboBox.SelectedIndex = 0;
		}

		#endregion

		#region "Methods"

		/// <summary>
		/// Disables Save and sets internalChanges before rebinding, so the check states set below
		/// do not mark the role as changed; the flag is cleared at the end of the valid-selection
		/// branch.
		/// </summary>
		private void securityRoleComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int securityRoleId = this.securityRoleComboBox.GetSelectedItemValue();
			this._selectedRole = null;
			this.saveButton.Enabled = false;
			this.internalChanges = true;

			if ((this.securityRoleComboBox.SelectedIndex >= 0)&&(securityRoleId >= 0))
			{
				SecurityFeatures allSecurityFeatures = new SecurityFeatures();
				// The boolean picks the feature set: true feeds the project-features list and
				// false the global list.
				DataSet projectSecurityData = allSecurityFeatures.GetAllWithRoleAccessInfo(securityRoleId, true);
				roleProjectFeaturesCheckedListBox.DataSource = projectSecurityData.Tables[0];
				DataSet securityData = allSecurityFeatures.GetAllWithRoleAccessInfo(securityRoleId, false);
				roleFeaturesCheckedListBox.DataSource = securityData.Tables[0];
				SecurityRoles roles = new SecurityRoles();
				_selectedRole = roles.GetBySecurityRoleId(securityRoleId);
				// Admin roles show every item checked and have their lists, tree, Delete, Copy and
				// Advanced disabled, so their rights cannot be edited here.
				if (_selectedRole.IsAdmin)
				{
					// Items are checked by position, relying on the list order matching the row
					// order of the table it is bound to.
					for (int i=0; i < projectSecurityData.Tables[0].Rows.Count; ++i)
					{
						roleProjectFeaturesCheckedListBox.SetItemChecked(i, true);
					}
					for (int i=0; i < securityData.Tables[0].Rows.Count; ++i)
					{
						roleFeaturesCheckedListBox.SetItemChecked(i, true);
					}
					for (int i = 0; i < this.reportsCheckedListBox.Items.Count; ++i)
					{
						this.reportsCheckedListBox.SetItemChecked(i, true);
					}
					this.roleFeaturesCheckedListBox.Enabled = false;
					this.roleProjectFeaturesCheckedListBox.Enabled = false;
					this.reportsCheckedListBox.Enabled = false;
					this.projectsTreeView.Enabled = false;
					this.deleteRoleButton.Enabled = false;
					this.copyRoleButton.Enabled = false;
					this.advancedButton.Enabled = false;

				}
				else
				{
					for (int i=0; i < projectSecurityData.Tables[0].Rows.Count; ++i)
					{
						roleProjectFeaturesCheckedListBox.SetItemChecked(i, Convert.ToBoolean(projectSecurityData.Tables[0].Rows[i]["HasAccess"]));
					}
					for (int i=0; i < securityData.Tables[0].Rows.Count; ++i)
					{
						roleFeaturesCheckedListBox.SetItemChecked(i, Convert.ToBoolean(securityData.Tables[0].Rows[i]["HasAccess"]));
					}

					SecurityRoleReports roleReports = new SecurityRoleReports();
					using (DataSet securityReports = roleReports.GetById(securityRoleId))
					{
						if (securityReports != null)
						{
							// Each report is first unchecked, then checked if the role's report
							// table has a row with the same id; for a report with ReportId 7 the
							// filter is "ReportId = 7".
							for (int i = 0; i < this.reportsCheckedListBox.Items.Count; ++i)
							{
								this.reportsCheckedListBox.SetItemChecked(i, false);						
								DataRowView reportRow = (DataRowView)this.reportsCheckedListBox.Items[i];
								if (reportRow != null)
								{
									string filter = "ReportId = " + reportRow["ReportId"].ToString();
									DataRow[] existingSecurityReports = securityReports.Tables[0].Select(filter);
									if ((existingSecurityReports != null) && (existingSecurityReports.Length > 0))
									{
										this.reportsCheckedListBox.SetItemChecked(i, true);	
									}
								}
							}
						}
					}
					this.roleFeaturesCheckedListBox.Enabled = true;
					this.roleProjectFeaturesCheckedListBox.Enabled = true;
					this.reportsCheckedListBox.Enabled = true;
					this.projectsTreeView.Enabled = true;
					this.deleteRoleButton.Enabled = true;
					this.copyRoleButton.Enabled = true;
					this.advancedButton.Enabled = true;

				}
				// Runs while internalChanges is still true, for admin and non-admin roles alike.
				SetProjectSelections (securityRoleId);
				this.internalChanges = false;
			}
		}

		/// <summary>
		/// Prompts before the user picks another role, because the reload on selection would
		/// overwrite unsaved check states.
		/// </summary>
		private void securityRoleComboBox_Click(object sender, EventArgs e)
		{
			this.CheckUnsavedChanges ();
		}

		/// <summary>
		/// Checks each tree node whose ProjectId the role can access. The project data set is only
		/// used to confirm that the query returned a table.
		/// </summary>
		private void SetProjectSelections (int securityRoleId)
		{
			SecurityRoleProjects roleProjects = new SecurityRoleProjects();
			DataSet projects = roleProjects.GetById (securityRoleId);
			SecurityRolePermissions rolePermissions = new SecurityRolePermissions(securityRoleId);
			if (projects.Tables.Count > 0)
			{
				foreach (TreeNode node in this.projectsTreeView.Nodes)
				{
					// Setting Checked raises AfterCheck, which cascades to children or ancestors;
					// the recursive call then overwrites each child with its stored access.
					node.Checked = rolePermissions.HasProjectAccess((int)node.Tag);
					SetProjectNodeRecursively (node, rolePermissions);
				}
			}
		}

		private void SetProjectNodeRecursively (TreeNode node, SecurityRolePermissions rolePermissions)
		{
			foreach (TreeNode childNode in node.Nodes)
			{
				childNode.Checked = rolePermissions.HasProjectAccess((int)childNode.Tag);
				SetProjectNodeRecursively (childNode, rolePermissions);
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.CheckUnsavedChanges();
			this.Close();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			this.SaveRoleChanges();
		}

		/// <summary>
		/// The flag is cleared even when the user answers No, so the discarded edits remain on
		/// screen without a further prompt.
		/// </summary>
		private void CheckUnsavedChanges ()
		{
			if (this.unsavedChanges)
			{
				if (MessageBox.Show(this._rm.GetString("securitySettings_Question_SaveRoleQuestion"), this._rm.GetString("securitySettings_Question_SaveRole"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					this.SaveRoleChanges();
				}
			}
			this.unsavedChanges = false;
		}

		/// <summary>
		/// Replaces the role's stored access: all feature, project and report rows for the role are
		/// deleted, then one row is added for each checked item.
		/// </summary>
		private void SaveRoleChanges ()
		{
			int securityRoleId = this.securityRoleComboBox.GetSelectedItemValue();
			SecurityRoleFeatures roleFeatures = new SecurityRoleFeatures();
			roleFeatures.Delete (securityRoleId);
			SecurityRoleProjects projectFeatures = new SecurityRoleProjects();
			projectFeatures.Delete (securityRoleId);
			SecurityRoleReports reportFeatures = new SecurityRoleReports();
			reportFeatures.Delete(securityRoleId);

			int selectedIndex;

			for (int i = 0; i < this.roleFeaturesCheckedListBox.CheckedIndices.Count; ++i)
			{
				selectedIndex = this.roleFeaturesCheckedListBox.CheckedIndices[i];
				// Each checked index is selected in turn so that SelectedValue yields its id; both
				// feature lists write into the same SecurityRoleFeatures store.
				this.roleFeaturesCheckedListBox.SelectedIndex = selectedIndex;
				roleFeatures.AddNewRoleFeature(securityRoleId, (int)this.roleFeaturesCheckedListBox.SelectedValue);
			}

			for (int i = 0; i < this.roleProjectFeaturesCheckedListBox.CheckedIndices.Count; ++i)
			{
				selectedIndex = this.roleProjectFeaturesCheckedListBox.CheckedIndices[i];
				this.roleProjectFeaturesCheckedListBox.SelectedIndex = selectedIndex;
				roleFeatures.AddNewRoleFeature(securityRoleId, (int)this.roleProjectFeaturesCheckedListBox.SelectedValue);
			}

			for (int i = 0; i < this.reportsCheckedListBox.CheckedIndices.Count; ++i)
			{
				selectedIndex = this.reportsCheckedListBox.CheckedIndices[i];
				this.reportsCheckedListBox.SelectedIndex = selectedIndex;
				reportFeatures.AddNewRoleReport(securityRoleId, (int)this.reportsCheckedListBox.SelectedValue);
			}

			// Projects are stored minimally: a checked node is saved alone and its descendants are
			// not visited, while an unchecked node is searched for checked descendants. For
			// example, with the root unchecked and one child checked, only that child's id is
			// stored.
			foreach (TreeNode node in this.projectsTreeView.Nodes)
			{
				if (node.Checked)
				{
					projectFeatures.AddNewRoleProject(securityRoleId, (int)node.Tag);
				}
				else
				{
					this.AddRoleProjectsRecursively(securityRoleId, node);
				}
			}
			this.unsavedChanges = false;
			this.saveButton.Enabled = false;


		}

		/// <summary>
		/// Applies the same checked-stops, unchecked-descends rule to every level below a root
		/// node.
		/// </summary>
		private void AddRoleProjectsRecursively (int securityRoleId, TreeNode node)
		{
			foreach (TreeNode childNode in node.Nodes)
			{
				if (childNode.Checked)
				{
					SecurityRoleProjects roleProjects = new SecurityRoleProjects ();
					roleProjects.AddNewRoleProject(securityRoleId, (int)childNode.Tag);
				}
				else
				{
					this.AddRoleProjectsRecursively(securityRoleId, childNode);
				}
			}
		}

		/// <summary>
		/// New roles are always non-admin; the role is created only when the input box returns OK,
		/// and its new id is passed on so the refresh selects it.
		/// </summary>
		private void addNewRoleButton_Click(object sender, EventArgs e)
		{
			this.CheckUnsavedChanges();

			SecurityRole securityRole = new SecurityRole();
			securityRole.IsAdmin = false;
			string roleName = "";
			DialogResult dr = UIUtils.InputBox(this._rm.GetString("securitySettings_NewSecurityRole"), this._rm.GetString("securitySettings_RoleName"), this._rm.GetString("securitySettings_EnterRoleName"), "", out roleName);
			if (dr == DialogResult.OK)
			{
				securityRole.RoleName = roleName;
				SecurityRoles securityRoles = new SecurityRoles();
				securityRole.SecurityRoleId = securityRoles.AddSecurityRole(securityRole);
				RefreshSecurityRoles(securityRole.SecurityRoleId);
			}
		}

		private void editRoleButton_Click(object sender, EventArgs e)
		{
			this.CheckUnsavedChanges();
			SecurityRoles securityRoles = new SecurityRoles();
			SecurityRole securityRole = securityRoles.GetBySecurityRoleId(this.securityRoleComboBox.GetSelectedItemValue());
			// The input box writes the edited name straight into securityRole.RoleName, which is
			// saved and reselected only on OK.
			DialogResult dr = UIUtils.InputBox(this._rm.GetString("securitySettings_EditSecurityRole"), this._rm.GetString("securitySettings_RoleName"), this._rm.GetString("securitySettings_EnterRoleName"), securityRole.RoleName, out securityRole.RoleName);
			if (dr == DialogResult.OK)
			{
				securityRoles.UpdateSecurityRole(securityRole);
				RefreshSecurityRoles(securityRole.SecurityRoleId);
			}
		}

		/// <summary>
		/// Only a Yes answer proceeds, and a role that IsRoleUsed reports as in use is not deleted;
		/// after deletion, refreshing with 0 falls back to the first role.
		/// </summary>
		private void deleteRoleButton_Click(object sender, EventArgs e)
		{
			SecurityRoles securityRoles = new SecurityRoles();
			SecurityRole securityRole = securityRoles.GetBySecurityRoleId(this.securityRoleComboBox.GetSelectedItemValue());
			if (MessageBox.Show(String.Format(this._rm.GetString("securitySettings_Question_ConfirmDeleteQuestion"), securityRole.RoleName), this._rm.GetString("securitySettings_Question_ConfirmDelete"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
			{
				if (securityRoles.IsRoleUsed(securityRole.SecurityRoleId))
				{
					MessageBox.Show(this._rm.GetString("securitySettings_Error_CannotDeleteMessage"), this._rm.GetString("securitySettings_Error_CannotDelete"), MessageBoxButtons.OK);
					return;
				}
				securityRoles.Delete(securityRole.SecurityRoleId);
				RefreshSecurityRoles(0);
			}
		}

		private void copyRoleButton_Click(object sender, EventArgs e)
		{
			this.CheckUnsavedChanges();
			SecurityRoles securityRoles = new SecurityRoles();
			// The copy's new id is selected after the refresh.
			int securityRoleId = securityRoles.CopySecurityRole(this.securityRoleComboBox.GetSelectedItemValue());
			RefreshSecurityRoles(securityRoleId);
		}

		#endregion

		/// <summary>
		/// Relies on _selectedRole from the last role selection; the button is disabled for admin
		/// roles.
		/// </summary>
		private void advancedButton_Click(object sender, System.EventArgs e)
		{
			SecuritySettingsAdvancedForm advancedSecuritySettings = new SecuritySettingsAdvancedForm();
			advancedSecuritySettings.SecurityRoleId = this._selectedRole.SecurityRoleId;
			advancedSecuritySettings.ShowDialog(this);
		}

		/// <summary>
		/// This handler and the next two flag only user edits and enable Save; code-driven checks
		/// pass while internalChanges is true.
		/// </summary>
		private void roleFeaturesCheckedListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (!this.internalChanges)
			{
				this.unsavedChanges = true;
				this.saveButton.Enabled = true;
			}
		}

		private void roleProjectFeaturesCheckedListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (!this.internalChanges)
			{
				this.unsavedChanges = true;
				this.saveButton.Enabled = true;
			}
		}

		private void reportsCheckedListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (!this.internalChanges)
			{
				this.unsavedChanges = true;
				this.saveButton.Enabled = true;
			}
		}

		/// <summary>
		/// After the dirty flag is handled, checking a node checks all of its descendants and
		/// unchecking a node clears every ancestor. For example, unchecking a sub-project unchecks
		/// its parent project and the root, but leaves the sibling nodes as they are.
		/// </summary>
		private void projectsTreeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (!this.internalChanges)
			{
				this.unsavedChanges = true;
				this.saveButton.Enabled = true;
			}
			if (e.Node.Checked)
				this.CheckAllChildNodes(e.Node);
			else
			{
				TreeNode node = e.Node;
				while (node.Parent != null)
				{
					node = node.Parent;
					node.Checked = false;
				}
			}
		}

		/// <summary>
		/// Each assignment raises AfterCheck again, which also cascades to that child's subtree, so
		/// nodes may be set more than once with the same result.
		/// </summary>
		private void CheckAllChildNodes (TreeNode node)
		{
			foreach (TreeNode childNode in node.Nodes)
			{
				childNode.Checked = true;
				CheckAllChildNodes (childNode);
			}
		}



	}
}
