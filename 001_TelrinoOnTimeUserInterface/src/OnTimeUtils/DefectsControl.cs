/*
 * Shows defects as a list above a tabbed details pane, and hands its defect-specific controls to
 * BaseItemControl through the overridden properties that the shared list, filter, lock and tab
 * code uses. RefreshItemListView drives a refresh: it settles any pending text edit, stops an
 * earlier fill thread and asks the owner's delegate for new data when needed. It then fills the
 * list on a new background thread and rebuilds details, menus and toolbar. Selecting one row
 * reloads that defect from the database into the detail tabs. Text tabs are edited in place under
 * a lock that SaveItemEdit validates before writing. SetUserPreferences reads the user's layout
 * and SaveUserSettings writes it back.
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
	/// List and details screen for defects. The shared list, lock, filter and tab behaviour comes
	/// from BaseItemControl; this class supplies the defect controls, settings and text fields.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class DefectsControl : BaseItemControl, ISplittable
	{
		/// <summary>
		/// Set by the owner through RefreshItemsDataSetFunction and called by RefreshItemsDataSet;
		/// while it is null, refreshes keep the current dataset.
		/// </summary>
		private RefreshDefectsDataSetDelegate _refreshItemsDataSetFunction;

		/// <summary>
		/// Owns the context menu strip created with it, so Dispose releases that menu along with
		/// the control's other components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SplitContainer mainSplitContainer;
		private AxoListView defectsListView;
		private GroupBox defectDetailsGroupBox;
		private AxoTabControl defectsTabControl;
		private TabPage defectDescriptionTabPage, defectNotesTabPage, defectAttachmentsTabPage, defectNotificationListTabPage, defectRelatedItemsTabPage, defectHistoryTabPage, defectsSCMTabPage, defectsWorkLogTabPage, defectsEmailTabPage, defectsAlertsTabPage, defectsCommentsTabPage;
		private HtmlTextEditControl defectDescriptionHtmlTextEditControl, defectNotesHtmlTextEditControl;
		private AttachmentsControl defectAttachmentsControl;
		private NotificationListControl notificationListControl;
		private RelatedItemsControl relatedItemsControl;
		private HistoryControl defectHistoryControl;
		private SCMFilesControl scmFilesControl;
		private WorkLogControl workLogControl;
		private EmailListControl emailListControl;
		private AlertsControl defectAlertsControl;
		private CommentsControl commentsControl;
		private StatusBar defectsStatusBar;
		private StatusBarPanel defectsStatusBarPanel;
		private SaveFileDialog saveFileDialog;
		private AxoToolStrip defectsToolStrip;
		private ToolStripButton newToolStripButton, viewDefectToolStripButton, editToolStripButton, editWorkflowToolStripButton, deleteToolStripButton, toggleFilterToolStripButton, toggleArchivedToolStripButton, exportToolStripButton, searchToolStripButton, clearSearchToolStripButton;
		private ToolStripDropDownButton workflowToolStripDropDownButton, viewsToolStripDropDownButton, colorCodingToolStripDropDownButton, filtersToolStripDropDownButton, groupToolStripDropDownButton, sortToolStripDropDownButton, multiEditToolStripDropDownButton, reportsToolStripDropDownButton, hyperlinksToolStripDropDownButton, columnsToolStripDropDownButton;
		private ToolStripSplitButton refreshToolStripSplitButton;
		private ToolStripComboBox searchForToolStripComboBox, searchInToolStripComboBox;
		private ToolStripMenuItem saveViewToolStripMenuItem;
		private ContextMenuStrip defectsContextMenuStrip;
		private ToolStripMenuItem copyToFeatureToolStripMenuItem, copyToTaskToolStripMenuItem, copyToIncidentToolStripMenuItem, moveToFeatureToolStripMenuItem, moveToTaskToolStripMenuItem, moveToIncidentToolStripMenuItem, hyperlinksToolStripMenuItem, voteToolStripMenuItem;
		private ToolStripMenuItem emailToolStripMenuItem, emailAssignedToToolStripMenuItem, emailReportedByToolStripMenuItem, emailCustomerToolStripMenuItem;

		/// <summary>
		/// "DefectId" is the key column; RefreshItemListView reads the visible ids from that same
		/// column.
		/// </summary>
		public DefectsControl() : base(ItemTypes.Defect, "DefectId") {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Properties
		/// <summary>
		/// These overrides give the base class this control's own list, tabs, toolbar buttons and
		/// settings, so the shared code in BaseItemControl works on the defect screen.
		/// </summary>
		protected override ViewData _currentSettingsView { get { return MainTabControl._currentUser.Settings.DefectsView; } }
		public override int GridHeight { get { return defectsListView.Size.Height; } }
		/// <summary>
		/// 0 stands for no defect loaded.
		/// </summary>
		protected override int _currentItemId { get { return (_currentDefect == null) ? 0 : _currentDefect.ItemId; } }
		protected override AxoListView _itemsListView { get { return defectsListView; } }
		protected override WorkLogControl _workLogControl { get { return workLogControl; } }
		protected override ToolStripDropDownButton _groupToolStripDropDownButton { get { return groupToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _columnsToolStripDropDownButton { get { return columnsToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _sortToolStripDropDownButton { get { return sortToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _viewsToolStripDropDownButton { get { return viewsToolStripDropDownButton; } }
		protected override ToolStripMenuItem _voteContextToolStripMenuItem { get { return voteToolStripMenuItem; } }
		protected override AlertsControl _alertsControl { get { return defectAlertsControl; } }
		protected override TabPage _alertsTabPage { get { return defectsAlertsTabPage; } }
		protected override AttachmentsControl _attachmentsControl { get { return defectAttachmentsControl; } }
		protected override TabPage _attachmentsTabPage { get { return defectAttachmentsTabPage; } }
		protected override AxoTabControl _detailsTabControl { get { return defectsTabControl; } }
		protected override EmailListControl _emailListControl { get { return emailListControl; } }
		protected override TabPage _emailListTabPage { get { return defectsEmailTabPage; } }
		protected override HistoryControl _historyControl { get { return defectHistoryControl; } }
		protected override TabPage _historyTabPage { get { return defectHistoryTabPage; } }
		protected override NotificationListControl _notificationListControl { get { return notificationListControl; } }
		protected override TabPage _notificationListTabPage { get { return defectNotificationListTabPage; } }
		protected override RelatedItemsControl _relatedItemsControl { get { return relatedItemsControl; } }
		protected override TabPage _relatedItemsTabPage { get { return defectRelatedItemsTabPage; } }
		protected override SCMFilesControl _scmFilesControl { get { return scmFilesControl; } }
		protected override TabPage _scmFilesTabPage { get { return defectsSCMTabPage; } }
		protected override TabPage _workLogTabPage { get { return defectsWorkLogTabPage; } }
		protected override ToolStripDropDownButton _filterToolStripDropDownButton { get { return filtersToolStripDropDownButton; } }
		protected override ToolStripButton _toggleFilterToolStripButton { get { return toggleFilterToolStripButton; } }
		protected override ToolStripMenuItem _hyperlinksContextToolStripMenuItem { get { return hyperlinksToolStripMenuItem; } }
		protected override ToolStripDropDownButton _hyperlinksToolStripDropDownButton { get { return hyperlinksToolStripDropDownButton; } }
		protected override GroupBox _detailsGroupBox { get { return defectDetailsGroupBox; } }
		protected override SplitContainer _splitContainer { get { return mainSplitContainer; } }
		protected override ToolStripDropDownButton _colorCodingToolStripDropDownButton { get { return colorCodingToolStripDropDownButton; } }
		protected override ToolStripComboBox _searchFieldToolStripComboBox { get { return searchInToolStripComboBox; } }
		protected override ToolStripComboBox _searchForToolStripComboBox { get { return searchForToolStripComboBox; } }
		protected override ToolStripDropDownButton _workflowToolStripDropDownButton { get { return workflowToolStripDropDownButton; } }
		protected override ToolStripDropDownButton _multiEditToolStripDropDownButton { get { return multiEditToolStripDropDownButton; } }
		protected override ToolStripButton _toggleArchivedToolStripButton { get { return toggleArchivedToolStripButton; } }
		protected override ToolStripSplitButton _refreshToolStripSplitButton { get { return refreshToolStripSplitButton; } }

		/// <summary>
		/// The base class holds the current item; the getter returns null when that item is not a
		/// Defect.
		/// </summary>
		private Defect _currentDefect {
			get { return _currentItem as Defect; }
			set { _currentItem = value; }
		}

		public Defect CurrentDefect {
			get { return _currentDefect; }
		}

		/// <summary>
		/// Supplied by the owner, which reloads the dataset. When it is not set, the list shows the
		/// dataset it has.
		/// </summary>
		public RefreshDefectsDataSetDelegate RefreshItemsDataSetFunction {
			get { return _refreshItemsDataSetFunction; }
			set { _refreshItemsDataSetFunction = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Connects list, editor, tab and toolbar events to the shared handlers. The description
		/// and notes editors get the same edit, save and attachment handlers.
		/// </summary>
		protected override void InitializeControl() {
			defectsListView.ColumnReordered += itemsListView_ColumnReordered;
			defectsListView.ColumnWidthChanged += itemsListView_ColumnWidthChanged;
			defectsListView.ItemDrag += itemsListView_ItemDrag;
			defectsListView.DoubleClick += itemsListView_DoubleClick;
			defectsListView.ColumnClick += itemsListView_ColumnClick;
			searchForToolStripComboBox.KeyPress += searchForToolStripComboBox_KeyPress;
			// Picking a search string from the drop-down runs the search at once.
			searchForToolStripComboBox.SelectedIndexChanged += delegate { SetItemSearch(); };
			foreach (HtmlTextEditControl editor in new[] { defectDescriptionHtmlTextEditControl, defectNotesHtmlTextEditControl }) {
				editor.ShowButtons = true;
				editor.Edit_Click += htmlTextEditControl_Edit_Click;
				editor.Save_Click += htmlTextEditControl_Save_Click;
				editor.axoHTMLEdit.htmlEditorControl.NewAttachment += htmlTextEditControl_NewAttachmentClick;
			}
			defectsTabControl.SelectedIndexChanged += detailsTabControl_SelectedIndexChanged;
			workLogControl.SaveOnUpdate = true;
			workLogControl.ActualWorkTotalUpdated += workLogControl_ActualWorkTotalUpdated;
			colorCodingToolStripDropDownButton.DropDownItemClicked += ColorCodingToolStripMenuItem_DropDownItemClicked;
			voteToolStripMenuItem.DropDownItemClicked += voteToolStripMenuItem_DropDownItemClicked;
			scmFilesControl.SCMItemWorkflowChanged += scmFilesControl_SCMItemWorkflowChanged;
		}

		/// <summary>
		/// Grid settings are rebuilt from the user's defect view before the base load uses them.
		/// Without a current user, nothing loads.
		/// </summary>
		public override void LoadControl(bool updateGridColumns) {
			// Without a current user there are no settings to build from, so nothing loads.
			if (MainTabControl._currentUser == null)
				return;

			_gridSettings = new DefectGridSettings();
			_gridSettings.SetSettings(MainTabControl._currentUser.Settings.DefectsView.WindowsData.GridSettings);
			base.LoadControl(updateGridColumns);
		}

		/// <summary>
		/// Maps stored tab names to pages. Unknown names give null, and so does "Alerts" under an
		/// internal-use-only license, so no page is returned for that tab.
		/// </summary>
		protected override TabPage GetTabPageByName(string tabName) {
			switch (tabName) {
				case "Description": return defectDescriptionTabPage;
				case "Notes": return defectNotesTabPage;
				case "Attachments": return defectAttachmentsTabPage;
				case "Notifications": return defectNotificationListTabPage;
				case "RelatedItems": return defectRelatedItemsTabPage;
				case "History": return defectHistoryTabPage;
				case "SCMFiles": return defectsSCMTabPage;
				case "WorkLog": return defectsWorkLogTabPage;
				case "Emails": return defectsEmailTabPage;
				case "Alerts": return _ak.ActivationKeyLicenseType == ActivationKey.LicenseType.InternalUseOnly ? null : defectsAlertsTabPage;
				case "Comments": return defectsCommentsTabPage;
				default: return null;
			}
		}

		/// <summary>
		/// Refreshes the titles of the fixed text tabs, then the custom text tabs, then the fixed
		/// and custom comment tabs, each by its table field name.
		/// </summary>
		protected override void RefreshDetailTabNames() {
			RefreshDetailTabNames("Notes", defectNotesTabPage);
			RefreshDetailTabNames("Description", defectDescriptionTabPage);
			foreach (TextTabPage page in _customTextTabPages.Keys)
				RefreshDetailTabNames(page.TableFieldName, page.TabPage);
			RefreshDetailTabNames("Comments", defectsCommentsTabPage);
			foreach (CommentTabPage commentPage in _customCommentTabPages.Keys)
				RefreshDetailTabNames(commentPage.TableFieldName, commentPage.TabPage);
		}

		protected override void Localize() {
			// Passing the item type replacement strings lets LocalizeControls put the configured
			// item names into the texts.
			Utils.LocalizeControls(this, _rm, "res_", GlobalSettings.Get().ItemTypeReplacementStrings);
		}

		protected override void SetUserPreferences(bool updateGridColumns) {
			var userSettings = MainTabControl._currentUser.Settings;
			// The stored list height becomes the splitter position between list and details.
			mainSplitContainer.SplitterDistance = userSettings.WindowSettings.MainWindow.DefectsListViewHeight;
			relatedItemsControl.CurrentUser = MainTabControl._currentUser;
			emailListControl.CurrentUser = MainTabControl._currentUser;

			// A negative stored tab index is reset to 0 in the settings. The upper bound is
			// clamped only for display: a stored 12 with 11 tabs selects tab 10 and stays 12 in
			// the settings.
			if (userSettings.DefectsView.DetailsTabIndex < 0)
				userSettings.DefectsView.DetailsTabIndex = 0;
			defectsTabControl.SelectedIndex = Math.Min(userSettings.DefectsView.DetailsTabIndex, defectsTabControl.TabCount - 1);

			toggleFilterToolStripButton.Checked = userSettings.DefectsView.FilterEnabled;
			toggleArchivedToolStripButton.Checked = userSettings.DefectsView.IncludeArchived;

			// The stored search field is applied only when it still matches one of the combo's
			// fields; the search text is written only when it differs from the box.
			if (!String.IsNullOrEmpty(userSettings.DefectsView.SearchField)) {
				var searchIndex = FindSearchFieldIndexByTableFieldName(userSettings.DefectsView.SearchField);
				if (searchIndex >= 0)
					searchInToolStripComboBox.SelectedIndex = searchIndex;
			}
			if (searchForToolStripComboBox.Text != userSettings.DefectsView.SearchString)
				searchForToolStripComboBox.Text = userSettings.DefectsView.SearchString;
			SetItemSearch(false);
			defectsListView.Font = Utils.StringToFont(userSettings.AppearanceSettings.DefectListFont);

			if (updateGridColumns)
				PrepareItemGridColumns();

			// Buttons the user hid on the toolbar are hidden again.
			defectsToolStrip.SetState(_rm, userSettings.DefectsView.WindowsData.ToolbarHiddenButtons);
		}

		/// <summary>
		/// Writes the layout back into the user's settings object: split height, filter and archive
		/// toggles, details tab, grid and toolbar state. It does nothing before a dataset has been
		/// loaded, so an unused screen leaves the stored layout as it was.
		/// </summary>
		public void SaveUserSettings() {
			if (MainTabControl._currentUser == null || _itemsDataSet == null)
				return;

			var userSettings = MainTabControl._currentUser.Settings;
			userSettings.WindowSettings.MainWindow.DefectsListViewHeight = mainSplitContainer.SplitterDistance;
			userSettings.DefectsView.FilterEnabled = toggleFilterToolStripButton.Checked;
			userSettings.DefectsView.IncludeArchived = toggleArchivedToolStripButton.Checked;
			userSettings.DefectsView.DetailsTabIndex = defectsTabControl.SelectedIndex;
			SaveCurrentGridSettings(userSettings);
			string[] toolbarState = defectsToolStrip.GetState();
			// A null toolbar state keeps the hidden-button list already stored.
			if (toolbarState != null)
				userSettings.DefectsView.WindowsData.ToolbarHiddenButtons = toolbarState;
		}

		/// <summary>
		/// While ApplyView runs, the calls made by its menu rebuilds are ignored; ApplyView reloads
		/// the list once at its end.
		/// </summary>
		public override void RefreshItemListView(bool hitDatabase, int selectedId) {
			if (_applyingView)
				return;

			// A pending text edit is saved or cancelled before the list and the current defect go
			// away.
			VerifyItemTabLeave();

			// Stop any list fill still running, so two fill threads never write to the list.
			if (_listViewThread != null) {
				// Spins, yielding the time slice, until the aborted thread reports Stopped, so its
				// writes have ended before the list is cleared.
				_listViewThread.Abort();
				while ((_listViewThread.ThreadState & ThreadState.Stopped) == 0)
					Utils.SwitchToThread();
				_listViewThread = null;
			}

			SetCurrentDefect(null);

			// Without a dataset the database is read even if the caller asked not to.
			if (_itemsDataSet == null)
				hitDatabase = true;
			if (hitDatabase)
				RefreshItemsDataSet();

			OnItemsListRefreshing();
			defectsListView.ClearItems();
			// With no data the list stays empty, and the toolbar and menus are not refreshed.
			if (_itemsDataSet == null || _itemsDataSet.Tables.Count == 0) return;

			_currentlyVisibleItemIds.Clear();
			// The ids follow the table's DefaultView, so they are the rows that its current filter
			// and sort leave, in that order.
			_currentlyVisibleItemIds.AddRange(DataTools.GetListFromDataView<int>(_itemsDataSet.Tables[0].DefaultView, "DefectId"));

			_selectedItemId = selectedId;
			_listViewThread = new Thread(FillItemsListView);
			_listViewThread.Name = Guid.NewGuid().ToString();
			_listViewThread.IsBackground = true;
			// The fill thread takes the UI thread's cultures, so values format as they do on the
			// UI thread. As a background thread it does not keep the process alive at exit.
			_listViewThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			_listViewThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			_listViewThread.Start();
			Update();
			FillItemDetails();

			// Menus built from the data are rebuilt only after a database read; color coding is
			// left alone while _changingColorCoding is set.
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

			CheckSortMenuButtonItem(sortToolStripDropDownButton);
			RefreshItemToolbar();
			RefreshItemDetailButtons();
		}

		private void RefreshItemsDataSet() {
			// Passes the selected project, the archived toggle, and whether inactive projects and
			// subproject items are shown, in the delegate's parameter order.
			if (_refreshItemsDataSetFunction != null)
				_refreshItemsDataSetFunction(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, MainTabControl._currentUser.Settings.DefectsView.IncludeArchived, MainTabControl._currentUser.Settings.InactiveProjectsVisible, MainTabControl._currentUser.Settings.SubprojectItemsVisible);
		}

		/// <summary>
		/// "one" means exactly one row is selected, its defect is loaded and no text edit is open;
		/// "many" means at least one row and no edit. Single-item rights are checked against the
		/// defect's project, with -1 used when "one" is false.
		/// </summary>
		protected override void RefreshItemToolbar() {
			var permissions = MainTabControl._currentUser.Permissions;
			var one = defectsListView.SelectedItems.Count == 1 && _currentDefect != null && !_editItemMode;
			var many = defectsListView.SelectedItems.Count > 0 && !_editItemMode;
			var projectId = one ? _currentDefect.ProjectId : -1;

			exportToolStripButton.Enabled = permissions.HasFeatureAccess(SecuredFeatures.Defects_ExportGrid);
			newToolStripButton.Enabled = permissions.HasProjectFeatureAccess(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.Defects_Create);
			viewDefectToolStripButton.Enabled = one;
			editToolStripButton.Enabled = one && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.DefectsModify);
			// The workflow edit needs a workflow step to leave.
			editWorkflowToolStripButton.Enabled = editToolStripButton.Enabled && _currentDefect.WorkflowStepId != 0;
			// A single locked defect can't be deleted; the lock check is skipped when several rows
			// are selected.
			deleteToolStripButton.Enabled = many && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Defects_Delete) && !(one && IsSelectedItemLocked());
			multiEditToolStripDropDownButton.Enabled = many;
			voteToolStripMenuItem.Enabled = many;
			// The workflow menu is rebuilt only when the defect may be edited, and stays disabled
			// when it ends up with no entries.
			workflowToolStripDropDownButton.Enabled = false;
			if (editToolStripButton.Enabled) {
				RefreshItemsWorkflowMenu();
				workflowToolStripDropDownButton.Enabled = workflowToolStripDropDownButton.DropDownItems.Count > 0;
			}

			// Copy needs the copy privilege, move the right to delete the defect; both need the
			// right to create the target. Targets whose main tab is off are hidden.
			var copy = one && permissions.HasFeatureAccess(SecuredFeatures.Defects_Copy);
			var move = one && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Defects_Delete);
			copyToFeatureToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Features_Create);
			copyToTaskToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Tasks_Create);
			copyToIncidentToolStripMenuItem.Enabled = copy && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Incidents_Create);
			moveToFeatureToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Features_Create);
			moveToTaskToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Tasks_Create);
			moveToIncidentToolStripMenuItem.Enabled = move && permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Incidents_Create);
			// Target entries are shown or hidden by the global main-tab switches, apart from the
			// permission checks above.
			copyToFeatureToolStripMenuItem.Visible = moveToFeatureToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowFeaturesTab;
			copyToTaskToolStripMenuItem.Visible = moveToTaskToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowTasksTab;
			copyToIncidentToolStripMenuItem.Visible = moveToIncidentToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowIncidentsTab;

			hyperlinksToolStripMenuItem.Enabled = one && hyperlinksToolStripMenuItem.DropDownItems.Count > 0;
			hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
			// Address lookups run only for a single selection; otherwise the whole e-mail menu is
			// disabled.
			if (one)
				RefreshEmailMenu();
			else
				emailToolStripMenuItem.Enabled = false;
			clearSearchToolStripButton.Enabled = !String.IsNullOrEmpty(searchForToolStripComboBox.Text.Trim());
		}

		protected override void RefreshItemsStatusBar(bool loading) {
			defectsStatusBarPanel.Text = StatusBarText(ItemTypes.Defect, loading);
		}

		/// <summary>
		/// The menu is cleared first, so without a current user it stays empty.
		/// </summary>
		public void RefreshDefectsReportsMenu(DataSet ds) {
			Utils.ClearToolStripItemCollection(reportsToolStripDropDownButton.DropDownItems);
			if (MainTabControl._currentUser == null)
				return;

			// Only active defect reports are listed, sorted by name.
			DataRow[] reportsRows = ds.Tables[0].Select("ReportType = " + ((int) Report.ReportTypes.Defect).ToString() + " And IsActive = 1", "Name");
			// A user with the general defect reports privilege sees every listed report; others
			// see only the reports granted to them by report id.
			bool allReportsAccess = MainTabControl._currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.Reports.PrivilegeFromReportType(Report.ReportTypes.Defect));
			foreach (DataRow dr in reportsRows) {
				if (allReportsAccess || MainTabControl._currentUser.Permissions.HasReportAccess((int) dr["ReportId"])) {
					// printReportMenu_Activate opens the shortcut id held in Tag.
					var tsmi = new ToolStripMenuItem(dr["Name"].ToString()) { Tag = (int) dr["ReportShortcutId"] };
					tsmi.Click += printReportMenu_Activate;
					reportsToolStripDropDownButton.DropDownItems.Add(tsmi);
				}
			}
		}

		private void printReportMenu_Activate(object sender, EventArgs e) {
			var reportShortcutId = (int) ((ToolStripMenuItem) sender).Tag;
			var parameters = Telrino.OnTime.Reports.Designer.ReportViewer.GetReportParameters(reportShortcutId);
			// A null parameter result ends here without opening the viewer.
			if (parameters == null)
				return;
			var viewer = new Telrino.OnTime.Reports.Designer.ReportViewer { CurrentUser = MainTabControl._currentUser, ParametersSql = parameters };
			viewer.ShowReportShortcut(reportShortcutId);
		}

		/// <summary>
		/// Toolbar buttons are told apart by the Tag strings set in InitializeComponent. Items
		/// without a Tag, and tags not listed here such as "Refresh" or "MultiEdit", do nothing in
		/// this handler.
		/// </summary>
		private void defectsToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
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
				case "Export": ExportDefects(); break;
			}
		}

		/// <summary>
		/// "changed" compares object references, so any different Defect object counts as a change
		/// and raises OnSelectedItemChanged. Setting null when nothing is loaded does not.
		/// </summary>
		private void SetCurrentDefect(Defect newDefect) {
			var changed = _currentDefect != newDefect;
			_currentDefect = newDefect;
			if (_currentDefect != null) {
				// A tab with some text left after the HTML is taken out is marked as having content.
				defectDescriptionTabPage.Tag = TextHelper.ConvertHtmlToText(_currentDefect.Description).Trim().Length > 0 ? new object() : null;
				defectNotesTabPage.Tag = TextHelper.ConvertHtmlToText(_currentDefect.GetValueByTableFieldName("Notes").ToString()).Trim().Length > 0 ? new object() : null;
				// Repaints the tab strip so the new content marks show.
				defectsTabControl.Refresh();
			}
			if (changed)
				OnSelectedItemChanged();
		}

		/// <summary>
		/// Each e-mail entry shows the address of its person (or that there is none) and sends to
		/// it; the menu is enabled when one of them has an address.
		/// </summary>
		private void RefreshEmailMenu() {
			var users = new Users();
			User user;
			CustomerContact contact;
			// A lookup runs only for an id above 0; when no user or contact is found, the entry
			// gets a null address and is disabled. SetEmailMenuItem is called before "|| enabled",
			// so every entry is updated even after an earlier one has enabled the menu.
			var enabled = SetEmailMenuItem(emailAssignedToToolStripMenuItem, "incidentsControl_Context_EmailAssignedTo", _currentDefect.AssignedToId > 0 && (user = users.GetByUserId(null, _currentDefect.AssignedToId, false)) != null ? user.Email : null);
			enabled = SetEmailMenuItem(emailReportedByToolStripMenuItem, "incidentsControl_Context_EmailReportedBy", _currentDefect.ReportedById > 0 && (user = users.GetByUserId(null, _currentDefect.ReportedById, false)) != null ? user.Email : null) || enabled;
			enabled = SetEmailMenuItem(emailCustomerToolStripMenuItem, "incidentsControl_Context_EmailCustomer", _currentDefect.ReportedByCustomerContactId > 0 && (contact = new CustomerContacts().GetByCustomerContactId(_currentDefect.ReportedByCustomerContactId)) != null ? contact.Email : null) || enabled;
			emailToolStripMenuItem.Enabled = enabled;
		}

		/// <summary>
		/// Stores the address in Tag for the click handler and shows "label: address", or the label
		/// with the no-address text. It returns the item's new Enabled state.
		/// </summary>
		private bool SetEmailMenuItem(ToolStripMenuItem tsmi, string key, string address) {
			tsmi.Tag = address;
			tsmi.Text = String.Format("{0}: {1}", _rm.GetString(key), String.IsNullOrEmpty(address) ? _rm.GetString("sendEmail_NoAddress") : address);
			return tsmi.Enabled = !String.IsNullOrEmpty(address);
		}

		private void emailToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (defectsListView.SelectedItems.Count == 1 && _currentDefect != null && !String.IsNullOrEmpty(e.ClickedItem.Tag as string))
				SendEmail((string) e.ClickedItem.Tag);
		}

		/// <summary>
		/// The workflow edit takes priority when both edit buttons are enabled.
		/// </summary>
		public override void EditSelectedItem() {
			if (editWorkflowToolStripButton.Enabled)
				EditSelectedItem(false);
			else if (editToolStripButton.Enabled)
				EditSelectedItem(true);
		}

		/// <summary>
		/// These return false when the checks in CopyDefectTo stop the copy.
		/// </summary>
		public bool CopyDefectToFeature() { return CopyDefectTo(ItemTypes.Feature, false); }
		public bool CopyDefectToTask() { return CopyDefectTo(ItemTypes.Task, false); }
		public bool CopyDefectToIncident() { return CopyDefectTo(ItemTypes.Incident, false); }

		/// <summary>
		/// Copies (or moves) the one selected defect to an item of another kind, under the rules of
		/// FeaturesControl: create rights on the target, and the copy privilege to copy or delete
		/// rights (and a lock on the defect) to move. False when nothing was done.
		/// </summary>
		private bool CopyDefectTo(ItemTypes target, bool move) {
			var permissions = MainTabControl._currentUser.Permissions;
			if (defectsListView.SelectedItems.Count != 1 || _currentDefect == null || !permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, UserSecurityCache.AddPermission(target)) || (move && !permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Defects_Delete)) || (!move && !permissions.HasFeatureAccess(SecuredFeatures.Defects_Copy)))
				return false;

			// A move first takes a lock on the defect; an id of 0 means the lock was refused, and
			// the message names its holder when one is known.
			var lockId = 0;
			if (move) {
				string lockOwner;
				lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true, out lockOwner);
				if (lockId == 0) {
					MessageBox.Show(!String.IsNullOrEmpty(lockOwner) ? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner) : _rm.GetString("lockManager_LockFailed_Message"), _rm.GetString("lockManager_LockFailed_Header"));
					return false;
				}
			}

			OnTimeItem copy;
			try {
				// The result of ConfirmActionOnParentWithSubItems, asked with "move" or "copy", is
				// passed to the copy method.
				var subitems = ConfirmActionOnParentWithSubItems(_currentDefect, move ? "move" : "copy");
				if (target == ItemTypes.Feature)
					copy = _currentDefect.CopyToFeature(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
				else if (target == ItemTypes.Task)
					copy = _currentDefect.CopyToTask(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
				else
					copy = _currentDefect.CopyToIncident(MainTabControl._currentUser, move, MainTabControl._gs, subitems);
			} finally {
				// The lock taken for a move is released even when the copy throws.
				if (move)
					_lockManager.ReleaseLock(lockId);
			}
			// The new item's type picks the event raised; any other result, such as null, shows
			// the subitem lock message. True is returned in every case past the checks, so a move
			// still reloads the list.
			if (copy is Feature)
				OnItemCopiedToFeature((Feature) copy);
			else if (copy is Task)
				OnItemCopiedToTask((Task) copy);
			else if (copy is Incident)
				OnItemCopiedToIncident((Incident) copy);
			else
				MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"), _rm.GetString("lockManager_LockFailed_Header"));
			return true;
		}

		private void MoveDefectTo(ItemTypes target) {
			// A successful move removes the defect, so the list reloads from the database.
			if (CopyDefectTo(target, true))
				RefreshItemListView(true);
		}

		/// <summary>
		/// Writes the defects of the selected tree node, with the user's export columns, to a CSV
		/// file the user names.
		/// </summary>
		public void ExportDefects() {
			if (MainTabControl._currentUser == null)
				LoadControl();

			// The default file name is the plural defect name plus ".csv", such as "Defects.csv"
			// when the plural string is "Defects".
			saveFileDialog.FileName = MainTabControl._gs.DefectPluralString + ".csv";
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Filter = _rm.GetString("featuresControl_ExportDialogFilter");
			saveFileDialog.Title = Utils.GetResourceString(_rm, "featuresControl_ExportDialog", MainTabControl._gs.ItemTypeReplacementStrings);
			if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			// The node kind follows the selected tree tab: projects by default, and for the
			// customers tab all customers when customer id 0 is selected, otherwise the customer
			// node. The releases tab gives the release node.
			var treeViewNode = PageIdType.ProjectNode;
			switch (MainTabControl._currentUser.Settings.UserView.SelectedTreeViewTab) {
				case UserSettings.TreeViewTabs.Customers:
					treeViewNode = MainTabControl._currentUser.Settings.UserView.SelectedCustomerId == 0 ? PageIdType.AllCustomers : PageIdType.CustomerNode;
					break;
				case UserSettings.TreeViewTabs.Releases:
					treeViewNode = PageIdType.ReleaseNode;
					break;
			}
			// The wait cursor is reset in finally, also when the read or the export throws.
			Cursor = Cursors.WaitCursor;
			try {
				using (var ds = new Defects().GetPage(treeViewNode, 0, 0, MainTabControl._currentUser, true)) {
					var exportSettings = new DefectExportSettings();
					exportSettings.SetSettings(MainTabControl._currentUser.Settings.DefectsExportSettings);
					// The done message shows only when ExportDataView returns true.
					if (UIUtils.ExportDataView(ds.Tables[0].DefaultView, exportSettings.ColumnSettings, _rm, saveFileDialog.FileName, MainTabControl._currentUser.Settings.ExportHtmlDetails))
						MessageBox.Show(Utils.GetResourceString(_rm, "featuresControl_Message_ExportMessage", MainTabControl._gs.ItemTypeReplacementStrings), _rm.GetString("featuresControl_Message_Export"));
				}
			} finally {
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A change to another item type is ignored. The toolbar refreshes only when the single
		/// selected row is the changed item under its old or its new id; no selection or several
		/// selections give -1.
		/// </summary>
		protected override void AddEditItemForm_ItemChanged(object sender, ItemUpdatedEventArgs ea) {
			if (ea.ItemType != _currentItemType)
				return;
			var selectedItemId = _itemsListView.SelectedItems.Count == 1 ? (int) _itemsListView.SelectedItems[0].Tag : -1;
			if (selectedItemId == ea.NewId || selectedItemId == ea.OldId)
				RefreshItemToolbar();
		}

		private void searchForToolStripComboBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Marking Enter as handled stops the box's own processing of the key, and the search
			// runs instead.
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
		/// The flag records the change even when the refresh is skipped. Two selected rows still
		/// refresh, and FillItemDetails then clears the details because it needs exactly one.
		/// </summary>
		private void defectsListView_SelectedIndexChanged(object sender, EventArgs e) {
			_selectionChanged = true;
			// Three or more selected rows skip the detail refresh.
			if (defectsListView.SelectedItems.Count >= 3)
				return;
			VerifyItemTabLeave();
			FillItemDetails();
			RefreshItemToolbar();
			RefreshItemDetailButtons(false);
		}

		private void defectsListView_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete)
				DeleteSelectedItem();
			else if (e.KeyCode == Keys.Return)
				EditSelectedItem();
			else if (e.KeyCode == Keys.A && e.Control)
				SelectAllItems();
		}

		/// <summary>
		/// With one row selected the defect is loaded and its text fields filled. Otherwise the
		/// current defect, the editors and the content marks are cleared and the editors disabled.
		/// The other tabs refresh in both cases.
		/// </summary>
		protected override void FillItemDetails() {
			if (defectsListView.SelectedItems.Count == 1) {
				// The defect is read from the database each time; one deleted elsewhere reloads the list.
				var defect = (Defect) _ontimeItems.GetByItemId((int) defectsListView.SelectedItems[0].Tag, MainTabControl._currentUser.UserId, UserTypes.Standard);
				if (defect == null) {
					MessageBox.Show(_rm.GetString("itemDeleted_Error").Replace("{ITEMTYPE}", MainTabControl._gs.GetItemReplacementString(_currentItemType, false)), _rm.GetString("itemDeleted_Error_Header"), MessageBoxButtons.OK);
					RefreshItemListView(true);
					return;
				}
				SetCurrentDefect(defect);
				// Bodies go through GetAttachmentsBody with the local request handler's port
				// before they are shown.
				defectDescriptionHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentDefect.Description, LocalRequestHandler.Port);
				EnableTabPage("Description", defectDescriptionHtmlTextEditControl);
				defectNotesHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentDefect.GetValueByTableFieldName("Notes").ToString(), LocalRequestHandler.Port);
				EnableTabPage("Notes", defectNotesHtmlTextEditControl);
				foreach (var textTabPage in _customTextTabPages.Keys) {
					_customTextTabPages[textTabPage].Text = DataTools.GetAttachmentsBody(_currentDefect.GetValueByTableFieldName(textTabPage.TableFieldName).ToString(), LocalRequestHandler.Port);
					EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
				}
			} else {
				SetCurrentDefect(null);
				foreach (var editor in new[] { defectDescriptionHtmlTextEditControl, defectNotesHtmlTextEditControl }) {
					editor.Text = String.Empty;
					editor.SetEnabled(false);
				}
				defectDescriptionTabPage.Tag = defectNotesTabPage.Tag = null;
				foreach (var textTabPage in _customTextTabPages.Keys) {
					_customTextTabPages[textTabPage].Text = String.Empty;
					_customTextTabPages[textTabPage].SetEnabled(false);
					textTabPage.TabPage.Tag = null;
				}
			}

			// The fixed comment tab and each custom one refresh by the field id looked up by name,
			// whether or not a defect is selected.
			RefreshItemComments(defectsCommentsTabPage, commentsControl, GetFieldIdByName("Comments"));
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
			defectsTabControl.Refresh();
		}

		/// <summary>
		/// Every editor is first reset to the global HTML and stamp settings and disabled. The code
		/// below enables them only for one loaded defect that the user may modify.
		/// </summary>
		protected override void RefreshItemDetailButtons(bool refreshToolbar) {
			MainTabControl._gs.GetStampText(MainTabControl._currentUser);
			var editors = new System.Collections.Generic.List<HtmlTextEditControl> { defectDescriptionHtmlTextEditControl, defectNotesHtmlTextEditControl };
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

			// Without exactly one loaded defect the method ends here, skipping the toolbar refresh
			// and OnSelectedItemChanged.
			if (defectsListView.SelectedItems.Count != 1 || _currentDefect == null)
				return;

			// The editors open only for users who may modify the defect's project.
			if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.DefectsModify)) {
				EnableTabPage("Description", defectDescriptionHtmlTextEditControl);
				EnableTabPage("Notes", defectNotesHtmlTextEditControl);
				foreach (var textTabPage in _customTextTabPages.Keys)
					EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
				foreach (var commentTabPage in _customCommentTabPages.Keys)
					EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);
				foreach (var editor in editors) {
					editor.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentDefect.ItemId;
					editor.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Defect;
					editor.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
					// The second argument is true only in edit mode after a failed lock check.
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
		/// defect's last update time.
		/// </summary>
		protected override void SaveItemEdit() {
			if (!_editItemMode)
				return;

			try {
				if (_currentDefect != null) {
					_lockTimer.Stop();
					int lockId;
					string lockOwner;
					// Validation checks the held lock against the defect's LastUpdated. On failure
					// the lock id is dropped, _lockFailedValidation is set and edit mode is kept,
					// so VerifyItemTabLeave later cancels without asking; the finally block still
					// refreshes the detail buttons.
					if (!_lockManager.ValidateLock(_lockId, _currentItem.ItemId, _lockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, _currentItem.LastUpdated, true, out lockId, out lockOwner)) {
						_lockId = 0;
						_lockFailedValidation = true;
						MessageBox.Show(!String.IsNullOrEmpty(lockOwner) ? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner) : _rm.GetString("lockManager_LockFailed_Message"), _rm.GetString("lockManager_LockFailed_Header"));
						return;
					}
					// ValidateLock returns the lock id to hold; it replaces the old one and is
					// released after the update.
					_lockId = lockId;

					_currentDefect.Description = DataTools.SaveWinBody(defectDescriptionHtmlTextEditControl.Text.Trim(), true);
					_currentDefect.SetValueByTableFieldName("Notes", DataTools.SaveWinBody(defectNotesHtmlTextEditControl.Text.Trim(), true));
					foreach (var textTabPage in _customTextTabPages.Keys)
						_currentDefect.SetValueByTableFieldName(textTabPage.TableFieldName, DataTools.SaveWinBody(_customTextTabPages[textTabPage].Text.Trim(), true));

					_ontimeItems.UpdateItem(_currentDefect, AuditSources.Manual, false);
					_lockManager.ReleaseLock(_lockId);
					_lockId = 0;
					_lockFailedValidation = false;
					// The dataset is reloaded through the owner's delegate; the list itself is not
					// refilled here.
					RefreshItemsDataSet();
				}
				// Edit mode also ends when no defect is loaded.
				_editItemMode = false;
			} finally {
				RefreshItemDetailButtons();
			}
		}

		public override void VerifyItemTabLeave(bool refreshDetailsOnCancel) {
			if (!_editItemMode)
				return;

			// After a failed lock check the edit is cancelled without asking; otherwise Yes saves
			// and any other answer cancels.
			if (_lockFailedValidation || MessageBox.Show(_rm.GetString("featuresControl_Message_SaveChangesQuestion"), _rm.GetString("featuresControl_Message_SaveChanges"), MessageBoxButtons.YesNo) != DialogResult.Yes) {
				CancelItemEdit();
				if (refreshDetailsOnCancel)
					RefreshItemDetailButtons();
			} else {
				SaveItemEdit();
			}
		}

		/// <summary>
		/// Sets _applyingView so the menu and column rebuilds below do not each reload the list.
		/// The flag is cleared in finally, and the list is reloaded once afterwards from the
		/// database.
		/// </summary>
		protected override void ApplyView(int viewId) {
			_applyingView = true;
			try {
				var view = (new Views()).GetByViewId(viewId) as Telrino.OnTime.DataLayer.View;
				var viewApplied = new ViewAppliedEventArgs(view, new ViewData(MainTabControl._currentUser));
				// The view is written into the user's settings first; each part below is applied
				// only when the view carries it.
				view.ApplyToUserSettings(MainTabControl._currentUser.Settings);
				var settings = MainTabControl._currentUser.Settings.DefectsView;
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
					// A search field that isn't found gives -1, which Math.Max turns into the
					// first field.
					if (!String.IsNullOrEmpty(view.SearchField))
						searchInToolStripComboBox.SelectedIndex = Math.Max(0, FindSearchFieldIndexByTableFieldName(view.SearchField));
					searchForToolStripComboBox.Text = view.SearchString;
					SetItemSearch(false);
				}
				// A stored tab index past the last tab falls back to the first tab.
				if (view.UseDetailsSelection)
					defectsTabControl.SelectedIndex = view.DetailsTabIndex < defectsTabControl.TabCount ? view.DetailsTabIndex : 0;
				if (view.UseColumnSettings)
					PrepareItemGridColumns();
				OnViewApplied(viewApplied);
			} finally {
				_applyingView = false;
			}
			RefreshItemListView(true);
		}

		private void saveViewToolStripMenuItem_Click(object sender, EventArgs e) {
			// The current columns are stored in the user's settings before the dialog opens; the
			// views menu is rebuilt only after OK.
			SaveCurrentGridSettings(MainTabControl._currentUser.Settings);
			using (var form = new AddViewForm { ItemType = ItemTypes.Defect }) {
				if (form.ShowDialog() == DialogResult.OK)
					RefreshViewsMenu();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Creates a page with the given text, fills it with a new docked control of type T and
		/// appends it. Tabs therefore appear in call order, and that order is what the tab indexes
		/// in the settings refer to.
		/// </summary>
		private static T Tab<T>(AxoTabControl tabControl, string text, out TabPage page) where T : Control, new() {
			page = new TabPage(text) { BorderStyle = BorderStyle.Fixed3D };
			var control = new T { Dock = DockStyle.Fill };
			page.Controls.Add(control);
			tabControl.TabPages.Add(page);
			return control;
		}

		/// <summary>
		/// A null handler leaves the item without a Click handler, as for entries that only hold a
		/// sub-menu.
		/// </summary>
		private static ToolStripMenuItem Item(string text, EventHandler click) {
			var item = new ToolStripMenuItem(text);
			if (click != null)
				item.Click += click;
			return item;
		}

		/// <summary>
		/// The vote entries carry Tags "0" to "5", and the toolbar buttons carry the Tags that
		/// defectsToolStrip_ItemClicked switches on. The split container is added to Controls
		/// before the status bar and the toolstrip: docking lays out the last-added control first,
		/// so the fill control takes the space left.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			defectsTabControl = new AxoTabControl { Dock = DockStyle.Fill, Multiline = true };
			defectDescriptionHtmlTextEditControl = Tab<HtmlTextEditControl>(defectsTabControl, "res_featuresControl_Tab_Description", out defectDescriptionTabPage);
			defectNotesHtmlTextEditControl = Tab<HtmlTextEditControl>(defectsTabControl, "res_featuresControl_Tab_Notes", out defectNotesTabPage);
			defectAttachmentsControl = Tab<AttachmentsControl>(defectsTabControl, "res_featuresControl_Tab_Attachments", out defectAttachmentsTabPage);
			notificationListControl = Tab<NotificationListControl>(defectsTabControl, "res_featuresControl_Tab_NotificationList", out defectNotificationListTabPage);
			relatedItemsControl = Tab<RelatedItemsControl>(defectsTabControl, "res_featuresControl_Tab_RelatedItems", out defectRelatedItemsTabPage);
			defectHistoryControl = Tab<HistoryControl>(defectsTabControl, "res_featuresControl_Tab_History", out defectHistoryTabPage);
			scmFilesControl = Tab<SCMFilesControl>(defectsTabControl, "res_featuresControl_Tab_LinkedFiles", out defectsSCMTabPage);
			workLogControl = Tab<WorkLogControl>(defectsTabControl, "res_featuresControl_Tab_WorkLog", out defectsWorkLogTabPage);
			emailListControl = Tab<EmailListControl>(defectsTabControl, "res_featuresControl_Tab_Emails", out defectsEmailTabPage);
			defectAlertsControl = Tab<AlertsControl>(defectsTabControl, "res_featuresControl_Tab_Alerts", out defectsAlertsTabPage);
			commentsControl = Tab<CommentsControl>(defectsTabControl, "res_featuresControl_Tab_Comments", out defectsCommentsTabPage);
			defectAttachmentsControl.SourceType = AttachmentSourceTypes.Item;
			scmFilesControl.ItemType = ItemTypes.Defect;
			commentsControl.FieldEditable = true;
			defectDetailsGroupBox = new GroupBox { Dock = DockStyle.Fill };
			defectDetailsGroupBox.Controls.Add(defectsTabControl);

			voteToolStripMenuItem = Item("res_contextMenu_Vote", null);
			voteToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("res_contextMenu_Vote_Clear") { Tag = "0" });
			for (var vote = 1; vote <= 5; vote++)
				voteToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("res_contextMenu_Vote_" + vote) { Tag = vote.ToString() });
			hyperlinksToolStripMenuItem = Item("res_contextMenu_ExternalLinks", null);
			copyToFeatureToolStripMenuItem = Item("Feature", delegate { CopyDefectToFeature(); });
			copyToTaskToolStripMenuItem = Item("Task", delegate { CopyDefectToTask(); });
			copyToIncidentToolStripMenuItem = Item("Incident", delegate { CopyDefectToIncident(); });
			moveToFeatureToolStripMenuItem = Item("Feature", delegate { MoveDefectTo(ItemTypes.Feature); });
			moveToTaskToolStripMenuItem = Item("Task", delegate { MoveDefectTo(ItemTypes.Task); });
			moveToIncidentToolStripMenuItem = Item("Incident", delegate { MoveDefectTo(ItemTypes.Incident); });
			emailAssignedToToolStripMenuItem = Item("res_incidentsControl_Context_EmailAssignedTo", null);
			emailReportedByToolStripMenuItem = Item("res_incidentsControl_Context_EmailReportedBy", null);
			emailCustomerToolStripMenuItem = Item("res_incidentsControl_Context_EmailCustomer", null);
			emailToolStripMenuItem = new ToolStripMenuItem("res_featuresControl_Context_SendEmailTo", null, emailAssignedToToolStripMenuItem, emailReportedByToolStripMenuItem, emailCustomerToolStripMenuItem) { Enabled = false };
			emailToolStripMenuItem.DropDownItemClicked += emailToolStripMenuItem_DropDownItemClicked;
			defectsContextMenuStrip = new ContextMenuStrip(components);
			defectsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				Item("res_main_Menu_Defects_New", delegate { AddItem(); }),
				Item("res_main_Menu_Defects_Edit", delegate { EditSelectedItem(true); }),
				Item("res_main_Menu_Defects_Delete", delegate { DeleteSelectedItem(); }),
				Item("res_main_Menu_Defects_Duplicate", delegate { DuplicateItem(); }),
				new ToolStripMenuItem("res_featuresControl_Context_CopyTo", null, copyToFeatureToolStripMenuItem, copyToTaskToolStripMenuItem, copyToIncidentToolStripMenuItem),
				new ToolStripMenuItem("res_featuresControl_Context_MoveTo", null, moveToFeatureToolStripMenuItem, moveToTaskToolStripMenuItem, moveToIncidentToolStripMenuItem),
				Item("res_featuresControl_Context_ShowInPortal", delegate { ShowItemInPortal(); }),
				Item("res_contextMenu_CopyToClipboard", delegate { UIUtils.CopyItemsToClipboard(_itemsListView); }),
				Item("res_contextMenu_CopyLinkToClipboard", delegate { CopyItemLinkToClipboard(); }),
				Item("res_contextMenu_CopyWinLinkToClipboard", delegate { CopyWinItemLinkToClipboard(); }),
				emailToolStripMenuItem,
				hyperlinksToolStripMenuItem,
				voteToolStripMenuItem });

			defectsListView = new AxoListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true, HideSelection = false, AllowColumnReorder = true, ContextMenuStrip = defectsContextMenuStrip };
			defectsListView.SelectedIndexChanged += defectsListView_SelectedIndexChanged;
			defectsListView.KeyDown += defectsListView_KeyDown;

			newToolStripButton = new ToolStripButton("res_featuresControl_Tip_Add") { Name = "newToolStripButton", Tag = "Add" };
			viewDefectToolStripButton = new ToolStripButton("res_featuresControl_Tip_View") { Name = "viewDefectToolStripButton", Tag = "View" };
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
			clearSearchToolStripButton = new ToolStripButton("res_defectsControl_Tip_ClearSearch") { Tag = "SearchClear" };
			columnsToolStripDropDownButton = new ToolStripDropDownButton("res_toolTipEditColumns");
			defectsToolStrip = new AxoToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			defectsToolStrip.Items.AddRange(new ToolStripItem[] {
				newToolStripButton, viewDefectToolStripButton, editToolStripButton, editWorkflowToolStripButton, deleteToolStripButton, new ToolStripSeparator(),
				workflowToolStripDropDownButton, new ToolStripSeparator(), viewsToolStripDropDownButton, colorCodingToolStripDropDownButton, new ToolStripSeparator(),
				filtersToolStripDropDownButton, toggleFilterToolStripButton, toggleArchivedToolStripButton, groupToolStripDropDownButton, sortToolStripDropDownButton, multiEditToolStripDropDownButton, new ToolStripSeparator(),
				reportsToolStripDropDownButton, exportToolStripButton, hyperlinksToolStripDropDownButton, refreshToolStripSplitButton, new ToolStripSeparator(),
				new ToolStripLabel("res_searchForLiteral"), searchForToolStripComboBox, new ToolStripLabel("res_inLiteral"), searchInToolStripComboBox, searchToolStripButton, clearSearchToolStripButton, new ToolStripSeparator(),
				columnsToolStripDropDownButton });
			defectsToolStrip.ItemClicked += defectsToolStrip_ItemClicked;

			defectsStatusBarPanel = new StatusBarPanel { AutoSize = StatusBarPanelAutoSize.Spring };
			defectsStatusBar = new StatusBar { ShowPanels = true };
			defectsStatusBar.Panels.Add(defectsStatusBarPanel);
			saveFileDialog = new SaveFileDialog();

			mainSplitContainer = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			mainSplitContainer.Panel1.Controls.Add(defectsListView);
			mainSplitContainer.Panel2.Controls.Add(defectDetailsGroupBox);
			Controls.Add(mainSplitContainer);
			Controls.Add(defectsStatusBar);
			Controls.Add(defectsToolStrip);
			Name = "DefectsControl";
		}
		#endregion

		/// <summary>
		/// Parameters come in the order RefreshItemsDataSet passes them from the user's settings.
		/// </summary>
		public delegate void RefreshDefectsDataSetDelegate(int selectedProjectId, bool includeArchived, bool includeInactiveProjects, bool includeSubprojects);
	}
}
