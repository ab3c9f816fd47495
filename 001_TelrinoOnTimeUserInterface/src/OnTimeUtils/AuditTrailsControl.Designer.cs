using Telrino.WinControls;
using Telrino.OnTime.UserInterface.Properties;
using System.Collections.Generic;
namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	partial class AuditTrailsControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripDropDownButton columnsToolStripDropDownButton;
		private System.Windows.Forms.GroupBox detailsGroupBox;
		private System.Windows.Forms.ImageList toolbarImageList;
		private Telrino.WinControls.AxoListView auditTrailsListView;
		private Telrino.OnTimeWinControls.HistoryControl mainHistoryControl;
		private Telrino.WinControls.AxoToolStrip auditTrailsToolStrip;
		private System.Windows.Forms.ToolStripDropDownButton groupToolStripDropDownButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel filterToolStripLabel;
		private System.Windows.Forms.ToolStripDropDownButton filterItemTypeToolStripDropDownButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton refreshToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem filterItemTypeAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem filterItemTypeDefectsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterItemTypeFeaturesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterItemTypeTasksToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterItemTypeIncidentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton filterAuditTypeToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem filterAuditTypeAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem filterAuditTypeCreatedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditTypeChangedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditTypeDeletedToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton filterAuditSourceToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceManualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceWorkflowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceImportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourcePortalToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton filterUserToolStripDropDownButton;
		private System.Windows.Forms.ToolStripDropDownButton filterArchivedToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem filterArchivedHideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterArchivedShowToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton filterDateRangeToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeTodayToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeYesterdayToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeThisWeekToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeLastWeekToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeLast10DaysToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeLast30DaysToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem filterDateRangeCustomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceAutoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterAuditSourceEmailToolStripMenuItem;
		private System.Windows.Forms.SplitContainer mainSplitContainer;

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(_auditTrailsDataSet != null)
				{
					_auditTrailsDataSet.Dispose();
				}
				if(_itemTypesTable != null)
				{
					_itemTypesTable.Dispose();
				}
				if(_auditTypesTable != null)
				{
					_auditTypesTable.Dispose();
				}
				if(_auditSourcesTable != null)
				{
					_auditSourcesTable.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditTrailsControl));
			this.toolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.detailsGroupBox = new System.Windows.Forms.GroupBox();
			this.mainHistoryControl = new Telrino.OnTimeWinControls.HistoryControl();
			this.auditTrailsToolStrip = new Telrino.WinControls.AxoToolStrip();
			this.groupToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.filterToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.filterItemTypeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterItemTypeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.filterItemTypeDefectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterItemTypeFeaturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterItemTypeTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterItemTypeIncidentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditTypeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterAuditTypeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.filterAuditTypeCreatedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditTypeChangedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditTypeDeletedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourceToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterAuditSourceAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.filterAuditSourceManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourceAutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourceWorkflowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourceImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourcePortalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterAuditSourceEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterUserToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterDateRangeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterDateRangeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.filterDateRangeTodayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterDateRangeYesterdayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.filterDateRangeThisWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterDateRangeLastWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.filterDateRangeLast10DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterDateRangeLast30DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.filterDateRangeCustomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterArchivedToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.filterArchivedHideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterArchivedShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.columnsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.auditTrailsListView = new Telrino.WinControls.AxoListView();
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.detailsGroupBox.SuspendLayout();
			this.auditTrailsToolStrip.SuspendLayout();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolbarImageList
			// 
			this.toolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImageList.ImageStream")));
			this.toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.toolbarImageList.Images.SetKeyName(0, "");
			this.toolbarImageList.Images.SetKeyName(1, "");
			this.toolbarImageList.Images.SetKeyName(2, "");
			// 
			// detailsGroupBox
			// 
			this.detailsGroupBox.Controls.Add(this.mainHistoryControl);
			this.detailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.detailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.detailsGroupBox.Name = "detailsGroupBox";
			this.detailsGroupBox.Size = new System.Drawing.Size(1076, 188);
			this.detailsGroupBox.TabIndex = 16;
			this.detailsGroupBox.TabStop = false;
			this.detailsGroupBox.Text = "res_auditTrails_Details";
			// 
			// mainHistoryControl
			// 
			this.mainHistoryControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainHistoryControl.Location = new System.Drawing.Point(3, 16);
			this.mainHistoryControl.Name = "mainHistoryControl";
			this.mainHistoryControl.Size = new System.Drawing.Size(1070, 169);
			this.mainHistoryControl.TabIndex = 0;
			// 
			// auditTrailsToolStrip
			// 
			this.auditTrailsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.auditTrailsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.groupToolStripDropDownButton,
            this.toolStripSeparator1,
            this.filterToolStripLabel,
            this.filterItemTypeToolStripDropDownButton,
            this.filterAuditTypeToolStripDropDownButton,
            this.filterAuditSourceToolStripDropDownButton,
            this.filterUserToolStripDropDownButton,
            this.filterDateRangeToolStripDropDownButton,
            this.filterArchivedToolStripDropDownButton,
            this.toolStripSeparator2,
            this.refreshToolStripButton,
            this.columnsToolStripDropDownButton});
			this.auditTrailsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.auditTrailsToolStrip.Location = new System.Drawing.Point(0, 0);
			this.auditTrailsToolStrip.Name = "auditTrailsToolStrip";
			this.auditTrailsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.auditTrailsToolStrip.Size = new System.Drawing.Size(1076, 46);
			this.auditTrailsToolStrip.TabIndex = 17;
			// 
			// groupToolStripDropDownButton
			// 
			this.groupToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.branch;
			this.groupToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.groupToolStripDropDownButton.Name = "groupToolStripDropDownButton";
			this.groupToolStripDropDownButton.Size = new System.Drawing.Size(185, 20);
			this.groupToolStripDropDownButton.Text = "res_auditTrails_Menu_Group";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// filterToolStripLabel
			// 
			this.filterToolStripLabel.Name = "filterToolStripLabel";
			this.filterToolStripLabel.Size = new System.Drawing.Size(149, 15);
			this.filterToolStripLabel.Text = "res_auditTrails_Menu_Filter";
			// 
			// filterItemTypeToolStripDropDownButton
			// 
			this.filterItemTypeToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterItemTypeAllToolStripMenuItem,
            this.toolStripSeparator3,
            this.filterItemTypeDefectsToolStripMenuItem,
            this.filterItemTypeFeaturesToolStripMenuItem,
            this.filterItemTypeTasksToolStripMenuItem,
            this.filterItemTypeIncidentsToolStripMenuItem});
			this.filterItemTypeToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.cubes_funnel;
			this.filterItemTypeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterItemTypeToolStripDropDownButton.Name = "filterItemTypeToolStripDropDownButton";
			this.filterItemTypeToolStripDropDownButton.Size = new System.Drawing.Size(202, 20);
			this.filterItemTypeToolStripDropDownButton.Text = "res_auditTrails_Menu_ItemType";
			// 
			// filterItemTypeAllToolStripMenuItem
			// 
			this.filterItemTypeAllToolStripMenuItem.Name = "filterItemTypeAllToolStripMenuItem";
			this.filterItemTypeAllToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
			this.filterItemTypeAllToolStripMenuItem.Tag = "All";
			this.filterItemTypeAllToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_All";
			this.filterItemTypeAllToolStripMenuItem.Click += new System.EventHandler(this.filterItemTypeMenuButtonItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(290, 6);
			// 
			// filterItemTypeDefectsToolStripMenuItem
			// 
			this.filterItemTypeDefectsToolStripMenuItem.Name = "filterItemTypeDefectsToolStripMenuItem";
			this.filterItemTypeDefectsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
			this.filterItemTypeDefectsToolStripMenuItem.Tag = "Defects";
			this.filterItemTypeDefectsToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Defects";
			this.filterItemTypeDefectsToolStripMenuItem.Click += new System.EventHandler(this.filterItemTypeMenuButtonItem_Click);
			// 
			// filterItemTypeFeaturesToolStripMenuItem
			// 
			this.filterItemTypeFeaturesToolStripMenuItem.Name = "filterItemTypeFeaturesToolStripMenuItem";
			this.filterItemTypeFeaturesToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
			this.filterItemTypeFeaturesToolStripMenuItem.Tag = "Features";
			this.filterItemTypeFeaturesToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Features";
			this.filterItemTypeFeaturesToolStripMenuItem.Click += new System.EventHandler(this.filterItemTypeMenuButtonItem_Click);
			// 
			// filterItemTypeTasksToolStripMenuItem
			// 
			this.filterItemTypeTasksToolStripMenuItem.Name = "filterItemTypeTasksToolStripMenuItem";
			this.filterItemTypeTasksToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
			this.filterItemTypeTasksToolStripMenuItem.Tag = "Tasks";
			this.filterItemTypeTasksToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Tasks";
			this.filterItemTypeTasksToolStripMenuItem.Click += new System.EventHandler(this.filterItemTypeMenuButtonItem_Click);
			// 
			// filterItemTypeIncidentsToolStripMenuItem
			// 
			this.filterItemTypeIncidentsToolStripMenuItem.Name = "filterItemTypeIncidentsToolStripMenuItem";
			this.filterItemTypeIncidentsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
			this.filterItemTypeIncidentsToolStripMenuItem.Tag = "Incidents";
			this.filterItemTypeIncidentsToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Incidents";
			this.filterItemTypeIncidentsToolStripMenuItem.Click += new System.EventHandler(this.filterItemTypeMenuButtonItem_Click);
			// 
			// filterAuditTypeToolStripDropDownButton
			// 
			this.filterAuditTypeToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterAuditTypeAllToolStripMenuItem,
            this.toolStripSeparator5,
            this.filterAuditTypeCreatedToolStripMenuItem,
            this.filterAuditTypeChangedToolStripMenuItem,
            this.filterAuditTypeDeletedToolStripMenuItem});
			this.filterAuditTypeToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel;
			this.filterAuditTypeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterAuditTypeToolStripDropDownButton.Name = "filterAuditTypeToolStripDropDownButton";
			this.filterAuditTypeToolStripDropDownButton.Size = new System.Drawing.Size(207, 20);
			this.filterAuditTypeToolStripDropDownButton.Text = "res_auditTrails_Menu_AuditType";
			// 
			// filterAuditTypeAllToolStripMenuItem
			// 
			this.filterAuditTypeAllToolStripMenuItem.Name = "filterAuditTypeAllToolStripMenuItem";
			this.filterAuditTypeAllToolStripMenuItem.Size = new System.Drawing.Size(298, 22);
			this.filterAuditTypeAllToolStripMenuItem.Tag = "All";
			this.filterAuditTypeAllToolStripMenuItem.Text = "res_auditTrails_Menu_AuditType_All";
			this.filterAuditTypeAllToolStripMenuItem.Click += new System.EventHandler(this.filterAuditTypeMenuButtonItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(295, 6);
			// 
			// filterAuditTypeCreatedToolStripMenuItem
			// 
			this.filterAuditTypeCreatedToolStripMenuItem.Name = "filterAuditTypeCreatedToolStripMenuItem";
			this.filterAuditTypeCreatedToolStripMenuItem.Size = new System.Drawing.Size(298, 22);
			this.filterAuditTypeCreatedToolStripMenuItem.Tag = "Created";
			this.filterAuditTypeCreatedToolStripMenuItem.Text = "res_auditTrails_Menu_AuditType_Created";
			this.filterAuditTypeCreatedToolStripMenuItem.Click += new System.EventHandler(this.filterAuditTypeMenuButtonItem_Click);
			// 
			// filterAuditTypeChangedToolStripMenuItem
			// 
			this.filterAuditTypeChangedToolStripMenuItem.Name = "filterAuditTypeChangedToolStripMenuItem";
			this.filterAuditTypeChangedToolStripMenuItem.Size = new System.Drawing.Size(298, 22);
			this.filterAuditTypeChangedToolStripMenuItem.Tag = "Changed";
			this.filterAuditTypeChangedToolStripMenuItem.Text = "res_auditTrails_Menu_AuditType_Changed";
			this.filterAuditTypeChangedToolStripMenuItem.Click += new System.EventHandler(this.filterAuditTypeMenuButtonItem_Click);
			// 
			// filterAuditTypeDeletedToolStripMenuItem
			// 
			this.filterAuditTypeDeletedToolStripMenuItem.Name = "filterAuditTypeDeletedToolStripMenuItem";
			this.filterAuditTypeDeletedToolStripMenuItem.Size = new System.Drawing.Size(298, 22);
			this.filterAuditTypeDeletedToolStripMenuItem.Tag = "Deleted";
			this.filterAuditTypeDeletedToolStripMenuItem.Text = "res_auditTrails_Menu_AuditType_Deleted";
			this.filterAuditTypeDeletedToolStripMenuItem.Click += new System.EventHandler(this.filterAuditTypeMenuButtonItem_Click);
			// 
			// filterAuditSourceToolStripDropDownButton
			// 
			this.filterAuditSourceToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterAuditSourceAllToolStripMenuItem,
            this.toolStripSeparator6,
            this.filterAuditSourceManualToolStripMenuItem,
            this.filterAuditSourceAutoToolStripMenuItem,
            this.filterAuditSourceWorkflowToolStripMenuItem,
            this.filterAuditSourceImportToolStripMenuItem,
            this.filterAuditSourcePortalToolStripMenuItem,
            this.filterAuditSourceEmailToolStripMenuItem});
			this.filterAuditSourceToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel;
			this.filterAuditSourceToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterAuditSourceToolStripDropDownButton.Name = "filterAuditSourceToolStripDropDownButton";
			this.filterAuditSourceToolStripDropDownButton.Size = new System.Drawing.Size(217, 20);
			this.filterAuditSourceToolStripDropDownButton.Text = "res_auditTrails_Menu_AuditSource";
			// 
			// filterAuditSourceAllToolStripMenuItem
			// 
			this.filterAuditSourceAllToolStripMenuItem.Name = "filterAuditSourceAllToolStripMenuItem";
			this.filterAuditSourceAllToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceAllToolStripMenuItem.Tag = "All";
			this.filterAuditSourceAllToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_All";
			this.filterAuditSourceAllToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(308, 6);
			// 
			// filterAuditSourceManualToolStripMenuItem
			// 
			this.filterAuditSourceManualToolStripMenuItem.Name = "filterAuditSourceManualToolStripMenuItem";
			this.filterAuditSourceManualToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceManualToolStripMenuItem.Tag = "Manual";
			this.filterAuditSourceManualToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_Manual";
			this.filterAuditSourceManualToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterAuditSourceAutoToolStripMenuItem
			// 
			this.filterAuditSourceAutoToolStripMenuItem.Name = "filterAuditSourceAutoToolStripMenuItem";
			this.filterAuditSourceAutoToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceAutoToolStripMenuItem.Tag = "Auto";
			this.filterAuditSourceAutoToolStripMenuItem.Text = "res_AuditSources.Auto";
			this.filterAuditSourceAutoToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterAuditSourceWorkflowToolStripMenuItem
			// 
			this.filterAuditSourceWorkflowToolStripMenuItem.Name = "filterAuditSourceWorkflowToolStripMenuItem";
			this.filterAuditSourceWorkflowToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceWorkflowToolStripMenuItem.Tag = "Workflow";
			this.filterAuditSourceWorkflowToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_Workflow";
			this.filterAuditSourceWorkflowToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterAuditSourceImportToolStripMenuItem
			// 
			this.filterAuditSourceImportToolStripMenuItem.Name = "filterAuditSourceImportToolStripMenuItem";
			this.filterAuditSourceImportToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceImportToolStripMenuItem.Tag = "Import";
			this.filterAuditSourceImportToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_Import";
			this.filterAuditSourceImportToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterAuditSourcePortalToolStripMenuItem
			// 
			this.filterAuditSourcePortalToolStripMenuItem.Name = "filterAuditSourcePortalToolStripMenuItem";
			this.filterAuditSourcePortalToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourcePortalToolStripMenuItem.Tag = "Portal";
			this.filterAuditSourcePortalToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_Portal";
			this.filterAuditSourcePortalToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterAuditSourceEmailToolStripMenuItem
			// 
			this.filterAuditSourceEmailToolStripMenuItem.Name = "filterAuditSourceEmailToolStripMenuItem";
			this.filterAuditSourceEmailToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
			this.filterAuditSourceEmailToolStripMenuItem.Tag = "Email";
			this.filterAuditSourceEmailToolStripMenuItem.Text = "res_auditTrails_Menu_AuditSource_Email";
			this.filterAuditSourceEmailToolStripMenuItem.Click += new System.EventHandler(this.filterAuditSourceMenuButtonItem_Click);
			// 
			// filterUserToolStripDropDownButton
			// 
			this.filterUserToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel;
			this.filterUserToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterUserToolStripDropDownButton.Name = "filterUserToolStripDropDownButton";
			this.filterUserToolStripDropDownButton.Size = new System.Drawing.Size(175, 20);
			this.filterUserToolStripDropDownButton.Text = "res_auditTrails_Menu_User";
			// 
			// filterDateRangeToolStripDropDownButton
			// 
			this.filterDateRangeToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterDateRangeAllToolStripMenuItem,
            this.toolStripSeparator7,
            this.filterDateRangeTodayToolStripMenuItem,
            this.filterDateRangeYesterdayToolStripMenuItem,
            this.toolStripSeparator8,
            this.filterDateRangeThisWeekToolStripMenuItem,
            this.filterDateRangeLastWeekToolStripMenuItem,
            this.toolStripSeparator9,
            this.filterDateRangeLast10DaysToolStripMenuItem,
            this.filterDateRangeLast30DaysToolStripMenuItem,
            this.toolStripSeparator10,
            this.filterDateRangeCustomToolStripMenuItem});
			this.filterDateRangeToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.calendar_funnel;
			this.filterDateRangeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterDateRangeToolStripDropDownButton.Name = "filterDateRangeToolStripDropDownButton";
			this.filterDateRangeToolStripDropDownButton.Size = new System.Drawing.Size(209, 20);
			this.filterDateRangeToolStripDropDownButton.Text = "res_auditTrails_Menu_DateRange";
			// 
			// filterDateRangeAllToolStripMenuItem
			// 
			this.filterDateRangeAllToolStripMenuItem.Name = "filterDateRangeAllToolStripMenuItem";
			this.filterDateRangeAllToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeAllToolStripMenuItem.Tag = "All";
			this.filterDateRangeAllToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_All";
			this.filterDateRangeAllToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(307, 6);
			// 
			// filterDateRangeTodayToolStripMenuItem
			// 
			this.filterDateRangeTodayToolStripMenuItem.Name = "filterDateRangeTodayToolStripMenuItem";
			this.filterDateRangeTodayToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeTodayToolStripMenuItem.Tag = "Today";
			this.filterDateRangeTodayToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Today";
			this.filterDateRangeTodayToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// filterDateRangeYesterdayToolStripMenuItem
			// 
			this.filterDateRangeYesterdayToolStripMenuItem.Name = "filterDateRangeYesterdayToolStripMenuItem";
			this.filterDateRangeYesterdayToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeYesterdayToolStripMenuItem.Tag = "Yesterday";
			this.filterDateRangeYesterdayToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Yesterday";
			this.filterDateRangeYesterdayToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(307, 6);
			// 
			// filterDateRangeThisWeekToolStripMenuItem
			// 
			this.filterDateRangeThisWeekToolStripMenuItem.Name = "filterDateRangeThisWeekToolStripMenuItem";
			this.filterDateRangeThisWeekToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeThisWeekToolStripMenuItem.Tag = "ThisWeek";
			this.filterDateRangeThisWeekToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_ThisWeek";
			this.filterDateRangeThisWeekToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// filterDateRangeLastWeekToolStripMenuItem
			// 
			this.filterDateRangeLastWeekToolStripMenuItem.Name = "filterDateRangeLastWeekToolStripMenuItem";
			this.filterDateRangeLastWeekToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeLastWeekToolStripMenuItem.Tag = "LastWeek";
			this.filterDateRangeLastWeekToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_LastWeek";
			this.filterDateRangeLastWeekToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(307, 6);
			// 
			// filterDateRangeLast10DaysToolStripMenuItem
			// 
			this.filterDateRangeLast10DaysToolStripMenuItem.Name = "filterDateRangeLast10DaysToolStripMenuItem";
			this.filterDateRangeLast10DaysToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeLast10DaysToolStripMenuItem.Tag = "Last10Days";
			this.filterDateRangeLast10DaysToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Last10Days";
			this.filterDateRangeLast10DaysToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// filterDateRangeLast30DaysToolStripMenuItem
			// 
			this.filterDateRangeLast30DaysToolStripMenuItem.Name = "filterDateRangeLast30DaysToolStripMenuItem";
			this.filterDateRangeLast30DaysToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeLast30DaysToolStripMenuItem.Tag = "Last30Days";
			this.filterDateRangeLast30DaysToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Last30Days";
			this.filterDateRangeLast30DaysToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(307, 6);
			// 
			// filterDateRangeCustomToolStripMenuItem
			// 
			this.filterDateRangeCustomToolStripMenuItem.Name = "filterDateRangeCustomToolStripMenuItem";
			this.filterDateRangeCustomToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
			this.filterDateRangeCustomToolStripMenuItem.Tag = "Custom";
			this.filterDateRangeCustomToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Custom";
			this.filterDateRangeCustomToolStripMenuItem.Click += new System.EventHandler(this.filterDateRangeMenuButtonItem_Click);
			// 
			// filterArchivedToolStripDropDownButton
			// 
			this.filterArchivedToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterArchivedHideToolStripMenuItem,
            this.filterArchivedShowToolStripMenuItem});
			this.filterArchivedToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.books_preferences;
			this.filterArchivedToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filterArchivedToolStripDropDownButton.Name = "filterArchivedToolStripDropDownButton";
			this.filterArchivedToolStripDropDownButton.Size = new System.Drawing.Size(199, 20);
			this.filterArchivedToolStripDropDownButton.Text = "res_auditTrails_Menu_Archived";
			// 
			// filterArchivedHideToolStripMenuItem
			// 
			this.filterArchivedHideToolStripMenuItem.Name = "filterArchivedHideToolStripMenuItem";
			this.filterArchivedHideToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
			this.filterArchivedHideToolStripMenuItem.Tag = "HideArchived";
			this.filterArchivedHideToolStripMenuItem.Text = "res_auditTrails_Menu_Archived_Hide";
			this.filterArchivedHideToolStripMenuItem.Click += new System.EventHandler(this.filterArchivedMenuButtonItem_Click);
			// 
			// filterArchivedShowToolStripMenuItem
			// 
			this.filterArchivedShowToolStripMenuItem.Name = "filterArchivedShowToolStripMenuItem";
			this.filterArchivedShowToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
			this.filterArchivedShowToolStripMenuItem.Tag = "ShowArchived";
			this.filterArchivedShowToolStripMenuItem.Text = "res_auditTrails_Menu_Archived_Show";
			this.filterArchivedShowToolStripMenuItem.Click += new System.EventHandler(this.filterArchivedMenuButtonItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
			// 
			// refreshToolStripButton
			// 
			this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.refreshToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.data_refresh;
			this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.refreshToolStripButton.Name = "refreshToolStripButton";
			this.refreshToolStripButton.Size = new System.Drawing.Size(23, 20);
			this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
			// 
			// columnsToolStripDropDownButton
			// 
			this.columnsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.columnsToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.row_preferences;
			this.columnsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnsToolStripDropDownButton.Name = "columnsToolStripDropDownButton";
			this.columnsToolStripDropDownButton.Size = new System.Drawing.Size(29, 20);
			this.columnsToolStripDropDownButton.Text = "res_toolTipEditColumns";
			// 
			// auditTrailsListView
			// 
			this.auditTrailsListView.AllowColumnReorder = true;
			this.auditTrailsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.auditTrailsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.auditTrailsListView.FullRowSelect = true;
			this.auditTrailsListView.GridLines = true;
			this.auditTrailsListView.HideSelection = false;
			this.auditTrailsListView.Location = new System.Drawing.Point(0, 0);
			this.auditTrailsListView.MultiSelect = false;
			this.auditTrailsListView.Name = "auditTrailsListView";
			this.auditTrailsListView.Size = new System.Drawing.Size(1076, 150);
			this.auditTrailsListView.TabIndex = 13;
			this.auditTrailsListView.UseCompatibleStateImageBehavior = false;
			this.auditTrailsListView.View = System.Windows.Forms.View.Details;
			this.auditTrailsListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.auditTrailsListView_ColumnWidthChanged);
			this.auditTrailsListView.SelectedIndexChanged += new System.EventHandler(this.auditTrailsListView_SelectedIndexChanged);
			this.auditTrailsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.auditTrailsListView_ColumnClick);
			this.auditTrailsListView.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.auditTrailsListView_ColumnReordered);
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 46);
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.auditTrailsListView);
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.detailsGroupBox);
			this.mainSplitContainer.Size = new System.Drawing.Size(1076, 342);
			this.mainSplitContainer.SplitterDistance = 150;
			this.mainSplitContainer.TabIndex = 1;
			// 
			// AuditTrailsControl
			// 
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.auditTrailsToolStrip);
			this.Name = "AuditTrailsControl";
			this.Size = new System.Drawing.Size(1076, 388);
			this.detailsGroupBox.ResumeLayout(false);
			this.auditTrailsToolStrip.ResumeLayout(false);
			this.auditTrailsToolStrip.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
