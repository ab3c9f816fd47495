/*
 * Drives the incident list-and-details screen: the base class supplies the shared list, lock,
 * filter and menu behaviour, and this class hands it the incident-specific controls through
 * overridden properties. A refresh optionally reloads the dataset through the owner's delegate,
 * records the visible ids and fills the list on a background thread. Selecting a single row reads
 * that incident from the database and fills the text editors and detail tabs, while the toolbar
 * and context menu are re-enabled from the user's permissions. Editing works under a lock that is
 * checked again before the text fields are saved, and a copy or move to another item type also
 * takes a lock.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	/// <summary>
	/// List and details screen for incidents. The shared list, lock, filter and tab behaviour comes
	/// from BaseItemControl; this class supplies the incident controls, settings and text fields.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class IncidentsControl : BaseItemControl, ISplittable
	{
		/// <summary>
		/// Null until the owner assigns RefreshItemsDataSetFunction; while it is null,
		/// RefreshItemsDataSet does nothing.
		/// </summary>
		private RefreshIncidentsDataSetDelegate _refreshItemsDataSetFunction;

		/// <summary>
		/// Holds the context menu strip, which Dispose releases together with the container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SplitContainer mainSplitContainer;
		private AxoListView incidentsListView;
		private GroupBox incidentDetailsGroupBox;
		private AxoTabControl incidentsTabControl;
		private TabPage incidentDescriptionTabPage, incidentNotesTabPage, incidentAttachmentsTabPage, incidentNotificationListTabPage, incidentRelatedItemsTabPage, incidentHistoryTabPage, incidentsSCMTabPage, incidentsWorkLogTabPage, incidentsEmailTabPage, incidentsAlertsTabPage, incidentsCommentsTabPage;
		private HtmlTextEditControl incidentDescriptionHtmlTextEditControl, incidentNotesHtmlTextEditControl;
		private AttachmentsControl incidentAttachmentsControl;
		private NotificationListControl notificationListControl;
		private RelatedItemsControl relatedItemsControl;
		private HistoryControl incidentHistoryControl;
		private SCMFilesControl scmFilesControl;
		private WorkLogControl workLogControl;
		private EmailListControl emailListControl;
		private AlertsControl incidentAlertsControl;
		private CommentsControl commentsControl;
		private StatusBar incidentsStatusBar;
		private StatusBarPanel incidentsStatusBarPanel;
		private SaveFileDialog saveFileDialog;
		private AxoToolStrip incidentsToolStrip;
		/// <summary>
		/// Toolbar buttons carry a Tag string that incidentsToolStrip_ItemClicked switches on; a
		/// button without a matching Tag does nothing there.
		/// </summary>
		private ToolStripButton newToolStripButton, viewIncidentToolStripButton, editToolStripButton, editWorkflowToolStripButton, deleteToolStripButton, toggleFilterToolStripButton, toggleArchivedToolStripButton, exportToolStripButton, searchToolStripButton, clearSearchToolStripButton;
		private ToolStripDropDownButton workflowToolStripDropDownButton, viewsToolStripDropDownButton, colorCodingToolStripDropDownButton, filtersToolStripDropDownButton, groupToolStripDropDownButton, sortToolStripDropDownButton, multiEditToolStripDropDownButton, reportsToolStripDropDownButton, hyperlinksToolStripDropDownButton, columnsToolStripDropDownButton;
		private ToolStripSplitButton refreshToolStripSplitButton;
		private ToolStripComboBox searchForToolStripComboBox, searchInToolStripComboBox;
		private ToolStripMenuItem saveViewToolStripMenuItem;
		private ContextMenuStrip incidentsContextMenuStrip;
		/// <summary>
		/// Copy and move targets are enabled per permission in RefreshItemToolbar and hidden when
		/// the target's main tab is turned off.
		/// </summary>
		private ToolStripMenuItem copyToFeatureToolStripMenuItem, copyToTaskToolStripMenuItem, copyToDefectToolStripMenuItem, moveToFeatureToolStripMenuItem, moveToTaskToolStripMenuItem, moveToDefectToolStripMenuItem, hyperlinksToolStripMenuItem, voteToolStripMenuItem;
		private ToolStripMenuItem emailToolStripMenuItem, emailAssignedToToolStripMenuItem, emailReportedByToolStripMenuItem, emailCustomerToolStripMenuItem;

		/// <summary>
		/// The base receives the item type and the id column name; the same "IncidentId" column is
		/// read when collecting the visible ids in RefreshItemListView.
		/// </summary>
		public IncidentsControl() : base(ItemTypes.Incident, "IncidentId") {
			InitializeComponent();
		}

		/// <summary>
		/// Only the components container is disposed here; the base then disposes the control tree.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Properties
		/// <summary>
		/// These overrides give the base class this screen's own controls and the incident view
		/// settings, so its shared logic works on incident controls.
		/// </summary>
		protected override ViewData _currentSettingsView { get { return MainTabControl._currentUser.Settings.IncidentsView; } }
		public override int GridHeight { get { return incidentsListView.Size.Height; } }
		/// <summary>
		/// Zero stands for "no incident selected".
		/// </summary>
		protected override int _currentItemId { get { return (_currentIncident == null) ? 0 : _currentIncident.ItemId; } }
		protected override AxoListView _itemsListView { get { return incidentsListView; } }
		protected override WorkLogControl _workLogControl { get { return workLogControl; } }
		protected override ToolStripDropDownButton _groupToolStripDropDownButton { get { return groupToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _columnsToolStripDropDownButton { get { return columnsToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _sortToolStripDropDownButton { get { return sortToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _viewsToolStripDropDownButton { get { return viewsToolStripDropDownButton; } }
		protected override ToolStripMenuItem _voteContextToolStripMenuItem { get { return voteToolStripMenuItem; } }
		protected override AlertsControl _alertsControl { get { return incidentAlertsControl; } }
		protected override TabPage _alertsTabPage { get { return incidentsAlertsTabPage; } }
		protected override AttachmentsControl _attachmentsControl { get { return incidentAttachmentsControl; } }
		protected override TabPage _attachmentsTabPage { get { return incidentAttachmentsTabPage; } }
		protected override AxoTabControl _detailsTabControl { get { return incidentsTabControl; } }
		protected override EmailListControl _emailListControl { get { return emailListControl; } }
		protected override TabPage _emailListTabPage { get { return incidentsEmailTabPage; } }
		protected override HistoryControl _historyControl { get { return incidentHistoryControl; } }
		protected override TabPage _historyTabPage { get { return incidentHistoryTabPage; } }
		protected override NotificationListControl _notificationListControl { get { return notificationListControl; } }
		protected override TabPage _notificationListTabPage { get { return incidentNotificationListTabPage; } }
		protected override RelatedItemsControl _relatedItemsControl { get { return relatedItemsControl; } }
		protected override TabPage _relatedItemsTabPage { get { return incidentRelatedItemsTabPage; } }
		protected override SCMFilesControl _scmFilesControl { get { return scmFilesControl; } }
		protected override TabPage _scmFilesTabPage { get { return incidentsSCMTabPage; } }
		protected override TabPage _workLogTabPage { get { return incidentsWorkLogTabPage; } }
		protected override ToolStripDropDownButton _filterToolStripDropDownButton { get { return filtersToolStripDropDownButton; } }
		protected override ToolStripButton _toggleFilterToolStripButton { get { return toggleFilterToolStripButton; } }
		protected override ToolStripMenuItem _hyperlinksContextToolStripMenuItem { get { return hyperlinksToolStripMenuItem; } }
		protected override ToolStripDropDownButton _hyperlinksToolStripDropDownButton { get { return hyperlinksToolStripDropDownButton; } }
		protected override GroupBox _detailsGroupBox { get { return incidentDetailsGroupBox; } }
		protected override SplitContainer _splitContainer { get { return mainSplitContainer; } }
		protected override ToolStripDropDownButton _colorCodingToolStripDropDownButton { get { return colorCodingToolStripDropDownButton; } }
		protected override ToolStripComboBox _searchFieldToolStripComboBox { get { return searchInToolStripComboBox; } }
		protected override ToolStripComboBox _searchForToolStripComboBox { get { return searchForToolStripComboBox; } }
		protected override ToolStripDropDownButton _workflowToolStripDropDownButton { get { return workflowToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _multiEditToolStripDropDownButton { get { return multiEditToolStripDropDownButton; } }
		protected override ToolStripButton _toggleArchivedToolStripButton { get { return toggleArchivedToolStripButton; } }
		protected override ToolStripSplitButton _refreshToolStripSplitButton { get { return refreshToolStripSplitButton; } }

		/// <summary>
		/// The "as" cast yields null when the shared current item is not an Incident, so callers
		/// need only one null check.
		/// </summary>
		private Incident _currentIncident {
			get { return _currentItem as Incident; }
			set { _currentItem = value; }
		}

		public Incident CurrentIncident {
			get { return _currentIncident; }
		}

		/// <summary>
		/// Supplied by the owner, which reloads the dataset. When it is not set, the list shows the
		/// dataset it has.
		/// </summary>
		public RefreshIncidentsDataSetDelegate RefreshItemsDataSetFunction {
			get { return _refreshItemsDataSetFunction; }
			set { _refreshItemsDataSetFunction = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Wires the base class's shared handlers to this screen's own list, editors, tab control
		/// and menus.
		/// </summary>
		protected override void InitializeControl() {
			incidentsListView.ColumnReordered += itemsListView_ColumnReordered;
			incidentsListView.ColumnWidthChanged += itemsListView_ColumnWidthChanged;
			incidentsListView.ItemDrag += itemsListView_ItemDrag;
			incidentsListView.DoubleClick += itemsListView_DoubleClick;
			incidentsListView.ColumnClick += itemsListView_ColumnClick;
			searchForToolStripComboBox.KeyPress += searchForToolStripComboBox_KeyPress;
			// Choosing an earlier search string from the drop-down runs the search at once, as
			// Enter does.
			searchForToolStripComboBox.SelectedIndexChanged += delegate { SetItemSearch(); };
			// The description and notes editors share one set of edit, save and new-attachment
			// handlers.
			foreach (HtmlTextEditControl editor in new[] { incidentDescriptionHtmlTextEditControl, incidentNotesHtmlTextEditControl }) {
				editor.ShowButtons = true;
				editor.Edit_Click += htmlTextEditControl_Edit_Click;
				editor.Save_Click += htmlTextEditControl_Save_Click;
				editor.axoHTMLEdit.htmlEditorControl.NewAttachment += htmlTextEditControl_NewAttachmentClick;
			}
			incidentsTabControl.SelectedIndexChanged += detailsTabControl_SelectedIndexChanged;
			// Work log entries are saved as soon as they change, and ActualWorkTotalUpdated
			// reports the new total to the base.
			workLogControl.SaveOnUpdate = true;
			workLogControl.ActualWorkTotalUpdated += workLogControl_ActualWorkTotalUpdated;
			colorCodingToolStripDropDownButton.DropDownItemClicked += ColorCodingToolStripMenuItem_DropDownItemClicked;
			voteToolStripMenuItem.DropDownItemClicked += voteToolStripMenuItem_DropDownItemClicked;
			scmFilesControl.SCMItemWorkflowChanged += scmFilesControl_SCMItemWorkflowChanged;
		}

		/// <summary>
		/// Grid settings are rebuilt from the user's incident view before the base load uses them.
		/// Without a current user, nothing loads.
		/// </summary>
		public override void LoadControl(bool updateGridColumns) {
			if (MainTabControl._currentUser == null)
				return;

			// A new settings object is built each load, so column state from an earlier load is
			// not carried over.
			_gridSettings = new IncidentGridSettings();
			_gridSettings.SetSettings(MainTabControl._currentUser.Settings.IncidentsView.WindowsData.GridSettings);
			base.LoadControl(updateGridColumns);
		}

		/// <summary>
		/// Maps a stored tab name to its page; an unknown name gives null, and so does "Alerts"
		/// when the activation key's license type is InternalUseOnly.
		/// </summary>
		protected override TabPage GetTabPageByName(string tabName) {
			switch (tabName) {
				case "Description": return incidentDescriptionTabPage;
				case "Notes": return incidentNotesTabPage;
				case "Attachments": return incidentAttachmentsTabPage;
				case "Notifications": return incidentNotificationListTabPage;
				case "RelatedItems": return incidentRelatedItemsTabPage;
				case "History": return incidentHistoryTabPage;
				case "SCMFiles": return incidentsSCMTabPage;
				case "WorkLog": return incidentsWorkLogTabPage;
				case "Emails": return incidentsEmailTabPage;
				case "Alerts": return _ak.ActivationKeyLicenseType == ActivationKey.LicenseType.InternalUseOnly ? null : incidentsAlertsTabPage;
				case "Comments": return incidentsCommentsTabPage;
				default: return null;
			}
		}

		/// <summary>
		/// Built-in text tabs are named first, then custom text tabs, then the built-in comments
		/// tab and custom comment tabs, each by its table field name.
		/// </summary>
		protected override void RefreshDetailTabNames() {
			RefreshDetailTabNames("Notes", incidentNotesTabPage);
			RefreshDetailTabNames("Description", incidentDescriptionTabPage);
			foreach (TextTabPage page in _customTextTabPages.Keys)
				RefreshDetailTabNames(page.TableFieldName, page.TabPage);
			RefreshDetailTabNames("Comments", incidentsCommentsTabPage);
			foreach (CommentTabPage commentPage in _customCommentTabPages.Keys)
				RefreshDetailTabNames(commentPage.TableFieldName, commentPage.TabPage);
		}

		/// <summary>
		/// Texts starting with "res_" are the keys handed to Utils.LocalizeControls, together with
		/// the item type replacement strings.
		/// </summary>
		protected override void Localize() {
			Utils.LocalizeControls(this, _rm, "res_", GlobalSettings.Get().ItemTypeReplacementStrings);
		}

		/// <summary>
		/// Applies the saved layout, search and toolbar state to the controls; it reads
		/// MainTabControl._currentUser without a null check, so a user must be set before it runs.
		/// </summary>
		protected override void SetUserPreferences(bool updateGridColumns) {
			var userSettings = MainTabControl._currentUser.Settings;
			mainSplitContainer.SplitterDistance = userSettings.WindowSettings.MainWindow.IncidentsListViewHeight;
			relatedItemsControl.CurrentUser = MainTabControl._currentUser;
			emailListControl.CurrentUser = MainTabControl._currentUser;

			// A negative saved tab index is written back as 0 before use.
			if (userSettings.IncidentsView.DetailsTabIndex < 0)
				userSettings.IncidentsView.DetailsTabIndex = 0;
			// An index past the last tab is clamped: with a saved index of 14 and 11 tabs, tab 10
			// is selected.
			incidentsTabControl.SelectedIndex = Math.Min(userSettings.IncidentsView.DetailsTabIndex, incidentsTabControl.TabCount - 1);

			toggleFilterToolStripButton.Checked = userSettings.IncidentsView.FilterEnabled;
			toggleArchivedToolStripButton.Checked = userSettings.IncidentsView.IncludeArchived;

			// A saved search field that is no longer in the combo (index below 0) leaves the
			// current selection as it is.
			if (!String.IsNullOrEmpty(userSettings.IncidentsView.SearchField)) {
				var searchIndex = FindSearchFieldIndexByTableFieldName(userSettings.IncidentsView.SearchField);
				if (searchIndex >= 0)
					searchInToolStripComboBox.SelectedIndex = searchIndex;
			}
			// The text is set only when it differs, so an unchanged search string does not change
			// the combo.
			if (searchForToolStripComboBox.Text != userSettings.IncidentsView.SearchString)
				searchForToolStripComboBox.Text = userSettings.IncidentsView.SearchString;
			// The false argument is passed on to SetItemSearch, so the search state is applied
			// from the restored values.
			SetItemSearch(false);
			incidentsListView.Font = Utils.StringToFont(userSettings.AppearanceSettings.IncidentListFont);

			// Columns are rebuilt only when asked, as rebuilding replaces the grid's column
			// layout.
			if (updateGridColumns)
				PrepareItemGridColumns();

			incidentsToolStrip.SetState(_rm, userSettings.IncidentsView.WindowsData.ToolbarHiddenButtons);
		}

		/// <summary>
		/// Writes the current layout back into the user settings; nothing is saved before a user
		/// and a dataset exist.
		/// </summary>
		public void SaveUserSettings() {
			if (MainTabControl._currentUser == null || _itemsDataSet == null)
				return;

			var userSettings = MainTabControl._currentUser.Settings;
			userSettings.WindowSettings.MainWindow.IncidentsListViewHeight = mainSplitContainer.SplitterDistance;
			userSettings.IncidentsView.FilterEnabled = toggleFilterToolStripButton.Checked;
			userSettings.IncidentsView.IncludeArchived = toggleArchivedToolStripButton.Checked;
			userSettings.IncidentsView.DetailsTabIndex = incidentsTabControl.SelectedIndex;
			SaveCurrentGridSettings(userSettings);
			// A null toolbar state keeps the hidden-button list saved earlier.
			string[] toolbarState = incidentsToolStrip.GetState();
			if (toolbarState != null)
				userSettings.IncidentsView.WindowsData.ToolbarHiddenButtons = toolbarState;
		}

		/// <summary>
		/// Nested refreshes while a view is being applied return at once; ApplyView does one
		/// refresh when it is done.
		/// </summary>
		public override void RefreshItemListView(bool hitDatabase, int selectedId) {
			if (_applyingView)
				return;

			// Any pending edit is saved or cancelled first, because the current incident is
			// cleared just below.
			VerifyItemTabLeave();

			// Stop any list fill still running, so two fill threads never write to the list.
			if (_listViewThread != null) {
				_listViewThread.Abort();
				// Waits, yielding the processor, until the Stopped bit of the thread state is set,
				// so the list is cleared only after the old fill has ended.
				while ((_listViewThread.ThreadState & ThreadState.Stopped) == 0)
					Utils.SwitchToThread();
				_listViewThread = null;
			}

			// The details stay empty until a row is selected again.
			SetCurrentIncident(null);

			// Without a dataset the database is always queried, whatever the caller asked for.
			if (_itemsDataSet == null)
				hitDatabase = true;
			if (hitDatabase)
				RefreshItemsDataSet();

			OnItemsListRefreshing();
			incidentsListView.ClearItems();
			// With no dataset or no table, the list stays empty and no fill thread or menu rebuild
			// happens.
			if (_itemsDataSet == null || _itemsDataSet.Tables.Count == 0) return;

			_currentlyVisibleItemIds.Clear();
			// Ids come from the table's DefaultView, so only rows that pass its current filter and
			// sort order are counted as visible.
			_currentlyVisibleItemIds.AddRange(DataTools.GetListFromDataView<int>(_itemsDataSet.Tables[0].DefaultView, "IncidentId"));

			// The fill thread reads _selectedItemId to know which row to select once it has filled
			// the list.
			_selectedItemId = selectedId;
			_listViewThread = new Thread(FillItemsListView);
			// A fresh GUID gives each fill thread its own name.
			_listViewThread.Name = Guid.NewGuid().ToString();
			// A background thread does not keep the process alive if the application closes while
			// it is filling.
			_listViewThread.IsBackground = true;
			// The UI thread's cultures are copied so values in the list are formatted the same as
			// on the rest of the screen.
			_listViewThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			_listViewThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			_listViewThread.Start();
			// Repaints the control now, while the background thread goes on filling.
			Update();
			FillItemDetails();

			// Menus built from the data are rebuilt only after a database hit; color coding is
			// skipped while it is being changed, so that menu is not rebuilt during its own
			// change.
			if (hitDatabase) {
				if (!_changingColorCoding)
					FillColorCodingMenu();
				FillSortMenu();
				FillEditMenu();
				FillGroupByMenu();
				FillSearchCombo();
				RefreshItemFiltersMenu();
				RefreshGridSettingsMenu();
				FillContextMenu();
			}

			// The sort check mark, toolbar and detail buttons are refreshed on every refresh, with
			// or without a database hit.
			CheckSortMenuButtonItem(sortToolStripDropDownButton);
			RefreshItemToolbar();
			RefreshItemDetailButtons();
		}

		/// <summary>
		/// Passes the selected project and the user's archive, inactive-project and subproject
		/// settings to the owner's delegate, in the delegate's parameter order.
		/// </summary>
		private void RefreshItemsDataSet() {
			if (_refreshItemsDataSetFunction != null)
				_refreshItemsDataSetFunction(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, MainTabControl._currentUser.Settings.IncidentsView.IncludeArchived, MainTabControl._currentUser.Settings.InactiveProjectsVisible, MainTabControl._currentUser.Settings.SubprojectItemsVisible);
		}

		/// <summary>
		/// "one" means exactly one selected row with a loaded incident and no edit in progress;
		/// "many" means any selection outside edit mode. With no single incident, projectId is -1.
		/// </summary>
		protected override void RefreshItemToolbar() {
			var permissions = MainTabControl._currentUser.Permissions;
			var one = incidentsListView.SelectedItems.Count == 1 && _currentIncident != null && !_editItemMode;
			var many = incidentsListView.SelectedItems.Count > 0 && !_editItemMode;
			var projectId = one ? _currentIncident.ProjectId : -1;

			exportToolStripButton.Enabled = permissions.HasFeatureAccess(SecuredFeatures.Incidents_ExportGrid);
			newToolStripButton.Enabled = permissions.HasProjectFeatureAccess(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.Incidents_Create);
			viewIncidentToolStripButton.Enabled = one;
			editToolStripButton.Enabled = one && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.IncidentsModify);
			// The workflow edit needs a workflow step to leave.
			editWorkflowToolStripButton.Enabled = editToolStripButton.Enabled && _currentIncident.WorkflowStepId != 0;
			// Delete also stays off when the single selected incident is locked.
			deleteToolStripButton.Enabled = many && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Incidents_Delete) && !(one && IsSelectedItemLocked());
			multiEditToolStripDropDownButton.Enabled = many;
			voteToolStripMenuItem.Enabled = many;
			workflowToolStripDropDownButton.Enabled = false;
			if (editToolStripButton.Enabled) {
				// The workflow menu is rebuilt only when editing is allowed, and the button is
				// enabled only if that menu has entries.
				RefreshItemsWorkflowMenu();
				workflowToolStripDropDownButton.Enabled = workflowToolStripDropDownButton.DropDownItems.Count > 0;
			}

			// Copy needs the copy privilege, move the right to delete the incident; both need the
			// right to create the target. Targets whose main tab is off are hidden.
			var copy = one && permissions.HasFeatureAccess(SecuredFeatures.Incidents_Copy);
			var move = one && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Incidents_Delete);
			copyToFeatureToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Features_Create);
			copyToTaskToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Tasks_Create);
			copyToDefectToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Defects_Create);
			moveToFeatureToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Features_Create);
			moveToTaskToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Tasks_Create);
			moveToDefectToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Defects_Create);
			copyToFeatureToolStripMenuItem.Visible = moveToFeatureToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowFeaturesTab;
			copyToTaskToolStripMenuItem.Visible = moveToTaskToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowTasksTab;
			copyToDefectToolStripMenuItem.Visible = moveToDefectToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowDefectsTab;

			// The hyperlink menu item and the hyperlink toolbar button are always enabled
			// together, and only when there are links.
			hyperlinksToolStripMenuItem.Enabled = one && hyperlinksToolStripMenuItem.DropDownItems.Count > 0;
			hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
			// The e-mail menu needs one incident to look up addresses; otherwise it is just
			// disabled.
			if (one)
				RefreshEmailMenu();
			else
				emailToolStripMenuItem.Enabled = false;
			// Clear search is enabled only when the search text has characters other than white
			// space.
			clearSearchToolStripButton.Enabled = !String.IsNullOrEmpty(searchForToolStripComboBox.Text.Trim());
		}

		/// <summary>
		/// The loading flag is passed to StatusBarText, which builds the panel text for incidents.
		/// </summary>
		protected override void RefreshItemsStatusBar(bool loading) {
			incidentsStatusBarPanel.Text = StatusBarText(ItemTypes.Incident, loading);
		}

		/// <summary>
		/// Fills the reports drop-down from a reports dataset; the menu is emptied first, so
		/// without a user it stays empty.
		/// </summary>
		public void RefreshIncidentsReportsMenu(DataSet ds) {
			Utils.ClearToolStripItemCollection(reportsToolStripDropDownButton.DropDownItems);
			if (MainTabControl._currentUser == null)
				return;

			// Only active incident reports are listed, sorted by name.
			DataRow[] reportsRows = ds.Tables[0].Select("ReportType = " + ((int) Report.ReportTypes.Incident).ToString() + " And IsActive = 1", "Name");
			// Users with the general incident-report privilege see every report; others see only
			// the reports they have individual access to.
			bool allReportsAccess = MainTabControl._currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.Reports.PrivilegeFromReportType(Report.ReportTypes.Incident));
			foreach (DataRow dr in reportsRows) {
				if (allReportsAccess || MainTabControl._currentUser.Permissions.HasReportAccess((int) dr["ReportId"])) {
					// The menu Tag holds ReportShortcutId, which printReportMenu_Activate reads
					// back when the item is clicked.
					var tsmi = new ToolStripMenuItem(dr["Name"].ToString()) { Tag = (int) dr["ReportShortcutId"] };
					tsmi.Click += printReportMenu_Activate;
					reportsToolStripDropDownButton.DropDownItems.Add(tsmi);
				}
			}
		}

		/// <summary>
		/// Opens the report whose shortcut id is stored in the clicked item's Tag.
		/// </summary>
		private void printReportMenu_Activate(object sender, EventArgs e) {
			var reportShortcutId = (int) ((ToolStripMenuItem) sender).Tag;
			var parameters = Telrino.OnTime.Reports.Designer.ReportViewer.GetReportParameters(reportShortcutId);
			// When GetReportParameters returns null, no viewer is opened.
			if (parameters == null)
				return;
			var viewer = new Telrino.OnTime.Reports.Designer.ReportViewer { CurrentUser = MainTabControl._currentUser, ParametersSql = parameters };
			viewer.ShowReportShortcut(reportShortcutId);
		}

		/// <summary>
		/// Items with no Tag, such as separators, labels and most drop-downs, are ignored; Tags
		/// such as "MultiEdit", "PrintPreview" or "Refresh" match no case and do nothing here.
		/// </summary>
		private void incidentsToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem.Tag == null)
				return;
			switch (e.ClickedItem.Tag.ToString()) {
				case "Add": AddItem(); break;
				case "View": ViewItem(); break;
				case "Edit": EditSelectedItem(true); break;
				case "EditWorkflow": EditSelectedItem(false); break;
				case "Delete": DeleteSelectedItem(); break;
				case "FilterToggle": ToggleFilter(); break;
				case "ArchivedToggle": ToggleArchived(); break;
				case "Search": SetItemSearch(); break;
				case "SearchClear": ClearSearchCombo(); break;
				case "Export": ExportIncidents(); break;
			}
		}

		/// <summary>
		/// The change is detected by reference, and OnSelectedItemChanged is raised only when the
		/// incident object actually differs.
		/// </summary>
		private void SetCurrentIncident(Incident newIncident) {
			var changed = _currentIncident != newIncident;
			_currentIncident = newIncident;
			if (_currentIncident != null) {
				// A tab with some text left after the HTML is taken out is marked as having content.
				incidentDescriptionTabPage.Tag = TextHelper.ConvertHtmlToText(_currentIncident.Description).Trim().Length > 0 ? new object() : null;
				incidentNotesTabPage.Tag = TextHelper.ConvertHtmlToText(_currentIncident.GetValueByTableFieldName("Notes").ToString()).Trim().Length > 0 ? new object() : null;
				// Refresh repaints the tab headers so the new Tag values are shown.
				incidentsTabControl.Refresh();
			}
			if (changed)
				OnSelectedItemChanged();
		}

		/// <summary>
		/// Each e-mail entry shows the address of its person (or that there is none) and sends to
		/// it; the menu is enabled when one of them has an address.
		/// </summary>
		private void RefreshEmailMenu() {
			// Each id is looked up only when it is above 0; a missing user or contact gives a null
			// address and a disabled entry.
			var users = new Users();
			User user;
			CustomerContact contact;
			var enabled = SetEmailMenuItem(emailAssignedToToolStripMenuItem, "incidentsControl_Context_EmailAssignedTo", _currentIncident.AssignedToId > 0 && (user = users.GetByUserId(null, _currentIncident.AssignedToId, false)) != null ? user.Email : null);
			// SetEmailMenuItem is placed before "|| enabled" so it always runs and every entry is
			// updated; written the other way round, later entries would be skipped once one had an
			// address.
			enabled = SetEmailMenuItem(emailReportedByToolStripMenuItem, "incidentsControl_Context_EmailReportedBy", _currentIncident.ReportedById > 0 && (user = users.GetByUserId(null, _currentIncident.ReportedById, false)) != null ? user.Email : null) || enabled;
			enabled = SetEmailMenuItem(emailCustomerToolStripMenuItem, "incidentsControl_Context_EmailCustomer", _currentIncident.ReportedByCustomerContactId > 0 && (contact = new CustomerContacts().GetByCustomerContactId(_currentIncident.ReportedByCustomerContactId)) != null ? contact.Email : null) || enabled;
			emailToolStripMenuItem.Enabled = enabled;
		}

		/// <summary>
		/// Gives, for example, "Label: name@host" with an address, or the label followed by the
		/// no-address text, and returns whether the entry is enabled.
		/// </summary>
		private bool SetEmailMenuItem(ToolStripMenuItem tsmi, string key, string address) {
			tsmi.Tag = address;
			tsmi.Text = String.Format("{0}: {1}", _rm.GetString(key), String.IsNullOrEmpty(address) ? _rm.GetString("sendEmail_NoAddress") : address);
			return tsmi.Enabled = !String.IsNullOrEmpty(address);
		}

		/// <summary>
		/// The selection is checked again because it may have changed after the menu was built; an
		/// entry without an address sends nothing.
		/// </summary>
		private void emailToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (incidentsListView.SelectedItems.Count == 1 && _currentIncident != null && !String.IsNullOrEmpty(e.ClickedItem.Tag as string))
				SendEmail((string) e.ClickedItem.Tag);
		}

		/// <summary>
		/// The workflow edit takes priority when both edit buttons are enabled.
		/// </summary>
		public override void EditSelectedItem() {
			// Called for the Return key; when neither edit button is enabled, nothing happens.
			if (editWorkflowToolStripButton.Enabled)
				EditSelectedItem(false);
			else if (editToolStripButton.Enabled)
				EditSelectedItem(true);
		}

		/// <summary>
		/// Only a defect target can be moved through this public method; feature and task copies
		/// always pass false.
		/// </summary>
		public bool CopyIncidentToDefect(bool move) { return CopyIncidentTo(ItemTypes.Defect, move); }
		public bool CopyIncidentToFeature() { return CopyIncidentTo(ItemTypes.Feature, false); }
		public bool CopyIncidentToTask() { return CopyIncidentTo(ItemTypes.Task, false); }

		/// <summary>
		/// Copies (or moves) the one selected incident to an item of another kind, under the rules of
		/// FeaturesControl: create rights on the target, and the copy privilege to copy or delete
		/// rights (and a lock on the incident) to move. False when nothing was done.
		/// </summary>
		private bool CopyIncidentTo(ItemTypes target, bool move) {
			// Any failed check (selection, create right on the target, delete right for a move,
			// copy privilege for a copy) returns false before anything is locked or copied.
			var permissions = MainTabControl._currentUser.Permissions;
			if (incidentsListView.SelectedItems.Count != 1 || _currentIncident == null || !permissions.HasProjectFeatureAccess(_currentIncident.ProjectId, UserSecurityCache.AddPermission(target)) || (move && !permissions.HasProjectFeatureAccess(_currentIncident.ProjectId, SecuredProjectFeatures.Incidents_Delete)) || (!move && !permissions.HasFeatureAccess(SecuredFeatures.Incidents_Copy)))
				return false;

			var lockId = 0;
			if (move) {
				string lockOwner;
				// A move locks the incident first; a lock id of 0 means the lock was refused, and
				// the owner's name is shown when it is known.
				lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true, out lockOwner);
				if (lockId == 0) {
					MessageBox.Show(!String.IsNullOrEmpty(lockOwner) ? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner) : _rm.GetString("lockManager_LockFailed_Message"), _rm.GetString("lockManager_LockFailed_Header"));
					return false;
				}
			}

			OnTimeItem copy;
			try {
				// The user's answer about subitems is passed to the copy method together with the
				// action name "move" or "copy".
				var subitems = ConfirmActionOnParentWithSubItems(_currentIncident, move ? "move" : "copy");
				// Any target other than Feature or Task takes the defect branch.
				if (target == ItemTypes.Feature)
					copy = _currentIncident.CopyToFeature(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
				else if (target == ItemTypes.Task)
					copy = _currentIncident.CopyToTask(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
				else
					copy = _currentIncident.CopyToDefect(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
			} finally {
				// The finally block releases the move lock even when the copy throws.
				if (move)
					_lockManager.ReleaseLock(lockId);
			}
			// The result's type decides which copied-item event is raised; any other result shows
			// the subitem lock message, and the method still returns true.
			if (copy is Feature)
				OnItemCopiedToFeature((Feature) copy);
			else if (copy is Task)
				OnItemCopiedToTask((Task) copy);
			else if (copy is Defect)
				OnItemCopiedToDefect((Defect) copy);
			else
				MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"), _rm.GetString("lockManager_LockFailed_Header"));
			return true;
		}

		private void MoveIncidentTo(ItemTypes target) {
			// A successful move removes the incident, so the list reloads from the database.
			if (CopyIncidentTo(target, true))
				RefreshItemListView(true);
		}

		/// <summary>
		/// Writes the incidents of the selected tree node, with the user's export columns, to a CSV
		/// file the user names.
		/// </summary>
		public void ExportIncidents() {
			// With no current user, LoadControl() is called before the export goes on.
			if (MainTabControl._currentUser == null)
				LoadControl();

			// The suggested file name is the plural incident string plus ".csv", and the overwrite
			// prompt guards an existing file.
			saveFileDialog.FileName = MainTabControl._gs.IncidentPluralString + ".csv";
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Filter = _rm.GetString("featuresControl_ExportDialogFilter");
			saveFileDialog.Title = Utils.GetResourceString(_rm, "featuresControl_ExportDialog", MainTabControl._gs.ItemTypeReplacementStrings);
			if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			// The page type follows the tree tab: customers tab with customer id 0 gives all
			// customers, a chosen customer gives that customer's node, the releases tab gives the
			// release node, and anything else gives the project node.
			var treeViewNode = PageIdType.ProjectNode;
			switch (MainTabControl._currentUser.Settings.UserView.SelectedTreeViewTab) {
				case UserSettings.TreeViewTabs.Customers:
					treeViewNode = MainTabControl._currentUser.Settings.UserView.SelectedCustomerId == 0 ? PageIdType.AllCustomers : PageIdType.CustomerNode;
					break;
				case UserSettings.TreeViewTabs.Releases:
					treeViewNode = PageIdType.ReleaseNode;
					break;
			}
			// The wait cursor is reset in finally even when the query or write throws, and the
			// dataset is disposed by the using block.
			Cursor = Cursors.WaitCursor;
			try {
				using (var ds = new Incidents().GetPage(treeViewNode, 0, 0, MainTabControl._currentUser, true)) {
					var exportSettings = new IncidentExportSettings();
					exportSettings.SetSettings(MainTabControl._currentUser.Settings.IncidentsExportSettings);
					// The success message is shown only when ExportDataView returns true.
					if (UIUtils.ExportDataView(ds.Tables[0].DefaultView, exportSettings.ColumnSettings, _rm, saveFileDialog.FileName, MainTabControl._currentUser.Settings.ExportHtmlDetails))
						MessageBox.Show(Utils.GetResourceString(_rm, "featuresControl_Message_ExportMessage", MainTabControl._gs.ItemTypeReplacementStrings), _rm.GetString("featuresControl_Message_Export"));
				}
			} finally {
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Events for other item types are ignored.
		/// </summary>
		protected override void AddEditItemForm_ItemChanged(object sender, ItemUpdatedEventArgs ea) {
			if (ea.ItemType != _currentItemType)
				return;
			// The list item Tag holds the incident id; -1 means not exactly one row is selected,
			// which never matches.
			var selectedItemId = _itemsListView.SelectedItems.Count == 1 ? (int) _itemsListView.SelectedItems[0].Tag : -1;
			// Matching either the old or the new id catches an item whose id changed during the
			// save.
			if (selectedItemId == ea.NewId || selectedItemId == ea.OldId)
				RefreshItemToolbar();
		}

		private void searchForToolStripComboBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Enter is marked handled so the combo does not process the key itself, and the search
			// runs.
			if (e.KeyChar == '\r') {
				e.Handled = true;
				SetItemSearch();
			}
		}

		public void JumpToSearchBox() {
			searchForToolStripComboBox.Focus();
		}

		public void JumpToFilter() {
			filtersToolStripDropDownButton.ShowDropDown();
		}

		/// <summary>
		/// The flag is set before the early return, so the selection change is recorded even when
		/// the details are not refreshed.
		/// </summary>
		private void incidentsListView_SelectedIndexChanged(object sender, EventArgs e) {
			_selectionChanged = true;
			// Three or more selected rows skip the detail refresh.
			if (incidentsListView.SelectedItems.Count >= 3)
				return;
			VerifyItemTabLeave();
			FillItemDetails();
			RefreshItemToolbar();
			RefreshItemDetailButtons(false);
		}

		/// <summary>
		/// Delete deletes, Return edits through the workflow-first rule, and Ctrl+A selects every
		/// row.
		/// </summary>
		private void incidentsListView_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete)
				DeleteSelectedItem();
			else if (e.KeyCode == Keys.Return)
				EditSelectedItem();
			else if (e.KeyCode == Keys.A && e.Control)
				SelectAllItems();
		}

		/// <summary>
		/// Exactly one selected row loads and shows that incident; any other count clears and
		/// disables the text editors and their tab marks.
		/// </summary>
		protected override void FillItemDetails() {
			if (incidentsListView.SelectedItems.Count == 1) {
				// The incident is read from the database each time; one deleted elsewhere reloads the list.
				var incident = (Incident) _ontimeItems.GetByItemId((int) incidentsListView.SelectedItems[0].Tag, MainTabControl._currentUser.UserId, UserTypes.Standard);
				// A null result means the incident no longer exists: the user is told, the list
				// reloads from the database, and the tabs below are not refreshed.
				if (incident == null) {
					MessageBox.Show(_rm.GetString("itemDeleted_Error").Replace("{ITEMTYPE}", MainTabControl._gs.GetItemReplacementString(_currentItemType, false)), _rm.GetString("itemDeleted_Error_Header"), MessageBoxButtons.OK);
					RefreshItemListView(true);
					return;
				}
				SetCurrentIncident(incident);
				// Stored text is passed through DataTools.GetAttachmentsBody with the local
				// request handler's port before it is shown.
				incidentDescriptionHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentIncident.Description, LocalRequestHandler.Port);
				EnableTabPage("Description", incidentDescriptionHtmlTextEditControl);
				incidentNotesHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentIncident.GetValueByTableFieldName("Notes").ToString(), LocalRequestHandler.Port);
				EnableTabPage("Notes", incidentNotesHtmlTextEditControl);
				// The custom text tab dictionary maps each tab descriptor to its editor, so one
				// key gives both the field name and the control.
				foreach (var textTabPage in _customTextTabPages.Keys) {
					_customTextTabPages[textTabPage].Text = DataTools.GetAttachmentsBody(_currentIncident.GetValueByTableFieldName(textTabPage.TableFieldName).ToString(), LocalRequestHandler.Port);
					EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
				}
			} else {
				SetCurrentIncident(null);
				foreach (var editor in new[] { incidentDescriptionHtmlTextEditControl, incidentNotesHtmlTextEditControl }) {
					editor.Text = String.Empty;
					editor.SetEnabled(false);
				}
				incidentDescriptionTabPage.Tag = incidentNotesTabPage.Tag = null;
				foreach (var textTabPage in _customTextTabPages.Keys) {
					_customTextTabPages[textTabPage].Text = String.Empty;
					_customTextTabPages[textTabPage].SetEnabled(false);
					textTabPage.TabPage.Tag = null;
				}
			}

			// Comments and the remaining detail tabs are refreshed for both branches; each base
			// method reads the current incident set above.
			RefreshItemComments(incidentsCommentsTabPage, commentsControl, GetFieldIdByName("Comments"));
			foreach (var commentTabPage in _customCommentTabPages.Keys)
				RefreshItemComments(commentTabPage.TabPage, _customCommentTabPages[commentTabPage], GetFieldIdByName(commentTabPage.TableFieldName));

			RefreshItemHistoryTab();
			RefreshItemNotificationListTab();
			RefreshItemRelatedItemsTab();
			RefreshItemAttachments();
			RefreshItemWorkLogTab();
			RefreshItemEmailsTab();
			RefreshItemSCMLinkTab();
			RefreshItemAlertsTab();
			incidentsTabControl.Refresh();
		}

		/// <summary>
		/// Every editor is first reset to current settings and disabled, so a user without modify
		/// rights never keeps an editor enabled from an earlier selection.
		/// </summary>
		protected override void RefreshItemDetailButtons(bool refreshToolbar) {
			MainTabControl._gs.GetStampText(MainTabControl._currentUser);
			var editors = new System.Collections.Generic.List<HtmlTextEditControl> { incidentDescriptionHtmlTextEditControl, incidentNotesHtmlTextEditControl };
			editors.AddRange(_customTextTabPages.Values);
			foreach (var editor in editors) {
				editor.UseHtml = MainTabControl._gs.UseHTMLDetailFields;
				editor.CurrentUser = MainTabControl._currentUser;
				editor.SetEnabled(false);
				editor.StampAtBottom = MainTabControl._gs.StampAtBottom;
				editor.axoHTMLEdit.htmlEditorControl.AttachmentSourceType = AttachmentSourceTypes.Item;
				editor.axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
				editor.axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
			}

			// Beyond the reset, nothing more is done unless exactly one incident is loaded, and
			// then the toolbar is not refreshed either.
			if (incidentsListView.SelectedItems.Count != 1 || _currentIncident == null)
				return;

			// The editors open only for users who may modify the incident's project.
			if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId, SecuredProjectFeatures.IncidentsModify)) {
				EnableTabPage("Description", incidentDescriptionHtmlTextEditControl);
				EnableTabPage("Notes", incidentNotesHtmlTextEditControl);
				foreach (var textTabPage in _customTextTabPages.Keys)
					EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
				foreach (var commentTabPage in _customCommentTabPages.Keys)
					EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);
				foreach (var editor in editors) {
					editor.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentIncident.ItemId;
					editor.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Incident;
					editor.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
					// The second argument is true only while editing after a failed lock check.
					editor.SetEditMode(_editItemMode, _editItemMode && _lockFailedValidation);
					if (_editItemMode)
						editor.SetCaret();
				}
			}

			if (refreshToolbar)
				RefreshItemToolbar();
			OnSelectedItemChanged();
		}

		/// <summary>
		/// Saves the edited text fields while in edit mode, when the lock is still valid for the
		/// incident's last update time.
		/// </summary>
		protected override void SaveItemEdit() {
			if (!_editItemMode)
				return;

			try {
				if (_currentIncident != null) {
					// The lock timer is stopped before the lock is checked.
					_lockTimer.Stop();
					int lockId;
					string lockOwner;
					// The check is made against the incident's LastUpdated time; on success the
					// lock id returned here replaces the stored one.
					if (!_lockManager.ValidateLock(_lockId, _currentItem.ItemId, _lockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, _currentItem.LastUpdated, true, out lockId, out lockOwner)) {
						// After a failed check, VerifyItemTabLeave cancels the edit without
						// asking, because _lockFailedValidation is set.
						_lockId = 0;
						_lockFailedValidation = true;
						MessageBox.Show(!String.IsNullOrEmpty(lockOwner) ? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner) : _rm.GetString("lockManager_LockFailed_Message"), _rm.GetString("lockManager_LockFailed_Header"));
						return;
					}
					_lockId = lockId;

					// Editor text is trimmed before SaveWinBody converts it for storage.
					_currentIncident.Description = DataTools.SaveWinBody(incidentDescriptionHtmlTextEditControl.Text.Trim(), true);
					_currentIncident.SetValueByTableFieldName("Notes", DataTools.SaveWinBody(incidentNotesHtmlTextEditControl.Text.Trim(), true));
					foreach (var textTabPage in _customTextTabPages.Keys)
						_currentIncident.SetValueByTableFieldName(textTabPage.TableFieldName, DataTools.SaveWinBody(_customTextTabPages[textTabPage].Text.Trim(), true));

					// The lock is released only after the update succeeds; if UpdateItem throws,
					// the lock id stays set.
					_ontimeItems.UpdateItem(_currentIncident, AuditSources.Manual, false);
					_lockManager.ReleaseLock(_lockId);
					_lockId = 0;
					_lockFailedValidation = false;
					// The dataset is reloaded through the owner's delegate, but the list itself is
					// not refilled here.
					RefreshItemsDataSet();
				}
				// Edit mode ends here also when no incident is loaded.
				_editItemMode = false;
			} finally {
				RefreshItemDetailButtons();
			}
		}

		/// <summary>
		/// Outside edit mode there is nothing to do. Otherwise, after a failed lock check the edit
		/// is cancelled without asking; if not, Yes saves and any other answer cancels.
		/// </summary>
		public override void VerifyItemTabLeave(bool refreshDetailsOnCancel) {
			if (!_editItemMode)
				return;

			if (_lockFailedValidation || MessageBox.Show(_rm.GetString("featuresControl_Message_SaveChangesQuestion"), _rm.GetString("featuresControl_Message_SaveChanges"), MessageBoxButtons.YesNo) != DialogResult.Yes) {
				CancelItemEdit();
				if (refreshDetailsOnCancel)
					RefreshItemDetailButtons();
			} else {
				SaveItemEdit();
			}
		}

		/// <summary>
		/// _applyingView makes the refreshes triggered by menu rebuilds and SetItemSearch return
		/// early; the finally block clears it before the single reload at the end.
		/// </summary>
		protected override void ApplyView(int viewId) {
			_applyingView = true;
			try {
				var view = (new Views()).GetByViewId(viewId) as Telrino.OnTime.DataLayer.View;
				// The event arguments are built before the view is written into the user settings.
				var viewApplied = new ViewAppliedEventArgs(view, new ViewData(MainTabControl._currentUser));
				view.ApplyToUserSettings(MainTabControl._currentUser.Settings);
				var settings = MainTabControl._currentUser.Settings.IncidentsView;
				// Each part of the view (filters, grouping, color coding, search, details tab,
				// columns) is applied only when the view is marked as using it.
				if (view.UseFilterSelection) {
					RefreshItemFiltersMenu();
					toggleFilterToolStripButton.Checked = settings.FilterEnabled;
					toggleArchivedToolStripButton.Checked = settings.IncludeArchived;
				}
				if (view.UseGroupSelection)
					FillGroupByMenu();
				if (view.UseColorCodingSettings)
					FillColorCodingMenu();
				if (view.UseSearchCriteria) {
					if (!String.IsNullOrEmpty(view.SearchField))
						searchInToolStripComboBox.SelectedIndex = Math.Max(0, FindSearchFieldIndexByTableFieldName(view.SearchField));
					searchForToolStripComboBox.Text = view.SearchString;
					SetItemSearch(false);
				}
				if (view.UseDetailsSelection)
					incidentsTabControl.SelectedIndex = view.DetailsTabIndex < incidentsTabControl.TabCount ? view.DetailsTabIndex : 0;
				if (view.UseColumnSettings)
					PrepareItemGridColumns();
				OnViewApplied(viewApplied);
			} finally {
				_applyingView = false;
			}
			RefreshItemListView(true);
		}

		/// <summary>
		/// Grid settings are written into the user settings first, so they hold the current layout
		/// when the form opens.
		/// </summary>
		private void saveViewToolStripMenuItem_Click(object sender, EventArgs e) {
			SaveCurrentGridSettings(MainTabControl._currentUser.Settings);
			using (var form = new AddViewForm { ItemType = ItemTypes.Incident }) {
				// The views menu is rebuilt only when the form returns OK.
				if (form.ShowDialog() == DialogResult.OK)
					RefreshViewsMenu();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Creates a tab page holding a new control of type T filling it, adds the page to the tab
		/// control and returns the control; the order of calls sets the tab order.
		/// </summary>
		private static T Tab<T>(AxoTabControl tabControl, string text, out TabPage page) where T : Control, new() {
			page = new TabPage(text) { BorderStyle = BorderStyle.Fixed3D };
			var control = new T { Dock = DockStyle.Fill };
			page.Controls.Add(control);
			tabControl.TabPages.Add(page);
			return control;
		}

		/// <summary>
		/// A null click handler gives an item with no Click handler, used for items that only hold
		/// sub-items or are handled through DropDownItemClicked.
		/// </summary>
		private static ToolStripMenuItem Item(string text, EventHandler click) {
			var item = new ToolStripMenuItem(text);
			if (click != null)
				item.Click += click;
			return item;
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			incidentsTabControl = new AxoTabControl { Dock = DockStyle.Fill, Multiline = true };
			incidentDescriptionHtmlTextEditControl = Tab<HtmlTextEditControl>(incidentsTabControl, "res_featuresControl_Tab_Description", out incidentDescriptionTabPage);
			incidentNotesHtmlTextEditControl = Tab<HtmlTextEditControl>(incidentsTabControl, "res_featuresControl_Tab_Notes", out incidentNotesTabPage);
			incidentAttachmentsControl = Tab<AttachmentsControl>(incidentsTabControl, "res_featuresControl_Tab_Attachments", out incidentAttachmentsTabPage);
			notificationListControl = Tab<NotificationListControl>(incidentsTabControl, "res_featuresControl_Tab_NotificationList", out incidentNotificationListTabPage);
			relatedItemsControl = Tab<RelatedItemsControl>(incidentsTabControl, "res_featuresControl_Tab_RelatedItems", out incidentRelatedItemsTabPage);
			incidentHistoryControl = Tab<HistoryControl>(incidentsTabControl, "res_featuresControl_Tab_History", out incidentHistoryTabPage);
			scmFilesControl = Tab<SCMFilesControl>(incidentsTabControl, "res_featuresControl_Tab_LinkedFiles", out incidentsSCMTabPage);
			workLogControl = Tab<WorkLogControl>(incidentsTabControl, "res_featuresControl_Tab_WorkLog", out incidentsWorkLogTabPage);
			emailListControl = Tab<EmailListControl>(incidentsTabControl, "res_featuresControl_Tab_Emails", out incidentsEmailTabPage);
			incidentAlertsControl = Tab<AlertsControl>(incidentsTabControl, "res_featuresControl_Tab_Alerts", out incidentsAlertsTabPage);
			commentsControl = Tab<CommentsControl>(incidentsTabControl, "res_featuresControl_Tab_Comments", out incidentsCommentsTabPage);
			incidentAttachmentsControl.SourceType = AttachmentSourceTypes.Item;
			scmFilesControl.ItemType = ItemTypes.Incident;
			commentsControl.FieldEditable = true;
			incidentDetailsGroupBox = new GroupBox { Dock = DockStyle.Fill };
			incidentDetailsGroupBox.Controls.Add(incidentsTabControl);

			voteToolStripMenuItem = Item("res_contextMenu_Vote", null);
			voteToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("res_contextMenu_Vote_Clear") { Tag = "0" });
			for (var vote = 1; vote <= 5; vote++)
				voteToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("res_contextMenu_Vote_" + vote) { Tag = vote.ToString() });
			hyperlinksToolStripMenuItem = Item("res_contextMenu_ExternalLinks", null);
			copyToDefectToolStripMenuItem = Item("Defect", delegate { CopyIncidentToDefect(false); });
			copyToFeatureToolStripMenuItem = Item("Feature", delegate { CopyIncidentToFeature(); });
			copyToTaskToolStripMenuItem = Item("Task", delegate { CopyIncidentToTask(); });
			moveToDefectToolStripMenuItem = Item("Defect", delegate { MoveIncidentTo(ItemTypes.Defect); });
			moveToFeatureToolStripMenuItem = Item("Feature", delegate { MoveIncidentTo(ItemTypes.Feature); });
			moveToTaskToolStripMenuItem = Item("Task", delegate { MoveIncidentTo(ItemTypes.Task); });
			emailAssignedToToolStripMenuItem = Item("res_incidentsControl_Context_EmailAssignedTo", null);
			emailReportedByToolStripMenuItem = Item("res_incidentsControl_Context_EmailReportedBy", null);
			emailCustomerToolStripMenuItem = Item("res_incidentsControl_Context_EmailCustomer", null);
			emailToolStripMenuItem = new ToolStripMenuItem("res_featuresControl_Context_SendEmailTo", null, emailAssignedToToolStripMenuItem, emailReportedByToolStripMenuItem, emailCustomerToolStripMenuItem) { Enabled = false };
			emailToolStripMenuItem.DropDownItemClicked += emailToolStripMenuItem_DropDownItemClicked;
			incidentsContextMenuStrip = new ContextMenuStrip(components);
			incidentsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				Item("res_main_Menu_Incidents_New", delegate { AddItem(); }),
				Item("res_main_Menu_Incidents_Edit", delegate { EditSelectedItem(true); }),
				Item("res_main_Menu_Incidents_Delete", delegate { DeleteSelectedItem(); }),
				Item("res_main_Menu_Incidents_Duplicate", delegate { DuplicateItem(); }),
				new ToolStripMenuItem("res_featuresControl_Context_CopyTo", null, copyToDefectToolStripMenuItem, copyToFeatureToolStripMenuItem, copyToTaskToolStripMenuItem),
				new ToolStripMenuItem("res_featuresControl_Context_MoveTo", null, moveToDefectToolStripMenuItem, moveToFeatureToolStripMenuItem, moveToTaskToolStripMenuItem),
				Item("res_featuresControl_Context_ShowInPortal", delegate { ShowItemInPortal(); }),
				Item("res_contextMenu_CopyToClipboard", delegate { UIUtils.CopyItemsToClipboard(_itemsListView); }),
				Item("res_contextMenu_CopyLinkToClipboard", delegate { CopyItemLinkToClipboard(); }),
				Item("res_contextMenu_CopyWinLinkToClipboard", delegate { CopyWinItemLinkToClipboard(); }),
				emailToolStripMenuItem,
				hyperlinksToolStripMenuItem,
				voteToolStripMenuItem });

			incidentsListView = new AxoListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true, HideSelection = false, AllowColumnReorder = true, ContextMenuStrip = incidentsContextMenuStrip };
			incidentsListView.SelectedIndexChanged += incidentsListView_SelectedIndexChanged;
			incidentsListView.KeyDown += incidentsListView_KeyDown;

			newToolStripButton = new ToolStripButton("res_featuresControl_Tip_Add") { Name = "newToolStripButton", Tag = "Add" };
			viewIncidentToolStripButton = new ToolStripButton("res_featuresControl_Tip_View") { Name = "viewIncidentToolStripButton", Tag = "View" };
			editToolStripButton = new ToolStripButton("res_featuresControl_Tip_Edit") { Name = "editToolStripButton", Tag = "Edit" };
			editWorkflowToolStripButton = new ToolStripButton("res_featuresControl_Tip_EditWorkflow") { Name = "editWorkflowToolStripButton", Tag = "EditWorkflow" };
			deleteToolStripButton = new ToolStripButton("res_featuresControl_Tip_Delete") { Name = "deleteToolStripButton", Tag = "Delete" };
			workflowToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Tip_Workflow");
			viewsToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Views");
			saveViewToolStripMenuItem = Item("res_featuresControl_Views_Save", saveViewToolStripMenuItem_Click);
			viewsToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { saveViewToolStripMenuItem, new ToolStripSeparator() });
			colorCodingToolStripDropDownButton = new ToolStripDropDownButton("Color coding");
			filtersToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Tip_Filter");
			toggleFilterToolStripButton = new ToolStripButton("res_featuresControl_Tip_ToggleFilter") { Tag = "FilterToggle" };
			toggleArchivedToolStripButton = new ToolStripButton("res_featuresControl_Tip_ToggleArchived") { Tag = "ArchivedToggle" };
			groupToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Group");
			sortToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Sort");
			multiEditToolStripDropDownButton = new ToolStripDropDownButton("res_multiEdit") { Tag = "MultiEdit" };
			reportsToolStripDropDownButton = new ToolStripDropDownButton("res_featuresControl_Tip_Print") { Tag = "PrintPreview" };
			exportToolStripButton = new ToolStripButton("res_featuresControl_Tip_Export") { Tag = "Export" };
			hyperlinksToolStripDropDownButton = new ToolStripDropDownButton("res_contextMenu_ExternalLinks");
			refreshToolStripSplitButton = new ToolStripSplitButton("res_emailsControl_Tip_Refresh") { Tag = "Refresh" };
			refreshToolStripSplitButton.ButtonClick += delegate { ToolStripRefresh(); };
			searchForToolStripComboBox = new ToolStripComboBox { Name = "searchForToolStripComboBox" };
			searchInToolStripComboBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			searchToolStripButton = new ToolStripButton("res_featuresControl_Tip_Search") { Name = "searchToolStripButton", Tag = "Search" };
			clearSearchToolStripButton = new ToolStripButton("res_incidentsControl_Tip_ClearSearch") { Tag = "SearchClear" };
			columnsToolStripDropDownButton = new ToolStripDropDownButton("res_toolTipEditColumns");
			incidentsToolStrip = new AxoToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			incidentsToolStrip.Items.AddRange(new ToolStripItem[] {
				newToolStripButton, viewIncidentToolStripButton, editToolStripButton, editWorkflowToolStripButton, deleteToolStripButton, new ToolStripSeparator(),
				workflowToolStripDropDownButton, new ToolStripSeparator(), viewsToolStripDropDownButton, colorCodingToolStripDropDownButton, new ToolStripSeparator(),
				filtersToolStripDropDownButton, toggleFilterToolStripButton, toggleArchivedToolStripButton, groupToolStripDropDownButton, sortToolStripDropDownButton, multiEditToolStripDropDownButton, new ToolStripSeparator(),
				reportsToolStripDropDownButton, exportToolStripButton, hyperlinksToolStripDropDownButton, refreshToolStripSplitButton, new ToolStripSeparator(),
				new ToolStripLabel("res_searchForLiteral"), searchForToolStripComboBox, new ToolStripLabel("res_inLiteral"), searchInToolStripComboBox, searchToolStripButton, clearSearchToolStripButton, new ToolStripSeparator(),
				columnsToolStripDropDownButton });
			incidentsToolStrip.ItemClicked += incidentsToolStrip_ItemClicked;

			incidentsStatusBarPanel = new StatusBarPanel { AutoSize = StatusBarPanelAutoSize.Spring };
			incidentsStatusBar = new StatusBar { ShowPanels = true };
			incidentsStatusBar.Panels.Add(incidentsStatusBarPanel);
			saveFileDialog = new SaveFileDialog();

			mainSplitContainer = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			mainSplitContainer.Panel1.Controls.Add(incidentsListView);
			mainSplitContainer.Panel2.Controls.Add(incidentDetailsGroupBox);
			Controls.Add(mainSplitContainer);
			Controls.Add(incidentsStatusBar);
			Controls.Add(incidentsToolStrip);
			Name = "IncidentsControl";
		}
		#endregion

		public delegate void RefreshIncidentsDataSetDelegate(int selectedProjectId, bool includeArchived, bool includeInactiveProjects, bool includeSubprojects);
	}
}
