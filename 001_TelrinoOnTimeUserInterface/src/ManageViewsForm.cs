/*
 * Lets the current user rename and delete their saved views, with one tab and list per item type:
 * defects, features, tasks and incidents. On load, tabs hidden in the global settings are removed,
 * all of the user's views are fetched once and split into four row lists, and only the selected
 * tab's list view is filled. Each list view's row order matches its row list, so a selected index
 * finds the right DataRow for deleting or renaming. The _renaming flag and UpdateToolbar keep both
 * toolbar buttons disabled while a label is being edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface {
    public sealed class ManageViewsForm : Form {
		private ResourceManager _rm;
		private List<DataRow>   _defectViews;
	    private List<DataRow>   _featureViews;
		private List<DataRow>   _taskViews;
		private List<DataRow>   _incidentViews;
		private bool			_renaming;
        private IContainer components;
		private Telrino.WinControls.AxoToolStrip	toolStrip;
		private TabControl				tabControl;
		private TabPage					tpDefects;
		private TabPage					tpFeatures;
		private Button					btnClose;
		private ToolStripButton			tsbRename;
		private ToolStripButton			tsbDelete;
		private TabPage					tpTasks;
		private TabPage					tpIncidents;
		private ListView				lvDefects;
		private ListView				lvFeatures;
		private ListView				lvTasks;
		private ListView				lvIncidents;
		private ColumnHeader			chDefectsViewName;
		private ColumnHeader			chFeaturesViewName;
		private ColumnHeader			chTasksViewName;
		private ColumnHeader			chIncidentsViewName;
		private ColumnHeader			chDefectsViewPrivate;
		private ColumnHeader			chFeaturesViewPrivate;
		private ColumnHeader			chTasksViewPrivate;
		private ColumnHeader			chIncidentsViewPrivate;

        /// <summary>
        /// Returns null when the app domain holds no "CurrentUser" value or it is not a User.
        /// </summary>
        private static User CurrentUser { get { return AppDomain.CurrentDomain.GetData("CurrentUser") as User; } }

	    /// <summary>
	    /// Falls back to the defect list whenever the selected tab is not features, tasks or
	    /// incidents.
	    /// </summary>
	    private List<DataRow> CurrentItemTypeViews {
			get {
				if(ReferenceEquals(tabControl.SelectedTab, tpFeatures)) return _featureViews;
				if(ReferenceEquals(tabControl.SelectedTab, tpTasks)) return _taskViews;
				if(ReferenceEquals(tabControl.SelectedTab, tpIncidents)) return _incidentViews;

				return _defectViews;
			}
		}

		private ListView CurrentItemTypeListView {
			get {
                if (ReferenceEquals(tabControl.SelectedTab, tpFeatures)) return lvFeatures;
                if (ReferenceEquals(tabControl.SelectedTab, tpTasks)) return lvTasks;
                if (ReferenceEquals(tabControl.SelectedTab, tpIncidents)) return lvIncidents;

                return lvDefects;
			}
		}

       
        /// <summary>
        /// Tabs other than features, tasks and incidents leave the designer's default selection,
        /// the defects tab.
        /// </summary>
        public ManageViewsForm(ItemTypes itemType) : base() {

            InitializeComponent();
            _rm = Common.Utilities.Utils.GetResourceManager();
			switch((ItemTypes)itemType) {
				case ItemTypes.Feature:	tabControl.SelectedTab = tpFeatures; break;
				case ItemTypes.Task: 	tabControl.SelectedTab = tpTasks;    break;
				case ItemTypes.Incident:tabControl.SelectedTab = tpIncidents;break;
			}
		}


		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Without a resource manager, no data is loaded and the toolbar is not updated.
			if(_rm == null) {return;}

			GlobalSettings settings = GlobalSettings.Get();
			if(!settings.MainTabSettings.ShowDefectsTab 	) {tabControl.TabPages.Remove(tpDefects	  );}
			if(!settings.MainTabSettings.ShowFeaturesTab	) {tabControl.TabPages.Remove(tpFeatures  );}
			if(!settings.MainTabSettings.ShowTasksTab	    ) {tabControl.TabPages.Remove(tpTasks	  );}
			if(!settings.MainTabSettings.ShowIncidentsTab 	) {tabControl.TabPages.Remove(tpIncidents );} 
			
			Localize();

			// The row lists must be built before PopulateListView and UpdateToolbar, which read
			// them through the Current* properties.
			InitViewsData();
			PopulateListView();
			
			UpdateToolbar();
		}

		private void Localize() {
			OnTimeApplication.LocalizeControl(this);
			OnTimeApplication.LocalizeMenuItems(toolStrip.Items);
		}

		private void InitViewsData() {
			using(DataSet ds = new Views().GetByUserId(CurrentUser.UserId)) {
				// When no views come back, all four fields share a single empty list instance.
				if(ds != null && ds.Tables[0].Rows.Count > 0) {					
					string privateStr = String.Empty;
					                  
					// Users without the modify permission get a Private=1 condition appended to
					// each type's filter.
					if(!CurrentUser.Permissions.HasFeatureAccess(SecuredFeatures.Administration_Views_AccessToModify)) {
						privateStr = "AND Private=1";
					}

                    _defectViews = new List<DataRow>(ds.Tables[0].Select("ItemType = " + ((int)ItemTypes.Defect).ToString(CultureInfo.InvariantCulture) + privateStr));
					_featureViews = new List<DataRow>(ds.Tables[0].Select("ItemType = " + ((int)ItemTypes.Feature).ToString(CultureInfo.InvariantCulture) + privateStr));
					_taskViews = new List<DataRow>(ds.Tables[0].Select("ItemType = " + ((int)ItemTypes.Task).ToString(CultureInfo.InvariantCulture) + privateStr));
					_incidentViews = new List<DataRow>(ds.Tables[0].Select("ItemType = " + ((int)ItemTypes.Incident).ToString(CultureInfo.InvariantCulture) + privateStr));
				} else {
					_defectViews = _featureViews = _taskViews = _incidentViews = new List<DataRow>();
				}
			}
		}

		private void UpdateToolbar() {			
			// Rename and delete are enabled together, and only when exactly one row is selected
			// and no label edit is running.
			tsbRename.Enabled = !_renaming && CurrentItemTypeListView.SelectedIndices.Count == 1;
			tsbDelete.Enabled = tsbRename.Enabled;
		}

		/// <summary>
		/// Fills a list view only on first showing, so switching tabs back does not add duplicate
		/// rows. Row i of the list view comes from row i of the matching list, the alignment that
		/// delete and rename rely on.
		/// </summary>
		private void PopulateListView() {
			ListView lv = CurrentItemTypeListView;
			if(lv.Items.Count == 0) {
				List<DataRow> itemTypeViews = CurrentItemTypeViews;
				foreach(DataRow dataRow in itemTypeViews) {
					// The private column shows the localized "true" or "false" string chosen from
					// the row's Private flag.
					lv.Items.Add(new ListViewItem(new [] 
					 { dataRow["Name"		 		    ] as string, 
					   ((bool)dataRow["Private"] 		   ) ? _rm.GetString("true") : _rm.GetString("false")
					}));
				}
			}
		}

		//Events
		private void tabControl_SelectedIndexChanged(object sender, EventArgs ea) {
			PopulateListView();
			UpdateToolbar();
		}

		private void tsbRename_Click(object sender, EventArgs ea) {
			ListView lv = CurrentItemTypeListView;
			if(lv.SelectedItems.Count == 1) {
				lv.SelectedItems[0].BeginEdit();
			}
		}

		private void tsbDelete_Click(object sender, EventArgs ea) {
			ListView lv = CurrentItemTypeListView;
			// Nothing happens unless exactly one row is selected and the user answers Yes.
			if(lv.SelectedIndices.Count == 1 && MessageBox.Show(_rm.GetString("manageViews_ConfirmDeleteMessage"), _rm.GetString("manageViews_ConfirmDelete"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
				int index = lv.SelectedIndices[0];
				List<DataRow> itemTypeViews = CurrentItemTypeViews;
				// The view is deleted by its ViewId first. Then both the row list and the list
				// view drop the same index, so they stay aligned.
				new Views().Delete((int)itemTypeViews[index]["ViewId"]);
				itemTypeViews.RemoveAt(index);
				lv.Items.RemoveAt(index);
			}
		}

		private void lv_SelectedIndexChanged(object sender, EventArgs ea) {
			UpdateToolbar();
		}

		/// <summary>
		/// Setting _renaming before UpdateToolbar disables both buttons for the length of the edit.
		/// </summary>
		private void lv_BeforeLabelEdit(object sender, LabelEditEventArgs ea) {
			_renaming = true;
			UpdateToolbar();
		}

		private void lv_AfterLabelEdit(object sender, LabelEditEventArgs ea) {
			_renaming = false;
			UpdateToolbar();
			// Label is null when the user cancels the edit. An empty name is rejected the same
			// way, so the old text stays.
			if(ea.Label == null || ea.Label == String.Empty) {
				ea.CancelEdit = true;
			} else {
				List<DataRow> itemTypeViews = CurrentItemTypeViews;
				
				// ea.Item is the row index and is also the index into the row list. The cached row
				// is updated, then the stored view is fetched by its ViewId and saved with the new
				// name.
				itemTypeViews[ea.Item]["Name"] = ea.Label;
				Views views = new Views();
				Telrino.OnTime.DataLayer.View aView = (views.GetByViewId((int)itemTypeViews[ea.Item]["ViewId"])) as Telrino.OnTime.DataLayer.View;
				aView.Name = ea.Label;
				views.UpdateView(aView);
			}
		}

		/// <summary>
		/// Only lvDefects has this handler wired, so double-click renaming works only on the
		/// defects tab.
		/// </summary>
		private void lvDefects_DoubleClick(object sender, EventArgs e) {
			ListView lv = CurrentItemTypeListView;
			if(lv.SelectedItems.Count == 1) {
				lv.SelectedItems[0].BeginEdit();
			}
		}
		#region Windows Generated Code
		/// <summary>
		/// btnClose returns DialogResult.OK and is also the CancelButton, so Escape closes the
		/// dialog too.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageViewsForm));
			this.toolStrip = new Telrino.WinControls.AxoToolStrip();
			this.tsbRename = new System.Windows.Forms.ToolStripButton();
			this.tsbDelete = new System.Windows.Forms.ToolStripButton();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpDefects = new System.Windows.Forms.TabPage();
			this.lvDefects = new System.Windows.Forms.ListView();
			this.chDefectsViewName = new System.Windows.Forms.ColumnHeader();
			this.chDefectsViewPrivate = new System.Windows.Forms.ColumnHeader();
			this.tpFeatures = new System.Windows.Forms.TabPage();
			this.lvFeatures = new System.Windows.Forms.ListView();
			this.chFeaturesViewName = new System.Windows.Forms.ColumnHeader();
			this.chFeaturesViewPrivate = new System.Windows.Forms.ColumnHeader();
			this.tpTasks = new System.Windows.Forms.TabPage();
			this.lvTasks = new System.Windows.Forms.ListView();
			this.chTasksViewName = new System.Windows.Forms.ColumnHeader();
			this.chTasksViewPrivate = new System.Windows.Forms.ColumnHeader();
			this.tpIncidents = new System.Windows.Forms.TabPage();
			this.lvIncidents = new System.Windows.Forms.ListView();
			this.chIncidentsViewName = new System.Windows.Forms.ColumnHeader();
			this.chIncidentsViewPrivate = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpDefects.SuspendLayout();
			this.tpFeatures.SuspendLayout();
			this.tpTasks.SuspendLayout();
			this.tpIncidents.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRename,
            this.tsbDelete});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip.Size = new System.Drawing.Size(478, 25);
			this.toolStrip.TabIndex = 0;
			// 
			// tsbRename
			// 
			this.tsbRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRename.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.note_edit;
			this.tsbRename.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRename.Name = "tsbRename";
			this.tsbRename.Size = new System.Drawing.Size(23, 22);
			this.tsbRename.Text = "res_manageViews_Rename";
			this.tsbRename.Click += new System.EventHandler(this.tsbRename_Click);
			// 
			// tsbDelete
			// 
			this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelete.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.delete2;
			this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelete.Name = "tsbDelete";
			this.tsbDelete.Size = new System.Drawing.Size(23, 22);
			this.tsbDelete.Text = "res_manageViews_Delete";
			this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tpDefects);
			this.tabControl.Controls.Add(this.tpFeatures);
			this.tabControl.Controls.Add(this.tpTasks);
			this.tabControl.Controls.Add(this.tpIncidents);
			this.tabControl.Location = new System.Drawing.Point(0, 28);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(478, 269);
			this.tabControl.TabIndex = 1;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tpDefects
			// 
			this.tpDefects.Controls.Add(this.lvDefects);
			this.tpDefects.Location = new System.Drawing.Point(4, 22);
			this.tpDefects.Name = "tpDefects";
			this.tpDefects.Size = new System.Drawing.Size(470, 243);
			this.tpDefects.TabIndex = 0;
			this.tpDefects.Text = "res_manageViews_DefectsTab";
			// 
			// lvDefects
			// 
			this.lvDefects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDefectsViewName,
            this.chDefectsViewPrivate});
			this.lvDefects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDefects.FullRowSelect = true;
			this.lvDefects.GridLines = true;
			this.lvDefects.HideSelection = false;
			this.lvDefects.LabelEdit = true;
			this.lvDefects.Location = new System.Drawing.Point(0, 0);
			this.lvDefects.MultiSelect = false;
			this.lvDefects.Name = "lvDefects";
			this.lvDefects.Size = new System.Drawing.Size(470, 243);
			this.lvDefects.TabIndex = 0;
			this.lvDefects.UseCompatibleStateImageBehavior = false;
			this.lvDefects.View = System.Windows.Forms.View.Details;
			this.lvDefects.DoubleClick += new System.EventHandler(this.lvDefects_DoubleClick);
			this.lvDefects.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			this.lvDefects.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_AfterLabelEdit);
			this.lvDefects.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_BeforeLabelEdit);
			// 
			// chDefectsViewName
			// 
			this.chDefectsViewName.Text = "res_manageViews_NameColumn";
			this.chDefectsViewName.Width = 375;
			// 
			// chDefectsViewPrivate
			// 
			this.chDefectsViewPrivate.Text = "res_manageViews_PrivateColumn";
			this.chDefectsViewPrivate.Width = 80;
			// 
			// tpFeatures
			// 
			this.tpFeatures.Controls.Add(this.lvFeatures);
			this.tpFeatures.Location = new System.Drawing.Point(4, 22);
			this.tpFeatures.Name = "tpFeatures";
			this.tpFeatures.Size = new System.Drawing.Size(470, 243);
			this.tpFeatures.TabIndex = 1;
			this.tpFeatures.Text = "res_manageViews_FeaturesTab";
			// 
			// lvFeatures
			// 
			this.lvFeatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFeaturesViewName,
            this.chFeaturesViewPrivate});
			this.lvFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFeatures.FullRowSelect = true;
			this.lvFeatures.GridLines = true;
			this.lvFeatures.HideSelection = false;
			this.lvFeatures.LabelEdit = true;
			this.lvFeatures.Location = new System.Drawing.Point(0, 0);
			this.lvFeatures.MultiSelect = false;
			this.lvFeatures.Name = "lvFeatures";
			this.lvFeatures.Size = new System.Drawing.Size(470, 243);
			this.lvFeatures.TabIndex = 0;
			this.lvFeatures.UseCompatibleStateImageBehavior = false;
			this.lvFeatures.View = System.Windows.Forms.View.Details;
			this.lvFeatures.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			this.lvFeatures.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_AfterLabelEdit);
			this.lvFeatures.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_BeforeLabelEdit);
			// 
			// chFeaturesViewName
			// 
			this.chFeaturesViewName.Text = "res_manageViews_NameColumn";
			this.chFeaturesViewName.Width = 375;
			// 
			// chFeaturesViewPrivate
			// 
			this.chFeaturesViewPrivate.Text = "res_manageViews_PrivateColumn";
			this.chFeaturesViewPrivate.Width = 80;
			// 
			// tpTasks
			// 
			this.tpTasks.Controls.Add(this.lvTasks);
			this.tpTasks.Location = new System.Drawing.Point(4, 22);
			this.tpTasks.Name = "tpTasks";
			this.tpTasks.Size = new System.Drawing.Size(470, 243);
			this.tpTasks.TabIndex = 2;
			this.tpTasks.Text = "res_manageViews_TasksTab";
			// 
			// lvTasks
			// 
			this.lvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTasksViewName,
            this.chTasksViewPrivate});
			this.lvTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTasks.FullRowSelect = true;
			this.lvTasks.GridLines = true;
			this.lvTasks.HideSelection = false;
			this.lvTasks.LabelEdit = true;
			this.lvTasks.Location = new System.Drawing.Point(0, 0);
			this.lvTasks.MultiSelect = false;
			this.lvTasks.Name = "lvTasks";
			this.lvTasks.Size = new System.Drawing.Size(470, 243);
			this.lvTasks.TabIndex = 0;
			this.lvTasks.UseCompatibleStateImageBehavior = false;
			this.lvTasks.View = System.Windows.Forms.View.Details;
			this.lvTasks.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			this.lvTasks.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_AfterLabelEdit);
			this.lvTasks.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_BeforeLabelEdit);
			// 
			// chTasksViewName
			// 
			this.chTasksViewName.Text = "res_manageViews_NameColumn";
			this.chTasksViewName.Width = 375;
			// 
			// chTasksViewPrivate
			// 
			this.chTasksViewPrivate.Text = "res_manageViews_PrivateColumn";
			this.chTasksViewPrivate.Width = 80;
			// 
			// tpIncidents
			// 
			this.tpIncidents.Controls.Add(this.lvIncidents);
			this.tpIncidents.Location = new System.Drawing.Point(4, 22);
			this.tpIncidents.Name = "tpIncidents";
			this.tpIncidents.Size = new System.Drawing.Size(470, 243);
			this.tpIncidents.TabIndex = 3;
			this.tpIncidents.Text = "res_manageViews_IncidentsTab";
			// 
			// lvIncidents
			// 
			this.lvIncidents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIncidentsViewName,
            this.chIncidentsViewPrivate});
			this.lvIncidents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvIncidents.FullRowSelect = true;
			this.lvIncidents.GridLines = true;
			this.lvIncidents.HideSelection = false;
			this.lvIncidents.LabelEdit = true;
			this.lvIncidents.Location = new System.Drawing.Point(0, 0);
			this.lvIncidents.MultiSelect = false;
			this.lvIncidents.Name = "lvIncidents";
			this.lvIncidents.Size = new System.Drawing.Size(470, 243);
			this.lvIncidents.TabIndex = 0;
			this.lvIncidents.UseCompatibleStateImageBehavior = false;
			this.lvIncidents.View = System.Windows.Forms.View.Details;
			this.lvIncidents.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			this.lvIncidents.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_AfterLabelEdit);
			this.lvIncidents.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_BeforeLabelEdit);
			// 
			// chIncidentsViewName
			// 
			this.chIncidentsViewName.Text = "res_manageViews_NameColumn";
			this.chIncidentsViewName.Width = 375;
			// 
			// chIncidentsViewPrivate
			// 
			this.chIncidentsViewPrivate.Text = "res_manageViews_PrivateColumn";
			this.chIncidentsViewPrivate.Width = 80;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(391, 303);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "res_closeButton";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// ManageViewsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(478, 338);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.toolStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageViewsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageViews_Title";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tpDefects.ResumeLayout(false);
			this.tpFeatures.ResumeLayout(false);
			this.tpTasks.ResumeLayout(false);
			this.tpIncidents.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
