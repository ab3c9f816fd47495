/*
 * Shows the defect and feature workflow steps in two tabs and lets the user add, edit, delete and
 * reorder them. Each action goes through the WorkflowSteps data layer and then calls
 * RefreshStepsListView, which reloads both lists. After the reload, RefreshButtons recomputes
 * which buttons are enabled. The tab index is cast to and from WorkflowStepTypes, so the tab order
 * must match that enum's numeric values. Each list item keeps its step's WorkflowStepId in Tag,
 * and the edit, delete and move helpers pass that id to the data layer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using System.Resources;
using System.Reflection;

namespace Telrino.OnTime.UserInterface
{
    public class ManageWorkflowStepsForm : Form
    {
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.ListView defectStepsListView;
	private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button defectAddNewStepButton;
	private System.Windows.Forms.Button defectEditStepButton;
	private System.Windows.Forms.Button defectDeleteStepButton;
	private System.Windows.Forms.Button defectMoveUpButton;
	private System.Windows.Forms.Button defectMoveDownButton;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.ColumnHeader columnHeader2;
	private System.Windows.Forms.Button featureAddNewStepButton;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ListView featureStepsListView;
	private System.Windows.Forms.ColumnHeader columnHeader3;
	private System.Windows.Forms.ColumnHeader columnHeader4;
	private System.Windows.Forms.Button featureEditStepButton;
	private System.Windows.Forms.Button featureDeleteStepButton;
	private System.Windows.Forms.Button featureMoveUpButton;
	private System.Windows.Forms.Button featureMoveDownButton;
	private System.Windows.Forms.TabControl mainTabControl;

	private User currentUser;
	private System.ComponentModel.Container components = null;
	private System.Resources.ResourceManager _rm;

	/// <summary>
	/// Write-only property. It selects a tab by casting the enum to int: the value 0 selects the
	/// first tab and 1 the second. AddStep relies on the same mapping in reverse.
	/// </summary>
	public WorkflowStepTypes SelectedWorkflowStepType
	{
		set{mainTabControl.SelectedIndex = (int)value;}
	}

	public ManageWorkflowStepsForm() {
		InitializeComponent();
		// Resource manager used at runtime by Localize and DeleteStep. The designer's own
		// `resources` instance inside InitializeComponent is used only for the icon.
		_rm = new ResourceManager("Telrino.OnTime.UserInterface.OnTimeWin", Assembly.GetExecutingAssembly());
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if(components != null){
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent() {
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManageWorkflowStepsForm));
		this.mainTabControl = new System.Windows.Forms.TabControl();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.defectAddNewStepButton = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.defectStepsListView = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.defectEditStepButton = new System.Windows.Forms.Button();
		this.defectDeleteStepButton = new System.Windows.Forms.Button();
		this.defectMoveUpButton = new System.Windows.Forms.Button();
		this.defectMoveDownButton = new System.Windows.Forms.Button();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.featureAddNewStepButton = new System.Windows.Forms.Button();
		this.label2 = new System.Windows.Forms.Label();
		this.featureStepsListView = new System.Windows.Forms.ListView();
		this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
		this.featureEditStepButton = new System.Windows.Forms.Button();
		this.featureDeleteStepButton = new System.Windows.Forms.Button();
		this.featureMoveUpButton = new System.Windows.Forms.Button();
		this.featureMoveDownButton = new System.Windows.Forms.Button();
		this.closeButton = new System.Windows.Forms.Button();
		this.mainTabControl.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.SuspendLayout();
		// 
		// mainTabControl
		// 
		this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.mainTabControl.Controls.Add(this.tabPage1);
		this.mainTabControl.Controls.Add(this.tabPage2);
		this.mainTabControl.Location = new System.Drawing.Point(4, 4);
		this.mainTabControl.Name = "mainTabControl";
		this.mainTabControl.SelectedIndex = 0;
		this.mainTabControl.Size = new System.Drawing.Size(460, 324);
		this.mainTabControl.TabIndex = 0;
		// 
		// tabPage1
		// 
		this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabPage1.Controls.Add(this.defectAddNewStepButton);
		this.tabPage1.Controls.Add(this.label1);
		this.tabPage1.Controls.Add(this.defectStepsListView);
		this.tabPage1.Controls.Add(this.defectEditStepButton);
		this.tabPage1.Controls.Add(this.defectDeleteStepButton);
		this.tabPage1.Controls.Add(this.defectMoveUpButton);
		this.tabPage1.Controls.Add(this.defectMoveDownButton);
		this.tabPage1.Location = new System.Drawing.Point(4, 22);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Size = new System.Drawing.Size(452, 298);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = "res_manageWorkflow_DefectsTab";
		// 
		// defectAddNewStepButton
		// 
		this.defectAddNewStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.defectAddNewStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.defectAddNewStepButton.Location = new System.Drawing.Point(368, 20);
		this.defectAddNewStepButton.Name = "defectAddNewStepButton";
		this.defectAddNewStepButton.TabIndex = 2;
		this.defectAddNewStepButton.Text = "res_manageWorkflow_AddNew";
		this.defectAddNewStepButton.Click += new System.EventHandler(this.defectAddNewStepButton_Click);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 4);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(204, 16);
		this.label1.TabIndex = 1;
		this.label1.Text = "res_manageWorkflow_DefectsLabel";
		this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		// 
		// defectStepsListView
		// 
		this.defectStepsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.defectStepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader2});
		this.defectStepsListView.FullRowSelect = true;
		this.defectStepsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.defectStepsListView.HideSelection = false;
		this.defectStepsListView.Location = new System.Drawing.Point(8, 20);
		this.defectStepsListView.MultiSelect = false;
		this.defectStepsListView.Name = "defectStepsListView";
		this.defectStepsListView.Size = new System.Drawing.Size(352, 268);
		this.defectStepsListView.TabIndex = 0;
		this.defectStepsListView.View = System.Windows.Forms.View.Details;
		this.defectStepsListView.DoubleClick += new System.EventHandler(this.defectStepsListView_DoubleClick);
		this.defectStepsListView.SelectedIndexChanged += new System.EventHandler(this.defectStepsListView_SelectedIndexChanged);
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "Step";
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "Workflow Step Name";
		this.columnHeader2.Width = 250;
		// 
		// defectEditStepButton
		// 
		this.defectEditStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.defectEditStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.defectEditStepButton.Location = new System.Drawing.Point(368, 52);
		this.defectEditStepButton.Name = "defectEditStepButton";
		this.defectEditStepButton.TabIndex = 2;
		this.defectEditStepButton.Text = "res_manageWorkflow_Edit";
		this.defectEditStepButton.Click += new System.EventHandler(this.defectEditStepButton_Click);
		// 
		// defectDeleteStepButton
		// 
		this.defectDeleteStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.defectDeleteStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.defectDeleteStepButton.Location = new System.Drawing.Point(368, 84);
		this.defectDeleteStepButton.Name = "defectDeleteStepButton";
		this.defectDeleteStepButton.TabIndex = 2;
		this.defectDeleteStepButton.Text = "res_manageWorkflow_Delete";
		this.defectDeleteStepButton.Click += new System.EventHandler(this.defectDeleteStepButton_Click);
		// 
		// defectMoveUpButton
		// 
		this.defectMoveUpButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.defectMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.defectMoveUpButton.Location = new System.Drawing.Point(368, 148);
		this.defectMoveUpButton.Name = "defectMoveUpButton";
		this.defectMoveUpButton.TabIndex = 2;
		this.defectMoveUpButton.Text = "res_manageWorkflow_MoveUp";
		this.defectMoveUpButton.Click += new System.EventHandler(this.defectMoveUpButton_Click);
		// 
		// defectMoveDownButton
		// 
		this.defectMoveDownButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.defectMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.defectMoveDownButton.Location = new System.Drawing.Point(368, 180);
		this.defectMoveDownButton.Name = "defectMoveDownButton";
		this.defectMoveDownButton.TabIndex = 2;
		this.defectMoveDownButton.Text = "res_manageWorkflow_MoveDown";
		this.defectMoveDownButton.Click += new System.EventHandler(this.defectMoveDownButton_Click);
		// 
		// tabPage2
		// 
		this.tabPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabPage2.Controls.Add(this.featureAddNewStepButton);
		this.tabPage2.Controls.Add(this.label2);
		this.tabPage2.Controls.Add(this.featureStepsListView);
		this.tabPage2.Controls.Add(this.featureEditStepButton);
		this.tabPage2.Controls.Add(this.featureDeleteStepButton);
		this.tabPage2.Controls.Add(this.featureMoveUpButton);
		this.tabPage2.Controls.Add(this.featureMoveDownButton);
		this.tabPage2.Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Size = new System.Drawing.Size(452, 298);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = "res_manageWorkflow_FeaturesTab";
		// 
		// featureAddNewStepButton
		// 
		this.featureAddNewStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.featureAddNewStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.featureAddNewStepButton.Location = new System.Drawing.Point(368, 20);
		this.featureAddNewStepButton.Name = "featureAddNewStepButton";
		this.featureAddNewStepButton.TabIndex = 8;
		this.featureAddNewStepButton.Text = "res_manageWorkflow_AddNew";
		this.featureAddNewStepButton.Click += new System.EventHandler(this.featureAddNewStepButton_Click);
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(8, 4);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(204, 16);
		this.label2.TabIndex = 4;
		this.label2.Text = "res_manageWorkflow_FeaturesLabel";
		this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		// 
		// featureStepsListView
		// 
		this.featureStepsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.featureStepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader3,
																					   this.columnHeader4});
		this.featureStepsListView.FullRowSelect = true;
		this.featureStepsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.featureStepsListView.HideSelection = false;
		this.featureStepsListView.Location = new System.Drawing.Point(8, 20);
		this.featureStepsListView.MultiSelect = false;
		this.featureStepsListView.Name = "featureStepsListView";
		this.featureStepsListView.Size = new System.Drawing.Size(352, 268);
		this.featureStepsListView.TabIndex = 3;
		this.featureStepsListView.View = System.Windows.Forms.View.Details;
		this.featureStepsListView.DoubleClick += new System.EventHandler(this.featureStepsListView_DoubleClick);
		this.featureStepsListView.SelectedIndexChanged += new System.EventHandler(this.featureStepsListView_SelectedIndexChanged);
		// 
		// columnHeader3
		// 
		this.columnHeader3.Text = "Step";
		// 
		// columnHeader4
		// 
		this.columnHeader4.Text = "Workflow Step Name";
		this.columnHeader4.Width = 250;
		// 
		// featureEditStepButton
		// 
		this.featureEditStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.featureEditStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.featureEditStepButton.Location = new System.Drawing.Point(368, 52);
		this.featureEditStepButton.Name = "featureEditStepButton";
		this.featureEditStepButton.TabIndex = 9;
		this.featureEditStepButton.Text = "res_manageWorkflow_Edit";
		this.featureEditStepButton.Click += new System.EventHandler(this.featureEditStepButton_Click);
		// 
		// featureDeleteStepButton
		// 
		this.featureDeleteStepButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.featureDeleteStepButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.featureDeleteStepButton.Location = new System.Drawing.Point(368, 84);
		this.featureDeleteStepButton.Name = "featureDeleteStepButton";
		this.featureDeleteStepButton.TabIndex = 7;
		this.featureDeleteStepButton.Text = "res_manageWorkflow_Delete";
		this.featureDeleteStepButton.Click += new System.EventHandler(this.featureDeleteStepButton_Click);
		// 
		// featureMoveUpButton
		// 
		this.featureMoveUpButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.featureMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.featureMoveUpButton.Location = new System.Drawing.Point(368, 148);
		this.featureMoveUpButton.Name = "featureMoveUpButton";
		this.featureMoveUpButton.TabIndex = 5;
		this.featureMoveUpButton.Text = "res_manageWorkflow_MoveUp";
		this.featureMoveUpButton.Click += new System.EventHandler(this.featureMoveUpButton_Click);
		// 
		// featureMoveDownButton
		// 
		this.featureMoveDownButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.featureMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.featureMoveDownButton.Location = new System.Drawing.Point(368, 180);
		this.featureMoveDownButton.Name = "featureMoveDownButton";
		this.featureMoveDownButton.TabIndex = 6;
		this.featureMoveDownButton.Text = "res_manageWorkflow_MoveDown";
		this.featureMoveDownButton.Click += new System.EventHandler(this.featureMoveDownButton_Click);
		// 
		// closeButton
		// 
		this.closeButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.closeButton.Location = new System.Drawing.Point(388, 332);
		this.closeButton.Name = "closeButton";
		this.closeButton.TabIndex = 1;
		this.closeButton.Text = "res_close_Button";
		// 
		// ManageWorkflowStepsForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(468, 362);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.mainTabControl);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "ManageWorkflowStepsForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "res_manageWorkflow_Form";
		this.Load += new System.EventHandler(this.ManageWorkflowStepsForm_Load);
		this.mainTabControl.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.tabPage2.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private void ManageWorkflowStepsForm_Load(object sender, EventArgs e)
	{
		// Read from AppDomain data stored under "CurrentUser". The result is null if nothing is
		// stored, and the cast throws if an object of another type is stored there.
		currentUser = (User)AppDomain.CurrentDomain.GetData("CurrentUser");

		Localize();
		RefreshStepsListView();
	}

	private void Localize()
	{
		// ColumnHeader is a Component, not a Control, so the four header texts are set below by
		// key.
		Utils.LocalizeControls(this, _rm, "res_");

		columnHeader1.Text = _rm.GetString("manageWorkflow_StepColumnName");
		columnHeader2.Text = _rm.GetString("manageWorkflow_WorkflowStepNameColumnName");
		
		columnHeader3.Text = _rm.GetString("manageWorkflow_StepColumnName");
		columnHeader4.Text = _rm.GetString("manageWorkflow_WorkflowStepNameColumnName");
	}
	
	private void RefreshStepsListView()
	{
		// Rebuilds both lists from scratch, so any selection is lost. The Tag values are later
		// unboxed with (int), so the WorkflowStepId column must hold an int.
		WorkflowSteps workflowSteps = new WorkflowSteps();

		defectStepsListView.Items.Clear();
		featureStepsListView.Items.Clear();

		DataSet ds = workflowSteps.GetByWorkflowStepType(WorkflowStepTypes.Defect);
		foreach(DataRow dr in ds.Tables[0].Rows)
		{
			string[] itemDescription = {dr["Step"].ToString(), dr["Name"].ToString()};
			ListViewItem listViewItem = new ListViewItem(itemDescription);
			listViewItem.Tag = dr["WorkflowStepId"];

			defectStepsListView.Items.Add(listViewItem);
		}

		ds = workflowSteps.GetByWorkflowStepType(WorkflowStepTypes.Feature);
		foreach(DataRow dr in ds.Tables[0].Rows)
		{
			string[] itemDescription = {dr["Step"].ToString(), dr["Name"].ToString()};
			ListViewItem listViewItem = new ListViewItem(itemDescription);
			listViewItem.Tag = dr["WorkflowStepId"];

			featureStepsListView.Items.Add(listViewItem);
		}

		// Both lists were just cleared and nothing is selected, so this disables every edit,
		// delete and move button until the user picks a row again.
		RefreshButtons();
	}

	private void RefreshButtons()
	{
		// Each list has MultiSelect off, so Count is 0 or 1. Because && short-circuits,
		// SelectedIndices[0] is read only when a row is selected. For example, with 3 rows and
		// index 2 selected, Move Up is enabled and Move Down is not.
		defectEditStepButton.Enabled = defectStepsListView.SelectedItems.Count == 1;
		defectDeleteStepButton.Enabled = defectStepsListView.SelectedItems.Count == 1;
		defectMoveUpButton.Enabled = defectStepsListView.SelectedItems.Count == 1 && defectStepsListView.SelectedIndices[0] > 0;
		defectMoveDownButton.Enabled = defectStepsListView.SelectedItems.Count == 1 && defectStepsListView.SelectedIndices[0] < defectStepsListView.Items.Count - 1;

		featureEditStepButton.Enabled = featureStepsListView.SelectedItems.Count == 1;
		featureDeleteStepButton.Enabled = featureStepsListView.SelectedItems.Count == 1;
		featureMoveUpButton.Enabled = featureStepsListView.SelectedItems.Count == 1 && featureStepsListView.SelectedIndices[0] > 0;
		featureMoveDownButton.Enabled = featureStepsListView.SelectedItems.Count == 1 && featureStepsListView.SelectedIndices[0] < featureStepsListView.Items.Count - 1;
	}

	private void EditStep(ListView listView)
	{
		// The count is checked again here because a double-click reaches this method without going
		// through the button state.
		if(listView.SelectedItems.Count == 1)
		{
			AddEditWorkflowStepForm newForm = new AddEditWorkflowStepForm();
			newForm.WorkflowStepToEditId = (int)listView.SelectedItems[0].Tag;
			// The dialog is modal. The lists reload after it closes whatever the dialog result, so
			// a cancelled edit also refreshes.
			newForm.ShowDialog();

			RefreshStepsListView();
		}
	}

	private void AddStep()
	{
		AddEditWorkflowStepForm newForm = new AddEditWorkflowStepForm();
		// Both add buttons call this method, so the new step's type comes from the active tab
		// rather than from the clicked button. The two agree because each button sits on its own
		// tab.
		newForm.SelectedWorkflowStepType = (WorkflowStepTypes)mainTabControl.SelectedIndex;
		newForm.ShowDialog();

		RefreshStepsListView();
	}

	private void DeleteStep(ListView listView)
	{
		// The confirmation box appears only when one row is selected, because && skips it
		// otherwise. Only a Yes answer deletes.
		if(listView.SelectedItems.Count == 1 && MessageBox.Show(_rm.GetString("manageWorkflow_DeleteStepMessage"), _rm.GetString("manageWorkflow_DeleteStepHeader"), MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			WorkflowSteps workflowSteps = new WorkflowSteps();
			workflowSteps.Delete((int)listView.SelectedItems[0].Tag);

			RefreshStepsListView();
		}
	}

	private void MoveUp(ListView listView)
	{
		// These guards mirror RefreshButtons. The data layer reorders the step by id, and the
		// reload then shows the new Step order.
		if(listView.SelectedItems.Count == 1 && listView.SelectedIndices[0] > 0)
		{
			WorkflowSteps workflowSteps = new WorkflowSteps();
			workflowSteps.MoveUp((int)listView.SelectedItems[0].Tag);

			RefreshStepsListView();
		}
	}

	private void MoveDown(ListView listView)
	{
		if(listView.SelectedItems.Count == 1 && listView.SelectedIndices[0] < listView.Items.Count - 1)
		{
			WorkflowSteps workflowSteps = new WorkflowSteps();
			workflowSteps.MoveDown((int)listView.SelectedItems[0].Tag);

			RefreshStepsListView();
		}
	}

	private void defectAddNewStepButton_Click(object sender, EventArgs e)
	{
		AddStep();
	}

	private void defectEditStepButton_Click(object sender, EventArgs e)
	{
		EditStep(defectStepsListView);
	}

	private void defectDeleteStepButton_Click(object sender, EventArgs e)
	{
		DeleteStep(defectStepsListView);
	}

	private void defectMoveUpButton_Click(object sender, EventArgs e)
	{
		MoveUp(defectStepsListView);
	}

	private void defectMoveDownButton_Click(object sender, EventArgs e)
	{
		MoveDown(defectStepsListView);
	}
	
	private void featureAddNewStepButton_Click(object sender, EventArgs e)
	{
		AddStep();
	}

	private void featureEditStepButton_Click(object sender, EventArgs e)
	{
		EditStep(featureStepsListView);
	}

	private void featureDeleteStepButton_Click(object sender, EventArgs e)
	{
		DeleteStep(featureStepsListView);
	}

	private void featureMoveUpButton_Click(object sender, EventArgs e)
	{
		MoveUp(featureStepsListView);
	}

	private void featureMoveDownButton_Click(object sender, EventArgs e)
	{
		MoveDown(featureStepsListView);
	}

	private void featureStepsListView_SelectedIndexChanged(object sender, EventArgs e)
	{
		RefreshButtons();
	}

	private void defectStepsListView_SelectedIndexChanged(object sender, EventArgs e)
	{
		RefreshButtons();
	}

	private void defectStepsListView_DoubleClick(object sender, EventArgs e)
	{
		EditStep(defectStepsListView);
	}

	private void featureStepsListView_DoubleClick(object sender, EventArgs e)
	{
		EditStep(featureStepsListView);
	}
    }//public class ManageWorkflowStepsForm : Form
}//namespace Telrino.OnTime.UserInterface
