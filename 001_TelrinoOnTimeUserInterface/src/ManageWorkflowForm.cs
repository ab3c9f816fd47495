/*
 * Runs a modal dialog for managing workflows and their ordered steps, with one tab each for
 * defects, features and tasks, and a workflow list above a steps list on each tab.
 * `_currentItemType` decides which tab's lists the shared refresh and bind helpers fill. The
 * caller sets it through `ItemType`, and switching tabs changes it. Choosing a single workflow
 * stores its id, loads the whole workflow, and binds its sorted steps. Choosing a step then looks
 * that step up in the loaded workflow's collection. The add, edit, copy, delete and move helpers
 * act on these selection fields and then reload the affected list so the selection handlers reset
 * the buttons.
 */
#region

using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

#endregion

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Dialog for managing defect, feature and task workflows and their steps.
	/// </summary>
	public class ManageWorkflowForm : Form
	{
		#region Member Variables

		private AxoGroupBox axoGroupBox1;
		private AxoGroupBox axoGroupBox2;
		private Button okButton;
		private TabControl workflowTabControl;
		private ListView defectworkflowListView;
		private ListView defectworkflowStepsListView;
		private Button addDefectWorkflowButton;
		private Button editDefectWorkflowButton;
		private Button deleteDefectWorkflowButton;
		private Button addDefectWorkflowStepButton;
		private Button editDefectWorkflowStepButton;
		private Button deleteDefectWorkflowStepButton;
		private TabPage defectWorkflowTabPage;
		private TabPage featureWorkflowTabPage;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private AxoGroupBox axoGroupBox3;
		private AxoGroupBox axoGroupBox4;
		private ListView featureworkflowListView;
		private ListView featureworkflowStepsListView;
		private Button addFeatureWorkflowStepButton;
		private Button deleteFeatureWorkflowStepButton;
		private Button editFeatureWorkflowStepButton;
		private Button addFeatureWorkflowButton;
		private Button editFeatureWorkflowButton;
		private Button deleteFeatureWorkflowButton;
		private ColumnHeader defectWorkflowNameColumn;
		private ColumnHeader defectWorkflowStepNameColumn;
		private ColumnHeader featureWorkflowNameColumn;
		private ColumnHeader featureWorkflowStepNameColumn;
		private ColumnHeader defectWorkflowStepOrderColumn;
		private ColumnHeader featureWorkflowStepOrderColumn;
		private Button defectWorkflowStepMoveUpButton;
		private Button defectWorkflowStepMoveDownButton;
		private Button featureWorkflowStepMoveUpButton;
		private Button featureWorkflowStepMoveDownButton;
		private ColumnHeader defectWorkflowDescriptionColumn;
		private ColumnHeader featureWorkflowDescriptionColumn;
		/// <summary>
		/// Used by `Localize` and for the delete confirmation prompts.
		/// </summary>
		private ResourceManager _rm;
		/// <summary>
		/// Supplies `ItemTypeReplacementStrings` to localization.
		/// </summary>
		private GlobalSettings _gs;
		private Button copyDefectWorkflowButton;
		private Button copyFeatureWorkflowButton;
		private TabPage taskWorkflowTabPage;
		private AxoGroupBox axoGroupBox5;
		private Button copyTaskWorkflowButton;
		private Button deleteTaskWorkflowButton;
		private Button editTaskWorkflowButton;
		private Button addTaskWorkflowButton;
		private ListView taskWorkflowListView;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private AxoGroupBox axoGroupBox6;
		private ListView taskWorkflowStepsListView;
		private Button addTaskWorkflowStepButton;
		private Button editTaskWorkflowStepButton;
		private Button deleteTaskWorkflowStepButton;
		private Button taskWorkflowStepMoveUpButton;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private Button taskWorkflowStepMoveDownButton;

		/// <summary>
		/// Selection state shared by all three tabs. The ids come from the list items' `Tag`
		/// values, and the objects come from the most recently loaded workflow.
		/// </summary>
		private int _selectedWorkflowId;
		private int _selectedWorkflowStepId;
		private Workflow _selectedWorkflow;
		private WorkflowStep _selectedWorkflowStep;

		/// <summary>
		/// Data-access objects created once and reused for every load, save and delete while the
		/// dialog is open.
		/// </summary>
		private Workflows _workflows;
		private WorkflowSteps _workflowSteps;

		/// <summary>
		/// Chooses which tab's controls `RefreshWorkflows` and `BindWorkflowSteps` work on. It is
		/// kept in step with the visible tab.
		/// </summary>
		private ItemTypes _currentItemType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion Member Variables

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here, and only when disposing is true; the
			// base call runs in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ManageWorkflowForm ) );
			this.defectworkflowListView = new System.Windows.Forms.ListView();
			this.defectWorkflowNameColumn = new System.Windows.Forms.ColumnHeader();
			this.defectWorkflowDescriptionColumn = new System.Windows.Forms.ColumnHeader();
			this.defectworkflowStepsListView = new System.Windows.Forms.ListView();
			this.defectWorkflowStepNameColumn = new System.Windows.Forms.ColumnHeader();
			this.defectWorkflowStepOrderColumn = new System.Windows.Forms.ColumnHeader();
			this.axoGroupBox1 = new Telrino.WinControls.AxoGroupBox();
			this.copyDefectWorkflowButton = new System.Windows.Forms.Button();
			this.addDefectWorkflowButton = new System.Windows.Forms.Button();
			this.editDefectWorkflowButton = new System.Windows.Forms.Button();
			this.deleteDefectWorkflowButton = new System.Windows.Forms.Button();
			this.axoGroupBox2 = new Telrino.WinControls.AxoGroupBox();
			this.addDefectWorkflowStepButton = new System.Windows.Forms.Button();
			this.editDefectWorkflowStepButton = new System.Windows.Forms.Button();
			this.deleteDefectWorkflowStepButton = new System.Windows.Forms.Button();
			this.defectWorkflowStepMoveUpButton = new System.Windows.Forms.Button();
			this.defectWorkflowStepMoveDownButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.workflowTabControl = new System.Windows.Forms.TabControl();
			this.defectWorkflowTabPage = new System.Windows.Forms.TabPage();
			this.featureWorkflowTabPage = new System.Windows.Forms.TabPage();
			this.axoGroupBox3 = new Telrino.WinControls.AxoGroupBox();
			this.featureworkflowStepsListView = new System.Windows.Forms.ListView();
			this.featureWorkflowStepNameColumn = new System.Windows.Forms.ColumnHeader();
			this.featureWorkflowStepOrderColumn = new System.Windows.Forms.ColumnHeader();
			this.addFeatureWorkflowStepButton = new System.Windows.Forms.Button();
			this.editFeatureWorkflowStepButton = new System.Windows.Forms.Button();
			this.deleteFeatureWorkflowStepButton = new System.Windows.Forms.Button();
			this.featureWorkflowStepMoveUpButton = new System.Windows.Forms.Button();
			this.featureWorkflowStepMoveDownButton = new System.Windows.Forms.Button();
			this.axoGroupBox4 = new Telrino.WinControls.AxoGroupBox();
			this.copyFeatureWorkflowButton = new System.Windows.Forms.Button();
			this.deleteFeatureWorkflowButton = new System.Windows.Forms.Button();
			this.editFeatureWorkflowButton = new System.Windows.Forms.Button();
			this.addFeatureWorkflowButton = new System.Windows.Forms.Button();
			this.featureworkflowListView = new System.Windows.Forms.ListView();
			this.featureWorkflowNameColumn = new System.Windows.Forms.ColumnHeader();
			this.featureWorkflowDescriptionColumn = new System.Windows.Forms.ColumnHeader();
			this.taskWorkflowTabPage = new System.Windows.Forms.TabPage();
			this.axoGroupBox6 = new Telrino.WinControls.AxoGroupBox();
			this.taskWorkflowStepsListView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.addTaskWorkflowStepButton = new System.Windows.Forms.Button();
			this.editTaskWorkflowStepButton = new System.Windows.Forms.Button();
			this.deleteTaskWorkflowStepButton = new System.Windows.Forms.Button();
			this.taskWorkflowStepMoveUpButton = new System.Windows.Forms.Button();
			this.taskWorkflowStepMoveDownButton = new System.Windows.Forms.Button();
			this.axoGroupBox5 = new Telrino.WinControls.AxoGroupBox();
			this.copyTaskWorkflowButton = new System.Windows.Forms.Button();
			this.deleteTaskWorkflowButton = new System.Windows.Forms.Button();
			this.editTaskWorkflowButton = new System.Windows.Forms.Button();
			this.addTaskWorkflowButton = new System.Windows.Forms.Button();
			this.taskWorkflowListView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.axoGroupBox1.SuspendLayout();
			this.axoGroupBox2.SuspendLayout();
			this.workflowTabControl.SuspendLayout();
			this.defectWorkflowTabPage.SuspendLayout();
			this.featureWorkflowTabPage.SuspendLayout();
			this.axoGroupBox3.SuspendLayout();
			this.axoGroupBox4.SuspendLayout();
			this.taskWorkflowTabPage.SuspendLayout();
			this.axoGroupBox6.SuspendLayout();
			this.axoGroupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// defectworkflowListView
			// 
			this.defectworkflowListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                       	this.defectWorkflowNameColumn,
			                                                                                       	this.defectWorkflowDescriptionColumn
			                                                                                       } );
			this.defectworkflowListView.FullRowSelect = true;
			this.defectworkflowListView.GridLines = true;
			this.defectworkflowListView.HideSelection = false;
			this.defectworkflowListView.Location = new System.Drawing.Point( 8, 20 );
			this.defectworkflowListView.MultiSelect = false;
			this.defectworkflowListView.Name = "defectworkflowListView";
			this.defectworkflowListView.Size = new System.Drawing.Size( 316, 108 );
			this.defectworkflowListView.TabIndex = 0;
			this.defectworkflowListView.View = System.Windows.Forms.View.Details;
			this.defectworkflowListView.DoubleClick += new System.EventHandler( this.defectworkflowListView_DoubleClick );
			this.defectworkflowListView.SelectedIndexChanged += new System.EventHandler( this.defectworkflowListView_SelectedIndexChanged );
			// 
			// defectWorkflowNameColumn
			// 
			this.defectWorkflowNameColumn.Text = "res_workflowNameColumnName";
			this.defectWorkflowNameColumn.Width = 120;
			// 
			// defectWorkflowDescriptionColumn
			// 
			this.defectWorkflowDescriptionColumn.Text = "res_workflowDescriptionColumnName";
			this.defectWorkflowDescriptionColumn.Width = 180;
			// 
			// defectworkflowStepsListView
			// 
			this.defectworkflowStepsListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                            	this.defectWorkflowStepNameColumn,
			                                                                                            	this.defectWorkflowStepOrderColumn
			                                                                                            } );
			this.defectworkflowStepsListView.FullRowSelect = true;
			this.defectworkflowStepsListView.GridLines = true;
			this.defectworkflowStepsListView.HideSelection = false;
			this.defectworkflowStepsListView.Location = new System.Drawing.Point( 8, 20 );
			this.defectworkflowStepsListView.MultiSelect = false;
			this.defectworkflowStepsListView.Name = "defectworkflowStepsListView";
			this.defectworkflowStepsListView.Size = new System.Drawing.Size( 316, 152 );
			this.defectworkflowStepsListView.TabIndex = 0;
			this.defectworkflowStepsListView.View = System.Windows.Forms.View.Details;
			this.defectworkflowStepsListView.DoubleClick += new System.EventHandler( this.defectworkflowStepsListView_DoubleClick );
			this.defectworkflowStepsListView.SelectedIndexChanged += new System.EventHandler( this.defectworkflowStepsListView_SelectedIndexChanged );
			// 
			// defectWorkflowStepNameColumn
			// 
			this.defectWorkflowStepNameColumn.Text = "res_workflowStepColumnName";
			this.defectWorkflowStepNameColumn.Width = 100;
			// 
			// defectWorkflowStepOrderColumn
			// 
			this.defectWorkflowStepOrderColumn.Text = "res_workflowStepOrderColumnName";
			// 
			// axoGroupBox1
			// 
			this.axoGroupBox1.Controls.Add( this.copyDefectWorkflowButton );
			this.axoGroupBox1.Controls.Add( this.addDefectWorkflowButton );
			this.axoGroupBox1.Controls.Add( this.defectworkflowListView );
			this.axoGroupBox1.Controls.Add( this.editDefectWorkflowButton );
			this.axoGroupBox1.Controls.Add( this.deleteDefectWorkflowButton );
			this.axoGroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox1.Location = new System.Drawing.Point( 4, 4 );
			this.axoGroupBox1.Name = "axoGroupBox1";
			this.axoGroupBox1.Size = new System.Drawing.Size( 416, 136 );
			this.axoGroupBox1.TabIndex = 1;
			this.axoGroupBox1.TabStop = false;
			this.axoGroupBox1.Text = "res_manageWorkflow_WorkflowGroup";
			// 
			// copyDefectWorkflowButton
			// 
			this.copyDefectWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.copyDefectWorkflowButton.Location = new System.Drawing.Point( 332, 104 );
			this.copyDefectWorkflowButton.Name = "copyDefectWorkflowButton";
			this.copyDefectWorkflowButton.TabIndex = 2;
			this.copyDefectWorkflowButton.Text = "res_copyWorkflow";
			this.copyDefectWorkflowButton.Click += new System.EventHandler( this.copyDefectWorkflowButton_Click );
			// 
			// addDefectWorkflowButton
			// 
			this.addDefectWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addDefectWorkflowButton.Location = new System.Drawing.Point( 332, 20 );
			this.addDefectWorkflowButton.Name = "addDefectWorkflowButton";
			this.addDefectWorkflowButton.TabIndex = 1;
			this.addDefectWorkflowButton.Text = "res_addWorkflowButton";
			this.addDefectWorkflowButton.Click += new System.EventHandler( this.addDefectWorkflowButton_Click );
			// 
			// editDefectWorkflowButton
			// 
			this.editDefectWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editDefectWorkflowButton.Location = new System.Drawing.Point( 332, 48 );
			this.editDefectWorkflowButton.Name = "editDefectWorkflowButton";
			this.editDefectWorkflowButton.TabIndex = 1;
			this.editDefectWorkflowButton.Text = "res_editWorkflowButton";
			this.editDefectWorkflowButton.Click += new System.EventHandler( this.editDefectWorkflowButton_Click );
			// 
			// deleteDefectWorkflowButton
			// 
			this.deleteDefectWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteDefectWorkflowButton.Location = new System.Drawing.Point( 332, 76 );
			this.deleteDefectWorkflowButton.Name = "deleteDefectWorkflowButton";
			this.deleteDefectWorkflowButton.TabIndex = 1;
			this.deleteDefectWorkflowButton.Text = "res_deleteWorkflowButton";
			this.deleteDefectWorkflowButton.Click += new System.EventHandler( this.deleteDefectWorkflowButton_Click );
			// 
			// axoGroupBox2
			// 
			this.axoGroupBox2.Controls.Add( this.defectworkflowStepsListView );
			this.axoGroupBox2.Controls.Add( this.addDefectWorkflowStepButton );
			this.axoGroupBox2.Controls.Add( this.editDefectWorkflowStepButton );
			this.axoGroupBox2.Controls.Add( this.deleteDefectWorkflowStepButton );
			this.axoGroupBox2.Controls.Add( this.defectWorkflowStepMoveUpButton );
			this.axoGroupBox2.Controls.Add( this.defectWorkflowStepMoveDownButton );
			this.axoGroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox2.Location = new System.Drawing.Point( 4, 144 );
			this.axoGroupBox2.Name = "axoGroupBox2";
			this.axoGroupBox2.Size = new System.Drawing.Size( 416, 180 );
			this.axoGroupBox2.TabIndex = 2;
			this.axoGroupBox2.TabStop = false;
			this.axoGroupBox2.Text = "res_manageWorkflow_WorkflowStepsGroup";
			// 
			// addDefectWorkflowStepButton
			// 
			this.addDefectWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addDefectWorkflowStepButton.Location = new System.Drawing.Point( 332, 24 );
			this.addDefectWorkflowStepButton.Name = "addDefectWorkflowStepButton";
			this.addDefectWorkflowStepButton.TabIndex = 1;
			this.addDefectWorkflowStepButton.Text = "res_addWorkflowStepButton";
			this.addDefectWorkflowStepButton.Click += new System.EventHandler( this.addDefectWorkflowStepButton_Click );
			// 
			// editDefectWorkflowStepButton
			// 
			this.editDefectWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editDefectWorkflowStepButton.Location = new System.Drawing.Point( 332, 56 );
			this.editDefectWorkflowStepButton.Name = "editDefectWorkflowStepButton";
			this.editDefectWorkflowStepButton.TabIndex = 1;
			this.editDefectWorkflowStepButton.Text = "res_editWorkflowStepButton";
			this.editDefectWorkflowStepButton.Click += new System.EventHandler( this.editDefectWorkflowStepButton_Click );
			// 
			// deleteDefectWorkflowStepButton
			// 
			this.deleteDefectWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteDefectWorkflowStepButton.Location = new System.Drawing.Point( 332, 88 );
			this.deleteDefectWorkflowStepButton.Name = "deleteDefectWorkflowStepButton";
			this.deleteDefectWorkflowStepButton.TabIndex = 1;
			this.deleteDefectWorkflowStepButton.Text = "res_deleteWorkflowStepButton";
			this.deleteDefectWorkflowStepButton.Click += new System.EventHandler( this.deleteDefectWorkflowStepButton_Click );
			// 
			// defectWorkflowStepMoveUpButton
			// 
			this.defectWorkflowStepMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.defectWorkflowStepMoveUpButton.Location = new System.Drawing.Point( 332, 120 );
			this.defectWorkflowStepMoveUpButton.Name = "defectWorkflowStepMoveUpButton";
			this.defectWorkflowStepMoveUpButton.TabIndex = 1;
			this.defectWorkflowStepMoveUpButton.Text = "res_moveUpWorkflowStep";
			this.defectWorkflowStepMoveUpButton.Click += new System.EventHandler( this.defectWorkflowStepMoveUpButton_Click );
			// 
			// defectWorkflowStepMoveDownButton
			// 
			this.defectWorkflowStepMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.defectWorkflowStepMoveDownButton.Location = new System.Drawing.Point( 332, 152 );
			this.defectWorkflowStepMoveDownButton.Name = "defectWorkflowStepMoveDownButton";
			this.defectWorkflowStepMoveDownButton.TabIndex = 1;
			this.defectWorkflowStepMoveDownButton.Text = "res_moveDownWorkflowStep";
			this.defectWorkflowStepMoveDownButton.Click += new System.EventHandler( this.defectWorkflowStepMoveDownButton_Click );
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point( 193, 368 );
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size( 60, 24 );
			this.okButton.TabIndex = 3;
			this.okButton.Text = "res_ok_Button";
			this.okButton.Click += new System.EventHandler( this.okButton_Click );
			// 
			// workflowTabControl
			// 
			this.workflowTabControl.Controls.Add( this.defectWorkflowTabPage );
			this.workflowTabControl.Controls.Add( this.featureWorkflowTabPage );
			this.workflowTabControl.Controls.Add( this.taskWorkflowTabPage );
			this.workflowTabControl.Location = new System.Drawing.Point( 0, 4 );
			this.workflowTabControl.Name = "workflowTabControl";
			this.workflowTabControl.SelectedIndex = 0;
			this.workflowTabControl.Size = new System.Drawing.Size( 436, 356 );
			this.workflowTabControl.TabIndex = 4;
			this.workflowTabControl.SelectedIndexChanged += new System.EventHandler( this.workflowTabControl_SelectedIndexChanged );
			// 
			// defectWorkflowTabPage
			// 
			this.defectWorkflowTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.defectWorkflowTabPage.Controls.Add( this.axoGroupBox1 );
			this.defectWorkflowTabPage.Controls.Add( this.axoGroupBox2 );
			this.defectWorkflowTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.defectWorkflowTabPage.Name = "defectWorkflowTabPage";
			this.defectWorkflowTabPage.Size = new System.Drawing.Size( 428, 330 );
			this.defectWorkflowTabPage.TabIndex = 0;
			this.defectWorkflowTabPage.Text = "res_defectWorkflowTabPage";
			// 
			// featureWorkflowTabPage
			// 
			this.featureWorkflowTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.featureWorkflowTabPage.Controls.Add( this.axoGroupBox3 );
			this.featureWorkflowTabPage.Controls.Add( this.axoGroupBox4 );
			this.featureWorkflowTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.featureWorkflowTabPage.Name = "featureWorkflowTabPage";
			this.featureWorkflowTabPage.Size = new System.Drawing.Size( 428, 330 );
			this.featureWorkflowTabPage.TabIndex = 1;
			this.featureWorkflowTabPage.Text = "res_featureWorkflowTabPage";
			// 
			// axoGroupBox3
			// 
			this.axoGroupBox3.Controls.Add( this.featureworkflowStepsListView );
			this.axoGroupBox3.Controls.Add( this.addFeatureWorkflowStepButton );
			this.axoGroupBox3.Controls.Add( this.editFeatureWorkflowStepButton );
			this.axoGroupBox3.Controls.Add( this.deleteFeatureWorkflowStepButton );
			this.axoGroupBox3.Controls.Add( this.featureWorkflowStepMoveUpButton );
			this.axoGroupBox3.Controls.Add( this.featureWorkflowStepMoveDownButton );
			this.axoGroupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox3.Location = new System.Drawing.Point( 4, 144 );
			this.axoGroupBox3.Name = "axoGroupBox3";
			this.axoGroupBox3.Size = new System.Drawing.Size( 416, 180 );
			this.axoGroupBox3.TabIndex = 10;
			this.axoGroupBox3.TabStop = false;
			this.axoGroupBox3.Text = "res_manageWorkflow_WorkflowStepsGroup";
			// 
			// featureworkflowStepsListView
			// 
			this.featureworkflowStepsListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                            	this.featureWorkflowStepNameColumn,
			                                                                                            	this.featureWorkflowStepOrderColumn
			                                                                                            } );
			this.featureworkflowStepsListView.FullRowSelect = true;
			this.featureworkflowStepsListView.GridLines = true;
			this.featureworkflowStepsListView.HideSelection = false;
			this.featureworkflowStepsListView.Location = new System.Drawing.Point( 8, 20 );
			this.featureworkflowStepsListView.MultiSelect = false;
			this.featureworkflowStepsListView.Name = "featureworkflowStepsListView";
			this.featureworkflowStepsListView.Size = new System.Drawing.Size( 316, 152 );
			this.featureworkflowStepsListView.TabIndex = 6;
			this.featureworkflowStepsListView.View = System.Windows.Forms.View.Details;
			this.featureworkflowStepsListView.DoubleClick += new System.EventHandler( this.featureworkflowStepsListView_DoubleClick );
			this.featureworkflowStepsListView.SelectedIndexChanged += new System.EventHandler( this.featureworkflowStepsListView_SelectedIndexChanged );
			// 
			// featureWorkflowStepNameColumn
			// 
			this.featureWorkflowStepNameColumn.Text = "res_workflowStepColumnName";
			this.featureWorkflowStepNameColumn.Width = 183;
			// 
			// featureWorkflowStepOrderColumn
			// 
			this.featureWorkflowStepOrderColumn.Text = "res_workflowStepOrderColumnName";
			this.featureWorkflowStepOrderColumn.Width = 95;
			// 
			// addFeatureWorkflowStepButton
			// 
			this.addFeatureWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addFeatureWorkflowStepButton.Location = new System.Drawing.Point( 332, 24 );
			this.addFeatureWorkflowStepButton.Name = "addFeatureWorkflowStepButton";
			this.addFeatureWorkflowStepButton.TabIndex = 9;
			this.addFeatureWorkflowStepButton.Text = "res_addWorkflowStepButton";
			this.addFeatureWorkflowStepButton.Click += new System.EventHandler( this.addFeatureWorkflowStepButton_Click );
			// 
			// editFeatureWorkflowStepButton
			// 
			this.editFeatureWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editFeatureWorkflowStepButton.Location = new System.Drawing.Point( 332, 56 );
			this.editFeatureWorkflowStepButton.Name = "editFeatureWorkflowStepButton";
			this.editFeatureWorkflowStepButton.TabIndex = 8;
			this.editFeatureWorkflowStepButton.Text = "res_editWorkflowStepButton";
			this.editFeatureWorkflowStepButton.Click += new System.EventHandler( this.editFeatureWorkflowStepButton_Click );
			// 
			// deleteFeatureWorkflowStepButton
			// 
			this.deleteFeatureWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteFeatureWorkflowStepButton.Location = new System.Drawing.Point( 332, 88 );
			this.deleteFeatureWorkflowStepButton.Name = "deleteFeatureWorkflowStepButton";
			this.deleteFeatureWorkflowStepButton.TabIndex = 7;
			this.deleteFeatureWorkflowStepButton.Text = "res_deleteWorkflowStepButton";
			this.deleteFeatureWorkflowStepButton.Click += new System.EventHandler( this.deleteFeatureWorkflowStepButton_Click );
			// 
			// featureWorkflowStepMoveUpButton
			// 
			this.featureWorkflowStepMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.featureWorkflowStepMoveUpButton.Location = new System.Drawing.Point( 332, 120 );
			this.featureWorkflowStepMoveUpButton.Name = "featureWorkflowStepMoveUpButton";
			this.featureWorkflowStepMoveUpButton.TabIndex = 7;
			this.featureWorkflowStepMoveUpButton.Text = "res_moveUpWorkflowStep";
			this.featureWorkflowStepMoveUpButton.Click += new System.EventHandler( this.featureWorkflowStepMoveUpButton_Click );
			// 
			// featureWorkflowStepMoveDownButton
			// 
			this.featureWorkflowStepMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.featureWorkflowStepMoveDownButton.Location = new System.Drawing.Point( 332, 152 );
			this.featureWorkflowStepMoveDownButton.Name = "featureWorkflowStepMoveDownButton";
			this.featureWorkflowStepMoveDownButton.TabIndex = 7;
			this.featureWorkflowStepMoveDownButton.Text = "res_moveDownWorkflowStep";
			this.featureWorkflowStepMoveDownButton.Click += new System.EventHandler( this.featureWorkflowStepMoveDownButton_Click );
			// 
			// axoGroupBox4
			// 
			this.axoGroupBox4.Controls.Add( this.copyFeatureWorkflowButton );
			this.axoGroupBox4.Controls.Add( this.deleteFeatureWorkflowButton );
			this.axoGroupBox4.Controls.Add( this.editFeatureWorkflowButton );
			this.axoGroupBox4.Controls.Add( this.addFeatureWorkflowButton );
			this.axoGroupBox4.Controls.Add( this.featureworkflowListView );
			this.axoGroupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox4.Location = new System.Drawing.Point( 4, 4 );
			this.axoGroupBox4.Name = "axoGroupBox4";
			this.axoGroupBox4.Size = new System.Drawing.Size( 416, 136 );
			this.axoGroupBox4.TabIndex = 10;
			this.axoGroupBox4.TabStop = false;
			this.axoGroupBox4.Text = "res_manageWorkflow_WorkflowGroup";
			// 
			// copyFeatureWorkflowButton
			// 
			this.copyFeatureWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.copyFeatureWorkflowButton.Location = new System.Drawing.Point( 332, 104 );
			this.copyFeatureWorkflowButton.Name = "copyFeatureWorkflowButton";
			this.copyFeatureWorkflowButton.TabIndex = 6;
			this.copyFeatureWorkflowButton.Text = "res_copyWorkflow";
			this.copyFeatureWorkflowButton.Click += new System.EventHandler( this.copyFeatureWorkflowButton_Click );
			// 
			// deleteFeatureWorkflowButton
			// 
			this.deleteFeatureWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteFeatureWorkflowButton.Location = new System.Drawing.Point( 332, 76 );
			this.deleteFeatureWorkflowButton.Name = "deleteFeatureWorkflowButton";
			this.deleteFeatureWorkflowButton.TabIndex = 3;
			this.deleteFeatureWorkflowButton.Text = "res_deleteWorkflowButton";
			this.deleteFeatureWorkflowButton.Click += new System.EventHandler( this.deleteFeatureWorkflowButton_Click );
			// 
			// editFeatureWorkflowButton
			// 
			this.editFeatureWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editFeatureWorkflowButton.Location = new System.Drawing.Point( 332, 48 );
			this.editFeatureWorkflowButton.Name = "editFeatureWorkflowButton";
			this.editFeatureWorkflowButton.TabIndex = 4;
			this.editFeatureWorkflowButton.Text = "res_editWorkflowButton";
			this.editFeatureWorkflowButton.Click += new System.EventHandler( this.editFeatureWorkflowButton_Click );
			// 
			// addFeatureWorkflowButton
			// 
			this.addFeatureWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addFeatureWorkflowButton.Location = new System.Drawing.Point( 332, 20 );
			this.addFeatureWorkflowButton.Name = "addFeatureWorkflowButton";
			this.addFeatureWorkflowButton.TabIndex = 5;
			this.addFeatureWorkflowButton.Text = "res_addWorkflowButton";
			this.addFeatureWorkflowButton.Click += new System.EventHandler( this.addFeatureWorkflowButton_Click );
			// 
			// featureworkflowListView
			// 
			this.featureworkflowListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                        	this.featureWorkflowNameColumn,
			                                                                                        	this.featureWorkflowDescriptionColumn
			                                                                                        } );
			this.featureworkflowListView.FullRowSelect = true;
			this.featureworkflowListView.GridLines = true;
			this.featureworkflowListView.HideSelection = false;
			this.featureworkflowListView.Location = new System.Drawing.Point( 8, 20 );
			this.featureworkflowListView.MultiSelect = false;
			this.featureworkflowListView.Name = "featureworkflowListView";
			this.featureworkflowListView.Size = new System.Drawing.Size( 316, 108 );
			this.featureworkflowListView.TabIndex = 2;
			this.featureworkflowListView.View = System.Windows.Forms.View.Details;
			this.featureworkflowListView.DoubleClick += new System.EventHandler( this.featureworkflowListView_DoubleClick );
			this.featureworkflowListView.SelectedIndexChanged += new System.EventHandler( this.featureworkflowListView_SelectedIndexChanged );
			// 
			// featureWorkflowNameColumn
			// 
			this.featureWorkflowNameColumn.Text = "res_workflowNameColumnName";
			this.featureWorkflowNameColumn.Width = 120;
			// 
			// featureWorkflowDescriptionColumn
			// 
			this.featureWorkflowDescriptionColumn.Text = "res_workflowDescriptionColumnName";
			this.featureWorkflowDescriptionColumn.Width = 180;
			// 
			// taskWorkflowTabPage
			// 
			this.taskWorkflowTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.taskWorkflowTabPage.Controls.Add( this.axoGroupBox6 );
			this.taskWorkflowTabPage.Controls.Add( this.axoGroupBox5 );
			this.taskWorkflowTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.taskWorkflowTabPage.Name = "taskWorkflowTabPage";
			this.taskWorkflowTabPage.Size = new System.Drawing.Size( 428, 330 );
			this.taskWorkflowTabPage.TabIndex = 2;
			this.taskWorkflowTabPage.Text = "res_taskWorkflowTabPage";
			// 
			// axoGroupBox6
			// 
			this.axoGroupBox6.Controls.Add( this.taskWorkflowStepsListView );
			this.axoGroupBox6.Controls.Add( this.addTaskWorkflowStepButton );
			this.axoGroupBox6.Controls.Add( this.editTaskWorkflowStepButton );
			this.axoGroupBox6.Controls.Add( this.deleteTaskWorkflowStepButton );
			this.axoGroupBox6.Controls.Add( this.taskWorkflowStepMoveUpButton );
			this.axoGroupBox6.Controls.Add( this.taskWorkflowStepMoveDownButton );
			this.axoGroupBox6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox6.Location = new System.Drawing.Point( 4, 144 );
			this.axoGroupBox6.Name = "axoGroupBox6";
			this.axoGroupBox6.Size = new System.Drawing.Size( 416, 180 );
			this.axoGroupBox6.TabIndex = 12;
			this.axoGroupBox6.TabStop = false;
			this.axoGroupBox6.Text = "res_manageWorkflow_WorkflowStepsGroup";
			// 
			// taskWorkflowStepsListView
			// 
			this.taskWorkflowStepsListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                          	this.columnHeader5,
			                                                                                          	this.columnHeader6
			                                                                                          } );
			this.taskWorkflowStepsListView.FullRowSelect = true;
			this.taskWorkflowStepsListView.GridLines = true;
			this.taskWorkflowStepsListView.HideSelection = false;
			this.taskWorkflowStepsListView.Location = new System.Drawing.Point( 8, 20 );
			this.taskWorkflowStepsListView.MultiSelect = false;
			this.taskWorkflowStepsListView.Name = "taskWorkflowStepsListView";
			this.taskWorkflowStepsListView.Size = new System.Drawing.Size( 316, 152 );
			this.taskWorkflowStepsListView.TabIndex = 6;
			this.taskWorkflowStepsListView.View = System.Windows.Forms.View.Details;
			this.taskWorkflowStepsListView.DoubleClick += new System.EventHandler( this.taskWorkflowStepsListView_DoubleClick );
			this.taskWorkflowStepsListView.SelectedIndexChanged += new System.EventHandler( this.taskWorkflowStepsListView_SelectedIndexChanged );
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "res_workflowStepColumnName";
			this.columnHeader5.Width = 183;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "res_workflowStepOrderColumnName";
			this.columnHeader6.Width = 95;
			// 
			// addTaskWorkflowStepButton
			// 
			this.addTaskWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addTaskWorkflowStepButton.Location = new System.Drawing.Point( 332, 24 );
			this.addTaskWorkflowStepButton.Name = "addTaskWorkflowStepButton";
			this.addTaskWorkflowStepButton.TabIndex = 9;
			this.addTaskWorkflowStepButton.Text = "res_addWorkflowStepButton";
			this.addTaskWorkflowStepButton.Click += new System.EventHandler( this.addTaskWorkflowStepButton_Click );
			// 
			// editTaskWorkflowStepButton
			// 
			this.editTaskWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editTaskWorkflowStepButton.Location = new System.Drawing.Point( 332, 56 );
			this.editTaskWorkflowStepButton.Name = "editTaskWorkflowStepButton";
			this.editTaskWorkflowStepButton.TabIndex = 8;
			this.editTaskWorkflowStepButton.Text = "res_editWorkflowStepButton";
			this.editTaskWorkflowStepButton.Click += new System.EventHandler( this.editTaskWorkflowStepButton_Click );
			// 
			// deleteTaskWorkflowStepButton
			// 
			this.deleteTaskWorkflowStepButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteTaskWorkflowStepButton.Location = new System.Drawing.Point( 332, 88 );
			this.deleteTaskWorkflowStepButton.Name = "deleteTaskWorkflowStepButton";
			this.deleteTaskWorkflowStepButton.TabIndex = 7;
			this.deleteTaskWorkflowStepButton.Text = "res_deleteWorkflowStepButton";
			this.deleteTaskWorkflowStepButton.Click += new System.EventHandler( this.deleteTaskWorkflowStepButton_Click );
			// 
			// taskWorkflowStepMoveUpButton
			// 
			this.taskWorkflowStepMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.taskWorkflowStepMoveUpButton.Location = new System.Drawing.Point( 332, 120 );
			this.taskWorkflowStepMoveUpButton.Name = "taskWorkflowStepMoveUpButton";
			this.taskWorkflowStepMoveUpButton.TabIndex = 7;
			this.taskWorkflowStepMoveUpButton.Text = "res_moveUpWorkflowStep";
			this.taskWorkflowStepMoveUpButton.Click += new System.EventHandler( this.taskWorkflowStepMoveUpButton_Click );
			// 
			// taskWorkflowStepMoveDownButton
			// 
			this.taskWorkflowStepMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.taskWorkflowStepMoveDownButton.Location = new System.Drawing.Point( 332, 152 );
			this.taskWorkflowStepMoveDownButton.Name = "taskWorkflowStepMoveDownButton";
			this.taskWorkflowStepMoveDownButton.TabIndex = 7;
			this.taskWorkflowStepMoveDownButton.Text = "res_moveDownWorkflowStep";
			this.taskWorkflowStepMoveDownButton.Click += new System.EventHandler( this.taskWorkflowStepMoveDownButton_Click );
			// 
			// axoGroupBox5
			// 
			this.axoGroupBox5.Controls.Add( this.copyTaskWorkflowButton );
			this.axoGroupBox5.Controls.Add( this.deleteTaskWorkflowButton );
			this.axoGroupBox5.Controls.Add( this.editTaskWorkflowButton );
			this.axoGroupBox5.Controls.Add( this.addTaskWorkflowButton );
			this.axoGroupBox5.Controls.Add( this.taskWorkflowListView );
			this.axoGroupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.axoGroupBox5.Location = new System.Drawing.Point( 4, 4 );
			this.axoGroupBox5.Name = "axoGroupBox5";
			this.axoGroupBox5.Size = new System.Drawing.Size( 416, 136 );
			this.axoGroupBox5.TabIndex = 11;
			this.axoGroupBox5.TabStop = false;
			this.axoGroupBox5.Text = "res_manageWorkflow_WorkflowGroup";
			// 
			// copyTaskWorkflowButton
			// 
			this.copyTaskWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.copyTaskWorkflowButton.Location = new System.Drawing.Point( 332, 104 );
			this.copyTaskWorkflowButton.Name = "copyTaskWorkflowButton";
			this.copyTaskWorkflowButton.TabIndex = 6;
			this.copyTaskWorkflowButton.Text = "res_copyWorkflow";
			this.copyTaskWorkflowButton.Click += new System.EventHandler( this.copyTaskWorkflowButton_Click );
			// 
			// deleteTaskWorkflowButton
			// 
			this.deleteTaskWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteTaskWorkflowButton.Location = new System.Drawing.Point( 332, 76 );
			this.deleteTaskWorkflowButton.Name = "deleteTaskWorkflowButton";
			this.deleteTaskWorkflowButton.TabIndex = 3;
			this.deleteTaskWorkflowButton.Text = "res_deleteWorkflowButton";
			this.deleteTaskWorkflowButton.Click += new System.EventHandler( this.deleteTaskWorkflowButton_Click );
			// 
			// editTaskWorkflowButton
			// 
			this.editTaskWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editTaskWorkflowButton.Location = new System.Drawing.Point( 332, 48 );
			this.editTaskWorkflowButton.Name = "editTaskWorkflowButton";
			this.editTaskWorkflowButton.TabIndex = 4;
			this.editTaskWorkflowButton.Text = "res_editWorkflowButton";
			this.editTaskWorkflowButton.Click += new System.EventHandler( this.editTaskWorkflowButton_Click );
			// 
			// addTaskWorkflowButton
			// 
			this.addTaskWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addTaskWorkflowButton.Location = new System.Drawing.Point( 332, 20 );
			this.addTaskWorkflowButton.Name = "addTaskWorkflowButton";
			this.addTaskWorkflowButton.TabIndex = 5;
			this.addTaskWorkflowButton.Text = "res_addWorkflowButton";
			this.addTaskWorkflowButton.Click += new System.EventHandler( this.addTaskWorkflowButton_Click );
			// 
			// taskWorkflowListView
			// 
			this.taskWorkflowListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			                                                                                      	this.columnHeader3,
			                                                                                      	this.columnHeader4
			                                                                                      } );
			this.taskWorkflowListView.FullRowSelect = true;
			this.taskWorkflowListView.GridLines = true;
			this.taskWorkflowListView.HideSelection = false;
			this.taskWorkflowListView.Location = new System.Drawing.Point( 8, 20 );
			this.taskWorkflowListView.MultiSelect = false;
			this.taskWorkflowListView.Name = "taskWorkflowListView";
			this.taskWorkflowListView.Size = new System.Drawing.Size( 316, 108 );
			this.taskWorkflowListView.TabIndex = 2;
			this.taskWorkflowListView.View = System.Windows.Forms.View.Details;
			this.taskWorkflowListView.DoubleClick += new System.EventHandler( this.taskWorkflowListView_DoubleClick );
			this.taskWorkflowListView.SelectedIndexChanged += new System.EventHandler( this.taskWorkflowListView_SelectedIndexChanged );
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "res_workflowNameColumnName";
			this.columnHeader3.Width = 120;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "res_workflowDescriptionColumnName";
			this.columnHeader4.Width = 180;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "res_workflowNameColumnName";
			this.columnHeader1.Width = 282;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "res_workflowStepColumnName";
			this.columnHeader2.Width = 287;
			// 
			// ManageWorkflowForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size( 446, 396 );
			this.Controls.Add( this.workflowTabControl );
			this.Controls.Add( this.okButton );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageWorkflowForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageWorkflowForm_Title";
			this.Load += new System.EventHandler( this.ManageWorkflowForm_Load );
			this.axoGroupBox1.ResumeLayout( false );
			this.axoGroupBox2.ResumeLayout( false );
			this.workflowTabControl.ResumeLayout( false );
			this.defectWorkflowTabPage.ResumeLayout( false );
			this.featureWorkflowTabPage.ResumeLayout( false );
			this.axoGroupBox3.ResumeLayout( false );
			this.axoGroupBox4.ResumeLayout( false );
			this.taskWorkflowTabPage.ResumeLayout( false );
			this.axoGroupBox6.ResumeLayout( false );
			this.axoGroupBox5.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// The Default Constructor
		/// </summary>
		public ManageWorkflowForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The resource manager is fetched once, because `Localize` and each delete prompt
			// reuse it.
			_rm = Utils.GetResourceManager();

			_workflows = new Workflows();
			_workflowSteps = new WorkflowSteps();

			_gs = GlobalSettings.Get();
		}

		/// <summary>
		/// Write-only. `Load` reads the value to pick the starting tab, so it has to be set before
		/// the dialog is shown.
		/// </summary>
		public ItemTypes ItemType
		{
			set
			{
				_currentItemType = value;
			}
		}

		/// <summary>
		/// Designer texts carry the "res_" prefix, and `LocalizeControls` is handed that prefix
		/// together with the resource manager and the item-type replacement strings to resolve
		/// them.
		/// </summary>
		private void Localize()
		{
			Telrino.Common.Utilities.Utils.LocalizeControls( this, _rm, "res_", _gs.ItemTypeReplacementStrings );
		}

		#region Get Methods

		/// <summary>
		/// Replaces `_selectedWorkflow` with a freshly loaded instance. Any step object held from
		/// the previous instance stays in `_selectedWorkflowStep` until a step is selected again.
		/// </summary>
		private void GetWorkflowById( int workflowId )
		{
			_selectedWorkflow = _workflows.GetEntireWorkflow( workflowId );
		}

		/// <summary>
		/// Fills all three workflow lists from one data set, routing each row by its `ItemType`
		/// column. Rows whose type is none of the three are dropped.
		/// </summary>
		private void GetAllWorkflows()
		{
			defectworkflowListView.Items.Clear();
			featureworkflowListView.Items.Clear();
			taskWorkflowListView.Items.Clear();
			DataSet ds = _workflows.GetAllDataSet();

			// A null data set, or one with other than exactly one table, leaves all three lists
			// empty.
			if( ds != null && ds.Tables.Count == 1 )
			{
				ListViewItem lvi;
				foreach( DataRow dr in ds.Tables[ 0 ].Rows )
				{
					lvi = new ListViewItem( new string[] {dr[ "WorkflowName" ].ToString(), dr[ "WorkflowDescription" ].ToString()} );
					// The workflow id is boxed into `Tag` as an int, and the selection handlers
					// and `CopyWorkflow` cast it back.
					lvi.Tag = (int)dr[ "WorkflowId" ];

					switch( (ItemTypes)(int)dr[ "ItemType" ] )
					{
						case ItemTypes.Defect:
							defectworkflowListView.Items.Add( lvi );
							break;
						case ItemTypes.Feature:
							featureworkflowListView.Items.Add( lvi );
							break;
						case ItemTypes.Task:
							taskWorkflowListView.Items.Add( lvi );
							break;
					}
				}
				// Hack to clear
				defectworkflowListView.SelectedItems.Clear();
				featureworkflowListView.SelectedItems.Clear();
				taskWorkflowListView.SelectedItems.Clear();
			}
		}

		/// <summary>
		/// Rebuilds only the current tab's workflow list, then runs that list's selection handler
		/// by hand. This brings its buttons and steps list in line with the now-empty selection.
		/// </summary>
		private void RefreshWorkflows()
		{
			ListView currentList = null;
			EventHandler eh = null;

			switch( _currentItemType )
			{
				case ItemTypes.Defect:
					currentList = defectworkflowListView;
					eh = new EventHandler( defectworkflowListView_SelectedIndexChanged );
					break;
				case ItemTypes.Feature:
					currentList = featureworkflowListView;
					eh = new EventHandler( featureworkflowListView_SelectedIndexChanged );
					break;
				case ItemTypes.Task:
					currentList = taskWorkflowListView;
					eh = new EventHandler( taskWorkflowListView_SelectedIndexChanged );
					break;
			}

			currentList.Items.Clear();
			// The full data set is fetched every time and filtered in memory by item type.
			DataSet ds = _workflows.GetAllDataSet();

			if( ds != null && ds.Tables.Count == 1 )
			{
				foreach( DataRow dr in ds.Tables[ 0 ].Rows )
				{
					int itemType = (int)dr[ "ItemType" ];
					ItemTypes iType = (ItemTypes)itemType;

					// The row's integer `ItemType` is compared with the current tab's type, so
					// only matching workflows are shown.
					if( iType == _currentItemType )
					{
						ListViewItem lvi = new ListViewItem( new string[] {dr[ "WorkflowName" ].ToString(), dr[ "WorkflowDescription" ].ToString()} );
						lvi.Tag = (int)dr[ "WorkflowId" ];

						currentList.Items.Add( lvi );
					}
				}
				// Hack to clear
				currentList.SelectedItems.Clear();
				// Items changed in code are followed by a direct handler call so buttons and the
				// steps list are refreshed. The handlers ignore both arguments, so nulls are
				// passed.
				eh( null, null );
			}
		}


		/// <summary>
		/// Passing 0 means no step is reselected, since the match below requires an id greater than
		/// zero.
		/// </summary>
		private void BindWorkflowSteps()
		{
			BindWorkflowSteps( 0 );
		}

		/// <summary>
		/// Shows the steps of `_selectedWorkflow` in the current tab's steps list and can reselect
		/// one step by id. It returns without touching any list when no workflow is loaded.
		/// </summary>
		private void BindWorkflowSteps( int selectedWorkflowStepId )
		{
			if( _selectedWorkflow == null )
			{
				return;
			}

			ListView currentList = null;
			EventHandler eh = null;

			switch( _currentItemType )
			{
				case ItemTypes.Defect:
					currentList = defectworkflowStepsListView;
					eh = new EventHandler( defectworkflowStepsListView_SelectedIndexChanged );
					break;
				case ItemTypes.Feature:
					currentList = featureworkflowStepsListView;
					eh = new EventHandler( featureworkflowStepsListView_SelectedIndexChanged );
					break;
				case ItemTypes.Task:
					currentList = taskWorkflowStepsListView;
					eh = new EventHandler( taskWorkflowStepsListView_SelectedIndexChanged );
					break;
			}

			currentList.Items.Clear();
			// The in-memory collection is sorted before display. The move buttons depend on this,
			// because they take a step's neighbour from the adjacent row.
			_selectedWorkflow.WorkflowSteps.Sort();

			foreach( WorkflowStep ws in _selectedWorkflow.WorkflowSteps )
			{
				ListViewItem lvi = new ListViewItem( new string[] {ws.StepName, ws.StepOrder.ToString()} );
				// The step id goes in `Tag` so the steps selection handler can look the step up
				// again.
				lvi.Tag = ws.WorkflowStepId;
				currentList.Items.Add( lvi );

				// Used after a move so the moved step keeps its selection. Setting `Selected` does
				// not depend on the handler call below, which only refreshes buttons and the
				// selected-step fields.
				if( selectedWorkflowStepId > 0 && selectedWorkflowStepId == ws.WorkflowStepId )
				{
					lvi.Selected = true;
				}
			}
			eh( null, null );
		}

		/// <summary>
		/// Reloads the selected workflow by id and rebinds its steps with no selection. Step
		/// deletion uses this.
		/// </summary>
		private void RefreshWorkflow()
		{
			GetWorkflowById( _selectedWorkflowId );
			BindWorkflowSteps();
		}

		#endregion

		#region Workflows Events

		/// <summary>
		/// Localizes first so the designer placeholders are replaced before anything is shown. It
		/// then selects the starting tab and loads that tab's workflows.
		/// </summary>
		private void ManageWorkflowForm_Load( object sender, EventArgs e )
		{
			Localize();

			switch( _currentItemType )
			{
				case ItemTypes.Defect:
					// Changing `SelectedTab` raises the tab control's `SelectedIndexChanged`,
					// which updates `_currentItemType` and refreshes. The explicit refresh below
					// covers the case where the tab was already selected.
					workflowTabControl.SelectedTab = defectWorkflowTabPage;
					break;
				case ItemTypes.Feature:
					workflowTabControl.SelectedTab = featureWorkflowTabPage;
					break;
				case ItemTypes.Task:
					workflowTabControl.SelectedTab = taskWorkflowTabPage;
					break;
			}
			RefreshWorkflows();
			// All six handlers run once so every tab's buttons start matching its selection,
			// including tabs whose lists are still empty and therefore get disabled buttons.
			defectworkflowListView_SelectedIndexChanged( null, null );
			defectworkflowStepsListView_SelectedIndexChanged( null, null );
			featureworkflowListView_SelectedIndexChanged( null, null );
			featureworkflowStepsListView_SelectedIndexChanged( null, null );
			taskWorkflowListView_SelectedIndexChanged( null, null );
			taskWorkflowStepsListView_SelectedIndexChanged( null, null );
		}

		/// <summary>
		/// Points the shared helpers at the newly visible tab and reloads its workflows from the
		/// data layer on every switch.
		/// </summary>
		private void workflowTabControl_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( workflowTabControl.SelectedTab == defectWorkflowTabPage )
			{
				_currentItemType = ItemTypes.Defect;
			}
			else if( workflowTabControl.SelectedTab == featureWorkflowTabPage )
			{
				_currentItemType = ItemTypes.Feature;
			}
			else if( workflowTabControl.SelectedTab == taskWorkflowTabPage )
			{
				_currentItemType = ItemTypes.Task;
			}
			RefreshWorkflows();
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			// close the form
			DialogResult = DialogResult.OK;
			// The handler sets OK after the button's own `DialogResult` of Cancel is applied, so
			// closing through this button, or through Escape as the cancel button, reports OK.
			Close();
		}



		#region Defect Workflow Events

		/// <summary>
		/// The tab's list, its selection handler and its item type are handed to the shared helper
		/// so one implementation serves all three tabs.
		/// </summary>
		private void addDefectWorkflowButton_Click( object sender, EventArgs e )
		{
			AddWorkflow( defectworkflowListView, new EventHandler( defectworkflowListView_SelectedIndexChanged ), ItemTypes.Defect );
		}

		private void editDefectWorkflowButton_Click( object sender, EventArgs e )
		{
			EditWorkflow( defectworkflowListView );
		}

		private void deleteDefectWorkflowButton_Click( object sender, EventArgs e )
		{
			// Deletes by `_selectedWorkflowId`, so it relies on the selection handler having
			// stored the id of the row chosen on this tab.
			DeleteWorkflow();
		}

		private void copyDefectWorkflowButton_Click( object sender, EventArgs e )
		{
			CopyWorkflow( defectworkflowListView );
		}

		/// <summary>
		/// The four workflow buttons are enabled only for a single selection. A single selection
		/// stores its id, loads the workflow and binds its steps.
		/// </summary>
		private void defectworkflowListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			deleteDefectWorkflowButton.Enabled = ( defectworkflowListView.SelectedItems.Count == 1 );
			editDefectWorkflowButton.Enabled = ( defectworkflowListView.SelectedItems.Count == 1 );
			addDefectWorkflowStepButton.Enabled = ( defectworkflowListView.SelectedItems.Count == 1 );
			copyDefectWorkflowButton.Enabled = ( defectworkflowListView.SelectedItems.Count == 1 );

			if( defectworkflowListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowId = (int)defectworkflowListView.SelectedItems[ 0 ].Tag;
				GetWorkflowById( _selectedWorkflowId );
				// `BindWorkflowSteps` fills the steps list of the tab named by `_currentItemType`,
				// which matches this list when the defect tab is the visible one.
				BindWorkflowSteps();
			}
			else
			{
				// Only the list is cleared here; the stored workflow and step fields keep their
				// previous values.
				defectworkflowStepsListView.Items.Clear();
			}
		}

		/// <summary>
		/// The single-selection check matters because `EditWorkflow` reads `SelectedItems[0]`.
		/// </summary>
		private void defectworkflowListView_DoubleClick( object sender, EventArgs e )
		{
			if( defectworkflowListView.SelectedItems.Count == 1 )
			{
				EditWorkflow( defectworkflowListView );
			}
		}

		#endregion

		#region Feature Workflow Events

		/// <summary>
		/// Same delegation as the defect tab, but with the feature tab's list, handler and item
		/// type.
		/// </summary>
		private void addFeatureWorkflowButton_Click( object sender, EventArgs e )
		{
			AddWorkflow( featureworkflowListView, new EventHandler( featureworkflowListView_SelectedIndexChanged ), ItemTypes.Feature );
		}

		private void editFeatureWorkflowButton_Click( object sender, EventArgs e )
		{
			EditWorkflow( featureworkflowListView );
		}

		private void deleteFeatureWorkflowButton_Click( object sender, EventArgs e )
		{
			DeleteWorkflow();
		}

		private void copyFeatureWorkflowButton_Click( object sender, EventArgs e )
		{
			CopyWorkflow( featureworkflowListView );
		}

		/// <summary>
		/// Same enable-and-load logic as the defect list, applied to the feature tab's controls.
		/// </summary>
		private void featureworkflowListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			deleteFeatureWorkflowButton.Enabled = ( featureworkflowListView.SelectedItems.Count == 1 );
			editFeatureWorkflowButton.Enabled = ( featureworkflowListView.SelectedItems.Count == 1 );
			addFeatureWorkflowStepButton.Enabled = ( featureworkflowListView.SelectedItems.Count == 1 );
			copyFeatureWorkflowButton.Enabled = ( featureworkflowListView.SelectedItems.Count == 1 );

			if( featureworkflowListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowId = (int)featureworkflowListView.SelectedItems[ 0 ].Tag;
				GetWorkflowById( _selectedWorkflowId );
				BindWorkflowSteps();
			}
			else
			{
				featureworkflowStepsListView.Items.Clear();
			}
		}

		/// <summary>
		/// `EditWorkflow` needs exactly one selected row, so a double click with no selection does
		/// nothing.
		/// </summary>
		private void featureworkflowListView_DoubleClick( object sender, EventArgs e )
		{
			if( featureworkflowListView.SelectedItems.Count == 1 )
			{
				EditWorkflow( featureworkflowListView );
			}
		}

		#endregion

		#region Defect Workflow Step Events

		private void addDefectWorkflowStepButton_Click( object sender, EventArgs e )
		{
			// The steps list is passed so the new step's proposed order can be taken from its row
			// count.
			AddWorkflowStep( ItemTypes.Defect, defectworkflowStepsListView );
		}

		private void editDefectWorkflowStepButton_Click( object sender, EventArgs e )
		{
			EditWorkflowStep( ItemTypes.Defect, defectworkflowListView );
		}

		private void deleteDefectWorkflowStepButton_Click( object sender, EventArgs e )
		{
			DeleteWorkflowStep();
		}

		/// <summary>
		/// Step orders are treated as running from 1 to the number of rows, so order 1 is already
		/// at the top and nothing moves.
		/// </summary>
		private void defectWorkflowStepMoveUpButton_Click( object sender, EventArgs e )
		{
			if( _selectedWorkflowStep.StepOrder <= 1 )
			{
				return;
			}

			MoveWorkflowStepUp( defectworkflowStepsListView );
		}

		private void defectWorkflowStepMoveDownButton_Click( object sender, EventArgs e )
		{
			// With 4 rows, a step of order 4 is last and the move is skipped.
			if( _selectedWorkflowStep.StepOrder >= defectworkflowStepsListView.Items.Count )
			{
				return;
			}

			MoveWorkflowStepDown( defectworkflowStepsListView );
		}

		/// <summary>
		/// Edit and delete need a single selection. Move down also needs a row that is not the
		/// last, and move up a row that is not the first. For example, with 3 rows, selecting index
		/// 2 disables move down.
		/// </summary>
		private void defectworkflowStepsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			editDefectWorkflowStepButton.Enabled = ( defectworkflowStepsListView.SelectedItems.Count == 1 );
			deleteDefectWorkflowStepButton.Enabled = ( defectworkflowStepsListView.SelectedItems.Count == 1 );
			defectWorkflowStepMoveDownButton.Enabled = ( ( defectworkflowStepsListView.SelectedItems.Count == 1 ) && ( defectworkflowStepsListView.SelectedItems[ 0 ].Index < ( defectworkflowStepsListView.Items.Count - 1 ) ) );
			defectWorkflowStepMoveUpButton.Enabled = ( ( defectworkflowStepsListView.SelectedItems.Count == 1 ) && ( defectworkflowStepsListView.SelectedItems[ 0 ].Index > 0 ) );

			if( defectworkflowStepsListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowStepId = (int)defectworkflowStepsListView.SelectedItems[ 0 ].Tag;
				// The step is looked up in the loaded workflow's collection. That in-memory object
				// is the one edit hands to its dialog and the move methods change.
				_selectedWorkflowStep = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( _selectedWorkflowStepId );
			}
		}

		private void defectworkflowStepsListView_DoubleClick( object sender, EventArgs e )
		{
			if( defectworkflowStepsListView.SelectedItems.Count == 1 )
			{
				// The workflow list rather than the steps list is passed. `EditWorkflowStep` uses
				// it to reselect the workflow row after a successful edit.
				EditWorkflowStep( ItemTypes.Defect, defectworkflowListView );
			}
		}

		#endregion

		#region Feature Workflow Step Events

		private void addFeatureWorkflowStepButton_Click( object sender, EventArgs e )
		{
			// Adds to the selected feature workflow, with the order proposed from the feature
			// steps list's row count.
			AddWorkflowStep( ItemTypes.Feature, featureworkflowStepsListView );
		}

		private void editFeatureWorkflowStepButton_Click( object sender, EventArgs e )
		{
			EditWorkflowStep( ItemTypes.Feature, featureworkflowListView );
		}

		private void deleteFeatureWorkflowStepButton_Click( object sender, EventArgs e )
		{
			DeleteWorkflowStep();
		}

		/// <summary>
		/// Same last-position guard as the defect tab, checked against the feature steps list.
		/// </summary>
		private void featureWorkflowStepMoveDownButton_Click( object sender, EventArgs e )
		{
			if( _selectedWorkflowStep.StepOrder >= featureworkflowStepsListView.Items.Count )
			{
				return;
			}

			MoveWorkflowStepDown( featureworkflowStepsListView );
		}

		/// <summary>
		/// A step of order 1 is at the top, so the move is skipped.
		/// </summary>
		private void featureWorkflowStepMoveUpButton_Click( object sender, EventArgs e )
		{
			if( _selectedWorkflowStep.StepOrder <= 1 )
			{
				return;
			}

			MoveWorkflowStepUp( featureworkflowStepsListView );
		}

		/// <summary>
		/// Same enable rules and step lookup as the defect steps handler, for the feature tab.
		/// </summary>
		private void featureworkflowStepsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			editFeatureWorkflowStepButton.Enabled = ( featureworkflowStepsListView.SelectedItems.Count == 1 );
			deleteFeatureWorkflowStepButton.Enabled = ( featureworkflowStepsListView.SelectedItems.Count == 1 );
			featureWorkflowStepMoveDownButton.Enabled = ( ( featureworkflowStepsListView.SelectedItems.Count == 1 ) && ( featureworkflowStepsListView.SelectedItems[ 0 ].Index < ( featureworkflowStepsListView.Items.Count - 1 ) ) );
			featureWorkflowStepMoveUpButton.Enabled = ( ( featureworkflowStepsListView.SelectedItems.Count == 1 ) && ( featureworkflowStepsListView.SelectedItems[ 0 ].Index > 0 ) );

			if( featureworkflowStepsListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowStepId = (int)featureworkflowStepsListView.SelectedItems[ 0 ].Tag;
				_selectedWorkflowStep = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( _selectedWorkflowStepId );
			}
		}

		private void featureworkflowStepsListView_DoubleClick( object sender, EventArgs e )
		{
			if( featureworkflowStepsListView.SelectedItems.Count == 1 )
			{
				// The feature workflow list is passed so the workflow row can be reselected after
				// editing.
				EditWorkflowStep( ItemTypes.Feature, featureworkflowListView );
			}
		}

		#endregion

		#region Task Workflow Events

		private void addTaskWorkflowButton_Click( object sender, EventArgs e )
		{
			// Delegates with the task tab's list, handler and item type.
			AddWorkflow( taskWorkflowListView, new EventHandler( taskWorkflowListView_SelectedIndexChanged ), ItemTypes.Task );
		}

		private void editTaskWorkflowButton_Click( object sender, EventArgs e )
		{
			EditWorkflow( taskWorkflowListView );
		}

		private void deleteTaskWorkflowButton_Click( object sender, EventArgs e )
		{
			DeleteWorkflow();
		}

		private void copyTaskWorkflowButton_Click( object sender, EventArgs e )
		{
			CopyWorkflow( taskWorkflowListView );
		}

		/// <summary>
		/// Enables the task workflow buttons only for a single selection and loads that workflow's
		/// steps.
		/// </summary>
		private void taskWorkflowListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			editTaskWorkflowButton.Enabled = ( taskWorkflowListView.SelectedItems.Count == 1 );
			deleteTaskWorkflowButton.Enabled = ( taskWorkflowListView.SelectedItems.Count == 1 );
			copyTaskWorkflowButton.Enabled = ( taskWorkflowListView.SelectedItems.Count == 1 );
			addTaskWorkflowStepButton.Enabled = ( taskWorkflowListView.SelectedItems.Count == 1 );

			if( taskWorkflowListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowId = (int)taskWorkflowListView.SelectedItems[ 0 ].Tag;
				GetWorkflowById( _selectedWorkflowId );
				BindWorkflowSteps();
			}
			else
			{
				// With no single selection only the task steps list is emptied; the stored
				// selection fields remain.
				taskWorkflowStepsListView.Items.Clear();
			}
		}

		private void taskWorkflowListView_DoubleClick( object sender, EventArgs e )
		{
			if( taskWorkflowListView.SelectedItems.Count == 1 )
			{
				// Guarded because `EditWorkflow` reads the first selected row.
				EditWorkflow( taskWorkflowListView );
			}
		}

		#endregion

		#region Task Workflow Step Events

		private void addTaskWorkflowStepButton_Click( object sender, EventArgs e )
		{
			// New task steps get their proposed order from this list's row count.
			AddWorkflowStep( ItemTypes.Task, taskWorkflowStepsListView );
		}

		private void editTaskWorkflowStepButton_Click( object sender, EventArgs e )
		{
			EditWorkflowStep( ItemTypes.Task, taskWorkflowListView );
		}

		private void deleteTaskWorkflowStepButton_Click( object sender, EventArgs e )
		{
			DeleteWorkflowStep();
		}

		private void taskWorkflowStepMoveUpButton_Click( object sender, EventArgs e )
		{
			// The same top-of-list guard as the other tabs, written as a positive condition.
			if( _selectedWorkflowStep.StepOrder > 1 )
			{
				MoveWorkflowStepUp( taskWorkflowStepsListView );
			}
		}

		private void taskWorkflowStepMoveDownButton_Click( object sender, EventArgs e )
		{
			// The move runs only while the step's order is below the row count, that is, the step
			// is not last.
			if( _selectedWorkflowStep.StepOrder < taskWorkflowStepsListView.Items.Count )
			{
				MoveWorkflowStepDown( taskWorkflowStepsListView );
			}
		}

		/// <summary>
		/// Same enable rules as the other step lists. Up and down depend on the row index, not on
		/// `StepOrder`.
		/// </summary>
		private void taskWorkflowStepsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			editTaskWorkflowStepButton.Enabled = ( taskWorkflowStepsListView.SelectedItems.Count == 1 );
			deleteTaskWorkflowStepButton.Enabled = ( taskWorkflowStepsListView.SelectedItems.Count == 1 );
			taskWorkflowStepMoveDownButton.Enabled = ( ( taskWorkflowStepsListView.SelectedItems.Count == 1 ) && ( taskWorkflowStepsListView.SelectedItems[ 0 ].Index < ( taskWorkflowStepsListView.Items.Count - 1 ) ) );
			taskWorkflowStepMoveUpButton.Enabled = ( ( taskWorkflowStepsListView.SelectedItems.Count == 1 ) && ( taskWorkflowStepsListView.SelectedItems[ 0 ].Index > 0 ) );

			if( taskWorkflowStepsListView.SelectedItems.Count == 1 )
			{
				_selectedWorkflowStepId = (int)taskWorkflowStepsListView.SelectedItems[ 0 ].Tag;
				_selectedWorkflowStep = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( _selectedWorkflowStepId );
			}
		}

		private void taskWorkflowStepsListView_DoubleClick( object sender, EventArgs e )
		{
			if( taskWorkflowStepsListView.SelectedItems.Count == 1 )
			{
				// Passes the task workflow list, which is the row reselected after a successful
				// edit.
				EditWorkflowStep( ItemTypes.Task, taskWorkflowListView );
			}
		}
		#endregion
		#endregion

		#region Workflow Helper Methods

		/// <summary>
		/// Opens the workflow dialog on a new workflow already set to the tab's item type. The list
		/// is reloaded whatever the dialog returns.
		/// </summary>
		private void AddWorkflow( ListView lv, EventHandler eh, ItemTypes itemType )
		{
			using( AddEditWorkflowForm addForm = new AddEditWorkflowForm() )
			{
				Workflow workflow = new Workflow();
				workflow.ItemType = itemType;
				addForm.Workflow = workflow;

				addForm.ShowDialog();
			}

			RefreshWorkflows();
			eh( null, null );

			if( lv.Items.Count > 0 )
			{
				// Selecting the last row raises `SelectedIndexChanged`, which loads that workflow
				// and binds its steps.
				lv.Items[ lv.Items.Count - 1 ].Selected = true;
			}
		}

		/// <summary>
		/// Requires exactly one selected row. The row index is saved before the dialog because
		/// `RefreshWorkflows` rebuilds the items. The loaded workflow instance itself is handed to
		/// the dialog, and nothing is reloaded unless it returns OK.
		/// </summary>
		private void EditWorkflow( ListView lv )
		{
			int lastSelectedIndex = lv.SelectedItems[ 0 ].Index;

			using( AddEditWorkflowForm editForm = new AddEditWorkflowForm() )
			{
				editForm.Workflow = _selectedWorkflow;
				DialogResult res = editForm.ShowDialog();

				if( res == DialogResult.OK )
				{
					RefreshWorkflows();

					// Reselects by position, so the same row index is selected again in the
					// rebuilt list.
					lv.Items[ lastSelectedIndex ].Selected = true;
				}
			}
		}

		/// <summary>
		/// Deletes only after a Yes answer to the localized prompt. The list is reloaded before the
		/// fields are reset, so the handler run by the refresh sees no selection and clears the
		/// steps list.
		/// </summary>
		private void DeleteWorkflow()
		{
			if( MessageBox.Show( _rm.GetString( "deleteWorkflowMessage" ), _rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				_workflows.Delete( _selectedWorkflowId );
				RefreshWorkflows();

				// Clearing `_selectedWorkflow` makes `BindWorkflowSteps` return early until
				// another workflow is selected.
				_selectedWorkflow = null;
				_selectedWorkflowId = 0;
				_selectedWorkflowStepId = 0;
			}
		}

		/// <summary>
		/// Reloads the workflow from the data layer instead of reusing `_selectedWorkflow`, then
		/// copies it. The id reported by the copy is used to find its row after the refresh.
		/// </summary>
		private void CopyWorkflow( ListView lv )
		{
			if( lv.SelectedItems.Count == 1 )
			{
				Workflow wf = _workflows.GetEntireWorkflow( _selectedWorkflowId );

				if( wf != null )
				{
					Workflow newWF = wf.Copy();
					if( newWF != null )
					{
						int newWorkflowId = newWF.WorkflowId;

						RefreshWorkflows();

						foreach( ListViewItem lvi in lv.Items )
						{
							// Every row is deselected and only the row whose `Tag` equals the
							// copy's id is selected. If none matches, nothing stays selected.
							lvi.Selected = false;

							if( (int)lvi.Tag == newWorkflowId )
							{
								lvi.Selected = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Seeds a new step with the selected workflow id and a proposed order one past the current
		/// rows, so 3 existing steps give order 4. The workflow is reloaded and rebound with no
		/// selection, whatever the dialog returns.
		/// </summary>
		private void AddWorkflowStep( ItemTypes itemType, ListView lv )
		{
			using( AddEditWorkflowStepForm addForm = new AddEditWorkflowStepForm() )
			{
				WorkflowStep workflowStep = new WorkflowStep();
				workflowStep.WorkflowId = _selectedWorkflowId;
				addForm.WorkflowStep = workflowStep;
				addForm.ItemType = itemType;
				addForm.Workflow = _selectedWorkflow;
				addForm.WorkflowStepOrder = lv.Items.Count + 1;

				addForm.ShowDialog();
			}

			GetWorkflowById( _selectedWorkflowId );
			BindWorkflowSteps();
		}

		/// <summary>
		/// Hands the in-memory selected step, its current order and its workflow to the dialog. On
		/// OK the given list's selected row index is saved, the list is rebuilt, and that row is
		/// reselected, which reloads the workflow through the selection handler.
		/// </summary>
		private void EditWorkflowStep( ItemTypes itemType, ListView lv )
		{
			using( AddEditWorkflowStepForm editForm = new AddEditWorkflowStepForm() )
			{
				editForm.WorkflowStep = _selectedWorkflowStep;
				editForm.WorkflowStepOrder = _selectedWorkflowStep.StepOrder;
				editForm.Workflow = _selectedWorkflow;
				editForm.ItemType = itemType;

				DialogResult res = editForm.ShowDialog();

				if( res == DialogResult.OK )
				{
					int lastSelectedIndex = lv.SelectedItems[ 0 ].Index;
					RefreshWorkflows();
					lv.Items[ lastSelectedIndex ].Selected = true;
				}
			}
		}

		/// <summary>
		/// Asks for confirmation, deletes the step in the data layer, drops it from the loaded
		/// collection and clears the step selection. It then reloads the workflow so the remaining
		/// steps are shown fresh.
		/// </summary>
		private void DeleteWorkflowStep()
		{
			if( MessageBox.Show( _rm.GetString( "deleteWorkflowStepMessage" ), _rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				_workflowSteps.Delete( _selectedWorkflowStepId );
				_selectedWorkflow.WorkflowSteps.RemoveByWorkflowStepId( _selectedWorkflowStepId );
				_selectedWorkflowStep = null;
				_selectedWorkflowStepId = 0;

				RefreshWorkflow();
			}
		}

		/// <summary>
		/// Swaps the `StepOrder` of the selected step with the step in the row above, saves both,
		/// and rebinds with the moved step reselected. Example: A with order 3 in row 2 and B with
		/// order 2 in row 1 become A 2 and B 3, so A sorts into row 1.
		/// </summary>
		private void MoveWorkflowStepUp( ListView lv )
		{
			WorkflowStep ws = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( _selectedWorkflowStepId );
			int lastSelectedIndex = lv.SelectedItems[ 0 ].Index;
			// The neighbour comes from the displayed row above, which is why the bind step sorts
			// before listing.
			WorkflowStep otherWs = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( (int)lv.Items[ lastSelectedIndex - 1 ].Tag );

			int temp = ws.StepOrder;
			ws.StepOrder = otherWs.StepOrder;
			otherWs.StepOrder = temp;

			_workflowSteps.Save( ws );
			_workflowSteps.Save( otherWs );

			BindWorkflowSteps( ws.WorkflowStepId );
		}

		/// <summary>
		/// Mirror of the move-up method using the row below. Example: A with order 2 in row 1 and B
		/// with order 3 in row 2 become A 3 and B 2, and A is rebound as the selected step in row
		/// 2.
		/// </summary>
		private void MoveWorkflowStepDown( ListView lv )
		{
			WorkflowStep ws = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( _selectedWorkflowStepId );
			int lastSelectedIndex = lv.SelectedItems[ 0 ].Index;
			WorkflowStep otherWs = _selectedWorkflow.WorkflowSteps.GetByWorkflowStepId( (int)lv.Items[ lastSelectedIndex + 1 ].Tag );

			int temp = otherWs.StepOrder;
			otherWs.StepOrder = ws.StepOrder;
			ws.StepOrder = temp;

			_workflowSteps.Save( otherWs );
			_workflowSteps.Save( ws );

			// Rebinding from memory rather than reloading works because both swapped orders were
			// changed on the loaded objects before being saved.
			BindWorkflowSteps( ws.WorkflowStepId );
		}

		#endregion
	}
}
