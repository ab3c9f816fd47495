/*
 * Shows a dialog for managing the current user's saved filters, one tab per item type. OnLoad
 * removes the tabs that global settings hide, localizes the controls, then fills the list. Tab
 * switches, column clicks and every add, edit, delete or copy all end in RefreshFiltersListView.
 * That method rebuilds the rows from the data layer and then resets the details box and the
 * toolbar buttons. Each row carries a FilterTag whose ids drive the later lookups and the
 * permission check, and filtersSortString keeps the sort order across reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
    public sealed class ManageFiltersForm : BaseForm
    {
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TabPage defectsTabPage;
        private System.Windows.Forms.TabPage featuresTabPage;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage tasksTabPage;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.TabPage incidentsTabPage;
        private System.Windows.Forms.ListView filtersListView;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private Telrino.WinControls.AxoPlainTextBox filterDetailsTextBox;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.ToolStrip filtersToolStrip;
        private System.Windows.Forms.ToolStripButton addToolStripButton;
        private System.Windows.Forms.ToolStripButton editToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.GroupBox detailsGroupBox;

        /// <summary>
        /// Stored in each list item's Tag. FilterId identifies the filter for loading, editing,
        /// deleting and copying, and CreatedById is compared with the current user to decide
        /// whether edit and delete are allowed. Because it is a struct, each read of Tag is an
        /// unboxing cast.
        /// </summary>
        private struct FilterTag
        {
            public int FilterId;
            public int CreatedById;
        }

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Sort expression passed to DataTable.Select: a column name taken from a header's Tag,
        /// optionally followed by " DESC". While it is empty, rows keep the order the query
        /// returned.
        /// </summary>
        private string filtersSortString = string.Empty;


        public ManageFiltersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the selected tab to a filter type and back. The getter falls through to Defects
        /// whenever no features, tasks or incidents tab is selected, including when no tab is
        /// selected at all.
        /// </summary>
        public FilterTypes SelectedFilterType
        {
            get
            {
                if (this.mainTabControl.SelectedTab == this.featuresTabPage)
                    return FilterTypes.Features;

                if (this.mainTabControl.SelectedTab == this.tasksTabPage)
                    return FilterTypes.Tasks;

                if (this.mainTabControl.SelectedTab == this.incidentsTabPage)
                    return FilterTypes.Incidents;

                return FilterTypes.Defects;
            }

            set
            {
                switch (value)
                {
                    case FilterTypes.Defects:
                        this.mainTabControl.SelectedTab = this.defectsTabPage;
                        break;

                    case FilterTypes.Features:
                        this.mainTabControl.SelectedTab = this.featuresTabPage;
                        break;

                    case FilterTypes.Tasks:
                        this.mainTabControl.SelectedTab = this.tasksTabPage;
                        break;

                    case FilterTypes.Incidents:
                        this.mainTabControl.SelectedTab = this.incidentsTabPage;
                        break;
                }
            }
        }

        /// <summary>
        /// The list is filled last so that it matches whichever tab is still selected after hidden
        /// tabs are removed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            GlobalSettings globalSettings = GlobalSettings.Get();
            if (!globalSettings.MainTabSettings.ShowDefectsTab)
                this.mainTabControl.TabPages.Remove(this.defectsTabPage);
            if (!globalSettings.MainTabSettings.ShowFeaturesTab)
                this.mainTabControl.TabPages.Remove(this.featuresTabPage);
            if (!globalSettings.MainTabSettings.ShowTasksTab)
                this.mainTabControl.TabPages.Remove(this.tasksTabPage);
            if (!globalSettings.MainTabSettings.ShowIncidentsTab)
                this.mainTabControl.TabPages.Remove(this.incidentsTabPage);

            this.Localize();

            this.RefreshFiltersListView();
        }

        private void Localize()
        {
            OnTimeApplication.LocalizeControl(this);
        }

        private void RefreshFiltersListView()
        {
            // Clearing drops the selection, so the details box and buttons are reset at the end of
            // this method rather than left describing a removed row.
            this.filtersListView.Items.Clear();

            // Loads only the filters returned for the current user and the selected type. The
            // DataSet is disposed once the rows have been copied into list items.
            using (DataSet resultSet = new Filters().GetByUserAndFilterType(_currentUser.UserId, this.SelectedFilterType))
            {
                if (resultSet != null && resultSet.Tables.Count > 0)
                {
                    // An empty filter expression selects every row, and the sort string orders
                    // them. For example, "CreatorName DESC" lists creators in reverse alphabetical
                    // order.
                    foreach (DataRow row in resultSet.Tables[0].Select(string.Empty, this.filtersSortString))
                    {
                        // The boolean Private column is shown as localized text looked up under
                        // the resource keys "true" or "false".
                        string privateString = _rm.GetString((bool)row["Private"]
                            ? "true"
                            : "false");
                        string[] itemArray = new string[] { row["Name"].ToString(), row["CreatorName"].ToString(), privateString};
                        ListViewItem item = new ListViewItem(itemArray);
						FilterTag tag = new FilterTag();
						tag.CreatedById = (int)row["UserId"];
						tag.FilterId = (int)row["FilterId"];
						item.Tag = tag;
                        this.filtersListView.Items.Add(item);
                    }
                }
            }

            // After the rebuild nothing is selected, so this clears the details box and disables
            // edit, delete and copy.
            this.RefreshFilterDetails();

            this.RefreshButtons();
        }

        private void RefreshButtons()
        {
            // Copy needs only a single selection. Edit and delete also require that the current
            // user created the filter or holds the manage-all-users'-filters permission.
            this.editToolStripButton.Enabled = false;
            this.deleteToolStripButton.Enabled = false;
            this.copyToolStripButton.Enabled = this.filtersListView.SelectedItems.Count == 1;

            if (this.filtersListView.SelectedItems.Count == 1)
            {
                FilterTag tag = (FilterTag)this.filtersListView.SelectedItems[0].Tag;

                if (_currentUser.UserId == tag.CreatedById || _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Misc_System_ManageAllUsersFilters))
                {
                    this.editToolStripButton.Enabled = true;
                    this.deleteToolStripButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reloads the selected filter from the data layer by its id on each call and shows its
        /// display string. With no single selection, the box is left empty.
        /// </summary>
        private void RefreshFilterDetails()
        {
			this.filterDetailsTextBox.Text = string.Empty;

			if (this.filtersListView.SelectedItems.Count == 1)
			{
				FilterTag tag = (FilterTag)this.filtersListView.SelectedItems[0].Tag;

				Filters filters = new Filters();
				Filter filter = filters.GetByFilterId(tag.FilterId);

				this.filterDetailsTextBox.Text = filter.GetDisplayString();
			}
			}

			/// <summary>
			/// An id of 0 tells the edit dialog to create a new filter of the current tab's type.
			/// The list is reloaded whatever the dialog returns.
			/// </summary>
			private void AddFilter()
			{
			using (AddEditFilterForm editFilterForm = new AddEditFilterForm())
			{
				editFilterForm.FilterIdForEdit = 0;
                editFilterForm.FilterType = this.SelectedFilterType;
                editFilterForm.ShowDialog();
            }

            this.RefreshFiltersListView();
        }

        /// <summary>
        /// Opens the same dialog with the selected filter's id, then reloads the list so renamed or
        /// changed filters appear.
        /// </summary>
        private void EditFilter()
        {
            if (this.filtersListView.SelectedItems.Count == 1)
            {
                using (AddEditFilterForm editFilterForm = new AddEditFilterForm())
                {
                    editFilterForm.FilterIdForEdit = ((FilterTag)this.filtersListView.SelectedItems[0].Tag).FilterId;
                    editFilterForm.FilterType = this.SelectedFilterType;
                    editFilterForm.ShowDialog();
                }
                this.RefreshFiltersListView();
            }
        }

        /// <summary>
        /// Deletes only after the user answers Yes. Any other answer leaves the data and the list
        /// untouched.
        /// </summary>
        private void DeleteFilter()
        {
            if (this.filtersListView.SelectedItems.Count == 1)
            {
                if (MessageBox.Show(_rm.GetString("manageFilters_ConfirmDeleteMessage"),
                                    _rm.GetString("manageFilters_ConfirmDelete"),
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Filters filters = new Filters();
                    FilterTag tag = (FilterTag)this.filtersListView.SelectedItems[0].Tag;
                    filters.Delete(tag.FilterId);

                    this.RefreshFiltersListView();
                }
            }
        }

        /// <summary>
        /// Copies the selected filter on behalf of the current user. If the filter can no longer be
        /// found, nothing happens and the list is not reloaded.
        /// </summary>
        private void CopyFilter()
        {
            if (this.filtersListView.SelectedItems.Count == 1)
            {
                FilterTag tag = (FilterTag)this.filtersListView.SelectedItems[0].Tag;
                var filters = new Filters();
                var filter = filters.GetByFilterId(tag.FilterId);

                if (filter != null)
                {
                    filter.Copy(_currentUser);
                    this.RefreshFiltersListView();
                }
            }
        }

        private void addToolStripButton_Click(object sender, System.EventArgs e)
        {
            this.AddFilter();
        }

        private void editToolStripButton_Click(object sender, System.EventArgs e)
        {
            this.EditFilter();
        }

        private void deleteToolStripButton_Click(object sender, System.EventArgs e)
        {
            this.DeleteFilter();
        }

        private void copyToolStripButton_Click(object sender, System.EventArgs e)
        {
            CopyFilter();
        }

        /// <summary>
        /// Details and buttons are refreshed first so the enabled state of the edit button reflects
        /// the double-clicked row before it decides whether editing is allowed.
        /// </summary>
        private void filtersListView_DoubleClick(object sender, System.EventArgs e)
        {
            this.RefreshFilterDetails();
            this.RefreshButtons();

            //Edit action if editable (edit button will be enabled, if editable)
            if (this.editToolStripButton.Enabled)
            {
                this.EditFilter();
            }
        }

        private void filtersListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.RefreshFilterDetails();
            this.RefreshButtons();
        }

        /// <summary>
        /// The header's Tag holds the DataTable column name. Clicking the same column toggles
        /// between ascending and descending, and clicking a new column starts ascending. For
        /// example, "" becomes "Name", then "Name DESC", then "Name" again, and clicking
        /// CreatorName next gives "CreatorName".
        /// </summary>
        private void filtersListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            string sortColumn = this.filtersListView.Columns[e.Column].Tag.ToString();

            if (filtersSortString.StartsWith(sortColumn) && !filtersSortString.EndsWith("DESC"))
            {
                filtersSortString = sortColumn + " DESC";
            }
            else
            {
                filtersSortString = sortColumn;
            }

            this.RefreshFiltersListView();
        }

        /// <summary>
        /// Each tab lists a different filter type, so the rows are re-queried on every switch.
        /// </summary>
        private void mainTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.RefreshFiltersListView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFiltersForm));
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.mainTabControl = new System.Windows.Forms.TabControl();
			this.defectsTabPage = new System.Windows.Forms.TabPage();
			this.featuresTabPage = new System.Windows.Forms.TabPage();
			this.tasksTabPage = new System.Windows.Forms.TabPage();
			this.incidentsTabPage = new System.Windows.Forms.TabPage();
			this.filtersListView = new System.Windows.Forms.ListView();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.filterDetailsTextBox = new Telrino.WinControls.AxoPlainTextBox();
			this.closeButton = new System.Windows.Forms.Button();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.filtersToolStrip = new System.Windows.Forms.ToolStrip();
			this.addToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.editToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.detailsGroupBox = new System.Windows.Forms.GroupBox();
			this.mainTabControl.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.filtersToolStrip.SuspendLayout();
			this.detailsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Filter Name";
			this.columnHeader2.Width = 195;
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.defectsTabPage);
			this.mainTabControl.Controls.Add(this.featuresTabPage);
			this.mainTabControl.Controls.Add(this.tasksTabPage);
			this.mainTabControl.Controls.Add(this.incidentsTabPage);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTabControl.Location = new System.Drawing.Point(3, 28);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new System.Drawing.Size(436, 24);
			this.mainTabControl.TabIndex = 5;
			this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.mainTabControl_SelectedIndexChanged);
			// 
			// defectsTabPage
			// 
			this.defectsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.defectsTabPage.Location = new System.Drawing.Point(4, 22);
			this.defectsTabPage.Name = "defectsTabPage";
			this.defectsTabPage.Size = new System.Drawing.Size(428, 0);
			this.defectsTabPage.TabIndex = 0;
			this.defectsTabPage.Text = "res_manageFilters_Tab_DefectFilters";
			this.defectsTabPage.UseVisualStyleBackColor = true;
			// 
			// featuresTabPage
			// 
			this.featuresTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresTabPage.Location = new System.Drawing.Point(4, 22);
			this.featuresTabPage.Name = "featuresTabPage";
			this.featuresTabPage.Size = new System.Drawing.Size(428, 0);
			this.featuresTabPage.TabIndex = 1;
			this.featuresTabPage.Text = "res_manageFilters_Tab_FeatureFilters";
			this.featuresTabPage.UseVisualStyleBackColor = true;
			this.featuresTabPage.Visible = false;
			// 
			// tasksTabPage
			// 
			this.tasksTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tasksTabPage.Location = new System.Drawing.Point(4, 22);
			this.tasksTabPage.Name = "tasksTabPage";
			this.tasksTabPage.Size = new System.Drawing.Size(428, 0);
			this.tasksTabPage.TabIndex = 2;
			this.tasksTabPage.Text = "res_manageFilters_Tab_TaskFilters";
			this.tasksTabPage.UseVisualStyleBackColor = true;
			// 
			// incidentsTabPage
			// 
			this.incidentsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.incidentsTabPage.Location = new System.Drawing.Point(4, 22);
			this.incidentsTabPage.Name = "incidentsTabPage";
			this.incidentsTabPage.Size = new System.Drawing.Size(428, 0);
			this.incidentsTabPage.TabIndex = 3;
			this.incidentsTabPage.Text = "res_manageFilters_Tab_IncidentFilters";
			this.incidentsTabPage.UseVisualStyleBackColor = true;
			// 
			// filtersListView
			// 
			this.filtersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
			this.filtersListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filtersListView.FullRowSelect = true;
			this.filtersListView.GridLines = true;
			this.filtersListView.HideSelection = false;
			this.filtersListView.Location = new System.Drawing.Point(3, 52);
			this.filtersListView.Name = "filtersListView";
			this.filtersListView.Size = new System.Drawing.Size(436, 214);
			this.filtersListView.TabIndex = 5;
			this.filtersListView.UseCompatibleStateImageBehavior = false;
			this.filtersListView.View = System.Windows.Forms.View.Details;
			this.filtersListView.SelectedIndexChanged += new System.EventHandler(this.filtersListView_SelectedIndexChanged);
			this.filtersListView.DoubleClick += new System.EventHandler(this.filtersListView_DoubleClick);
			this.filtersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.filtersListView_ColumnClick);
			// 
			// columnHeader14
			// 
			this.columnHeader14.Tag = "Name";
			this.columnHeader14.Text = "res_manageFilters_Column_Name";
			this.columnHeader14.Width = 205;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Tag = "CreatorName";
			this.columnHeader15.Text = "res_manageFilters_Column_CreatedBy";
			this.columnHeader15.Width = 143;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Tag = "Private";
			this.columnHeader16.Text = "res_manageFilters_Column_Private";
			// 
			// filterDetailsTextBox
			// 
			this.filterDetailsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterDetailsTextBox.Location = new System.Drawing.Point(3, 16);
			this.filterDetailsTextBox.Name = "filterDetailsTextBox";
			this.filterDetailsTextBox.ResourceManager = null;
			this.filterDetailsTextBox.Size = new System.Drawing.Size(430, 71);
			this.filterDetailsTextBox.TabIndex = 8;
			this.filterDetailsTextBox.Text = "";
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.closeButton.Location = new System.Drawing.Point(349, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(84, 23);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "res_manageFilters_Close";
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Filter Name";
			this.columnHeader8.Width = 134;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Created By";
			this.columnHeader9.Width = 110;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Private";
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(3, 356);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(436, 32);
			this.buttonPanel.TabIndex = 7;
			// 
			// filtersToolStrip
			// 
			this.filtersToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.filtersToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripButton,
            this.editToolStripButton,
            this.deleteToolStripButton,
            this.copyToolStripButton});
			this.filtersToolStrip.Location = new System.Drawing.Point(3, 3);
			this.filtersToolStrip.Name = "filtersToolStrip";
			this.filtersToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.filtersToolStrip.Size = new System.Drawing.Size(436, 25);
			this.filtersToolStrip.TabIndex = 8;
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.add2;
			this.addToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.addToolStripButton.ToolTipText = "res_add";
			this.addToolStripButton.Click += new System.EventHandler(this.addToolStripButton_Click);
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit;
			this.editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.editToolStripButton.ToolTipText = "res_edit";
			this.editToolStripButton.Click += new System.EventHandler(this.editToolStripButton_Click);
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.delete2;
			this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.deleteToolStripButton.ToolTipText = "res_delete";
			this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripButton_Click);
			// 
			// copyToolStripButton
			// 
			this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.copyToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.copy;
			this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.copyToolStripButton.Name = "copyToolStripButton";
			this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.copyToolStripButton.ToolTipText = "res_copy";
			this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
			// 
			// detailsGroupBox
			// 
			this.detailsGroupBox.Controls.Add(this.filterDetailsTextBox);
			this.detailsGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.detailsGroupBox.Location = new System.Drawing.Point(3, 266);
			this.detailsGroupBox.Name = "detailsGroupBox";
			this.detailsGroupBox.Size = new System.Drawing.Size(436, 90);
			this.detailsGroupBox.TabIndex = 9;
			this.detailsGroupBox.TabStop = false;
			this.detailsGroupBox.Text = "res_manageFilters_FilterDetails";
			// 
			// ManageFiltersForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(442, 391);
			this.Controls.Add(this.filtersListView);
			this.Controls.Add(this.detailsGroupBox);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.mainTabControl);
			this.Controls.Add(this.filtersToolStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(450, 425);
			this.Name = "ManageFiltersForm";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageFilters_Title";
			this.mainTabControl.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.filtersToolStrip.ResumeLayout(false);
			this.filtersToolStrip.PerformLayout();
			this.detailsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
