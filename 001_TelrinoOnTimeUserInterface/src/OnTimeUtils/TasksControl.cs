/*
 * Shows tasks as a checkbox list above a tabbed details area, driven by a toolbar and a context
 * menu. BaseItemControl reaches this control's parts through the overridden properties. Data comes
 * from a delegate assigned from outside, and FillItemsListView runs on a background thread.
 * Selecting a row reloads that task, makes it current and recomputes which commands the user's
 * permissions allow. Inline text edits, completion checkboxes and moves to other item types take
 * an item lock first and release it afterwards. Shared state lives in MainTabControl._currentUser,
 * whose settings are read on load and written by SaveUserSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Reports.Designer;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using DataTools = Telrino.OnTime.DataLayer.DataTools;
using TextHelper = Telrino.Common.Utilities.TextHelper;
using View = Telrino.OnTime.DataLayer.View;

namespace Telrino.OnTime.UserInterface.OnTimeUtils {
  /// <summary>
  /// Task-specific item control: the shared list, details and toolbar behaviour come from
  /// BaseItemControl, and this class supplies the task controls, task permissions and task fields.
  /// </summary>
  [CLSCompliant(false)]
  public sealed class TasksControl : BaseItemControl, ISplittable {
    /// <summary>
    /// Signature of the loader that repopulates the task data set. RefreshItemsDataSet fills each
    /// argument from the current user's settings, so the loader receives the project and visibility
    /// choices but decides how to query with them.
    /// </summary>
    public delegate void RefreshTasksDataSetDelegate(int selectedProjectId, bool includeCompleted,
                                                     bool includeArchived, bool includeInactiveProjects,
                                                     bool includeSubprojects);

    /// <summary>
    /// Set only while tasksListView_ItemChecked undoes a checkbox change after a failed lock. The
    /// undo itself raises another ItemChecked event, and this flag makes that event return at once
    /// instead of trying to lock and save again.
    /// </summary>
    private bool _reversingCompletedCheck;
    /// <summary>
    /// Loader assigned through RefreshItemsDataSetFunction. While it stays null,
    /// RefreshItemsDataSet does nothing, so a database refresh leaves the data set as it was.
    /// </summary>
    private RefreshTasksDataSetDelegate _refreshItemsDataSetFunction;

    /// <summary>
    /// Container for designer components such as the image lists and the context menu; Dispose
    /// releases it.
    /// </summary>
    private IContainer components;
    private AxoTabControl tasksTabControl;
    private ImageList masterImageListMedium;
    private ImageList masterImageListSmall;
    private AttachmentsControl tasksAttachmentsControl;
    private TabPage taskAttachmentsTabPage;
    private TabPage taskNotesTabPage;
    private StatusBar tasksStatusBar;
    private GroupBox taskDetailsGroupBox;
    private StatusBarPanel tasksStatusBarPanel;
    private TabPage tasksNotificationsTabPage;
    private NotificationListControl taskNotificationListControl;
    private TabPage taskSCMTabPage;
    private TabPage tasksWorkLogTabPage;
    private HtmlTextEditControl taskNotesHtmlTextEditControl;
    private TabPage tasksRelatedItemsPage;
    private RelatedItemsControl relatedItemsControl;
    private TabPage taskEmailTabPage;
    private EmailListControl emailListControl;
    private WorkLogControl workLogControl;
    private SCMFilesControl scmFilesControl;
    private TabPage taskHistoryTabPage;
    private HistoryControl taskHistoryControl;
    private SaveFileDialog saveFileDialog;
    private ContextMenuStrip tasksContextMenuStrip;
    private ToolStripMenuItem newToolStripMenuItem;
    private ToolStripMenuItem editToolStripMenuItem;
    private ToolStripMenuItem deleteToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem duplicateToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem printToolStripMenuItem;
    private ToolStripMenuItem toggleCompletedToolStripMenuItem;
    private AxoToolStrip tasksToolStrip;
    private ToolStripButton newToolStripButton;
    private ToolStripButton editToolStripButton;
    private ToolStripButton editWorkflowToolStripButton;
    private ToolStripButton deleteToolStripButton;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripDropDownButton workflowToolStripDropDownButton;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripDropDownButton filtersToolStripDropDownButton;
    private ToolStripButton toggleFilterToolStripButton;
    private ToolStripButton toggleArchivedToolStripButton;
    private ToolStripButton filterCompletedToolStripButton;
    private ToolStripDropDownButton groupToolStripDropDownButton;
    private ToolStripDropDownButton sortToolStripDropDownButton;
    private ToolStripDropDownButton multiEditToolStripDropDownButton;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton exportToolStripButton;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripLabel searchForToolStripLabel;
    private ToolStripComboBox searchForToolStripComboBox;
    private ToolStripLabel searchInToolStripLabel;
    private ToolStripComboBox searchInToolStripComboBox;
    private ToolStripButton searchToolStripButton;
    private ToolStripButton clearSearchToolStripButton;
    private TabPage taskAlertsTabPage;
    private AlertsControl alertsControl;
    private ToolStripDropDownButton viewsToolStripDropDownButton;
    private ToolStripMenuItem saveViewToolStripMenuItem;
    private ToolStripSeparator saveViewToolStripSeparator;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripDropDownButton columnsToolStripDropDownButton;
    private ToolStripMenuItem copyToToolStripMenuItem;
    private ToolStripMenuItem copyToDefectToolStripMenuItem;
    private ToolStripMenuItem copyToFeatureToolStripMenuItem;
    private ToolStripMenuItem copyToIncidentToolStripMenuItem;
    private ToolStripMenuItem moveToToolStripMenuItem;
    private ToolStripMenuItem moveToDefectMenuItem;
    private ToolStripMenuItem moveToFeatureMenuItem;
    private ToolStripMenuItem moveToIncidentMenuItem;
    private ToolStripDropDownButton printToolStripDropDownButton;
    private ToolStripMenuItem copyToClipboardToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem hyperlinksToolStripMenuItem;
    private ToolStripDropDownButton hyperlinksToolStripDropDownButton;
    private ToolStripMenuItem viewToolStripMenuItem;
    private ToolStripButton viewTaskToolStripButton;
    private ToolStripDropDownButton colorCodingToolStripDropDownButton;
    private ToolStripMenuItem showInPortalToolStripMenuItem;
    private AxoListView tasksListView;
    private ToolStripMenuItem voteToolStripMenuItem;
    private ToolStripMenuItem vote0ToolStripMenuItem;
    private ToolStripSeparator voteToolStripSeparator;
    private ToolStripMenuItem vote1ToolStripMenuItem;
    private ToolStripMenuItem vote2ToolStripMenuItem;
    private ToolStripMenuItem vote3ToolStripMenuItem;
    private ToolStripMenuItem vote4ToolStripMenuItem;
    private ToolStripMenuItem vote5ToolStripMenuItem;
    private ToolStripMenuItem editFiltersToolStripMenuItem;
    private ToolStripMenuItem toggleFilterToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem emailToolStripMenuItem;
    private ToolStripMenuItem emailAssignedToToolStripMenuItem;
    private ToolStripMenuItem emailReportedByToolStripMenuItem;
    private ToolStripMenuItem emailCustomerToolStripMenuItem;
    private ToolStripMenuItem copyLinkToClipboardToolStripMenuItem;
    private SplitContainer mainSplitContainer;
    private ToolStripMenuItem copyPortalLinkToClipboardToolStripMenuItem;
    private ToolStripMenuItem copyWinLinkToClipboardToolStripMenuItem;
    private TabPage taskCommentsTabPage;
    private CommentsControl commentsControl;
    private TabPage taskDescriptionTabPage;
    private HtmlTextEditControl taskDescriptionHtmlTextEditControl;
    private ToolStripSplitButton refreshToolStripSplitButton;

    /// <summary>
    /// Registers the control with the base as the task item type, keyed by the TaskId column, then
    /// builds the designer controls.
    /// </summary>
    public TasksControl()
      : base(ItemTypes.Task, "TaskId") {
      InitializeComponent();
    }

    /// <summary>
    /// Releases the designer container only when disposing managed resources, then lets the base
    /// class dispose the rest.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The current user's task view settings, so the base class works on the settings section that
    /// belongs to tasks.
    /// </summary>
    protected override ViewData _currentSettingsView {
      get { return MainTabControl._currentUser.Settings.TasksView; }
    }

    /// <summary>
    /// Typed view of the base _currentItem. The as cast yields null when no item, or a non-task, is
    /// held, so callers check for null instead of catching a cast failure.
    /// </summary>
    private Task _currentTask {
      get { return _currentItem as Task; }
      set { _currentItem = value; }
    }

    public Task CurrentTask {
      get { return _currentTask; }
    }

    /// <summary>
    /// Height of the list portion inside the split container.
    /// </summary>
    public override int GridHeight {
      get { return tasksListView.Size.Height; }
    }

    /// <summary>
    /// Zero means there is no current task, e.g. after SetCurrentTask(null) in RefreshItemListView.
    /// </summary>
    protected override int _currentItemId {
      get {
        return _currentTask == null ? 0 : _currentTask.TaskId;
      }
    }

    /// <summary>
    /// This and the following overrides hand the designer-created controls, tab pages and toolbar
    /// buttons to BaseItemControl, which works through these properties. Replacing or renaming a
    /// control means keeping the matching property returning it.
    /// </summary>
    protected override AxoListView _itemsListView {
      get { return tasksListView; }
    }

    protected override WorkLogControl _workLogControl {
      get { return workLogControl; }
    }

    protected override ToolStripDropDownButton _groupToolStripDropDownButton {
      get { return groupToolStripDropDownButton; }
    }

    protected override ToolStripDropDownButton _columnsToolStripDropDownButton {
      get { return columnsToolStripDropDownButton; }
    }

    protected override ToolStripDropDownButton _sortToolStripDropDownButton {
      get { return sortToolStripDropDownButton; }
    }

    protected override ToolStripDropDownButton _viewsToolStripDropDownButton {
      get { return viewsToolStripDropDownButton; }
    }

    protected override AlertsControl _alertsControl {
      get { return alertsControl; }
    }

    protected override TabPage _alertsTabPage {
      get { return taskAlertsTabPage; }
    }

    protected override AttachmentsControl _attachmentsControl {
      get { return tasksAttachmentsControl; }
    }

    protected override TabPage _attachmentsTabPage {
      get { return taskAttachmentsTabPage; }
    }

    protected override AxoTabControl _detailsTabControl {
      get { return tasksTabControl; }
    }

    protected override EmailListControl _emailListControl {
      get { return emailListControl; }
    }

    protected override TabPage _emailListTabPage {
      get { return taskEmailTabPage; }
    }

    protected override HistoryControl _historyControl {
      get { return taskHistoryControl; }
    }

    protected override TabPage _historyTabPage {
      get { return taskHistoryTabPage; }
    }

    protected override NotificationListControl _notificationListControl {
      get { return taskNotificationListControl; }
    }

    protected override TabPage _notificationListTabPage {
      get { return tasksNotificationsTabPage; }
    }

    protected override RelatedItemsControl _relatedItemsControl {
      get { return relatedItemsControl; }
    }

    protected override TabPage _relatedItemsTabPage {
      get { return tasksRelatedItemsPage; }
    }

    protected override SCMFilesControl _scmFilesControl {
      get { return scmFilesControl; }
    }

    protected override TabPage _scmFilesTabPage {
      get { return taskSCMTabPage; }
    }

    protected override TabPage _workLogTabPage {
      get { return tasksWorkLogTabPage; }
    }

    protected override ToolStripDropDownButton _filterToolStripDropDownButton {
      get { return filtersToolStripDropDownButton; }
    }

    protected override ToolStripButton _toggleFilterToolStripButton {
      get { return toggleFilterToolStripButton; }
    }

    protected override ToolStripMenuItem _voteContextToolStripMenuItem {
      get { return voteToolStripMenuItem; }
    }

    protected override ToolStripMenuItem _hyperlinksContextToolStripMenuItem {
      get { return hyperlinksToolStripMenuItem; }
    }

    protected override ToolStripDropDownButton _hyperlinksToolStripDropDownButton {
      get { return hyperlinksToolStripDropDownButton; }
    }

    protected override GroupBox _detailsGroupBox {
      get { return taskDetailsGroupBox; }
    }

    protected override SplitContainer _splitContainer {
      get { return mainSplitContainer; }
    }

    protected override ToolStripDropDownButton _colorCodingToolStripDropDownButton {
      get { return colorCodingToolStripDropDownButton; }
    }

    /// <summary>
    /// Note the pairing: the base class's search field is the "search in" drop-down list, while its
    /// search-for property is the editable text combo.
    /// </summary>
    protected override ToolStripComboBox _searchFieldToolStripComboBox {
      get { return searchInToolStripComboBox; }
    }

    protected override ToolStripComboBox _searchForToolStripComboBox {
      get { return searchForToolStripComboBox; }
    }

    protected override ToolStripDropDownButton _workflowToolStripDropDownButton {
      get { return workflowToolStripDropDownButton; }
    }

    protected override ToolStripDropDownButton _multiEditToolStripDropDownButton {
      get { return multiEditToolStripDropDownButton; }
    }

    protected override ToolStripButton _toggleArchivedToolStripButton {
      get { return toggleArchivedToolStripButton; }
    }

    protected override ToolStripSplitButton _refreshToolStripSplitButton {
      get { return refreshToolStripSplitButton; }
    }

    /// <summary>
    /// Assigned from outside before a refresh needs data. See RefreshItemsDataSet for when it is
    /// called and with which arguments.
    /// </summary>
    public RefreshTasksDataSetDelegate RefreshItemsDataSetFunction {
      get { return _refreshItemsDataSetFunction; }
      set { _refreshItemsDataSetFunction = value; }
    }

    /// <summary>
    /// Connects list, search and editor events to handlers shared through the base class. The
    /// description and notes editors are wired to the same edit, save and new-attachment handlers,
    /// so both behave alike.
    /// </summary>
    protected override void InitializeControl() {
      tasksListView.ColumnReordered += itemsListView_ColumnReordered;
      tasksListView.ColumnWidthChanged += itemsListView_ColumnWidthChanged;
      tasksListView.ItemDrag += itemsListView_ItemDrag;
      tasksListView.DoubleClick += itemsListView_DoubleClick;
      tasksListView.ColumnClick += itemsListView_ColumnClick;

      searchForToolStripComboBox.KeyPress += searchForToolStripComboBox_KeyPress;
      searchForToolStripComboBox.SelectedIndexChanged += searchForToolStripComboBox_SelectedIndexChanged;

      taskDescriptionHtmlTextEditControl.ShowButtons = true;
      taskDescriptionHtmlTextEditControl.Edit_Click += htmlTextEditControl_Edit_Click;
      taskDescriptionHtmlTextEditControl.Save_Click += htmlTextEditControl_Save_Click;
      taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.NewAttachment +=
        htmlTextEditControl_NewAttachmentClick;

      taskNotesHtmlTextEditControl.ShowButtons = true;
      taskNotesHtmlTextEditControl.Edit_Click += htmlTextEditControl_Edit_Click;
      taskNotesHtmlTextEditControl.Save_Click += htmlTextEditControl_Save_Click;
      taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.NewAttachment +=
        htmlTextEditControl_NewAttachmentClick;

      tasksTabControl.SelectedIndexChanged += detailsTabControl_SelectedIndexChanged;

      // Overrides the designer default of false for this control.
      workLogControl.SaveOnUpdate = true;
      workLogControl.ActualWorkTotalUpdated += workLogControl_ActualWorkTotalUpdated;

      colorCodingToolStripDropDownButton.DropDownItemClicked += ColorCodingToolStripMenuItem_DropDownItemClicked;

      voteToolStripMenuItem.DropDownItemClicked += voteToolStripMenuItem_DropDownItemClicked;

      scmFilesControl.SCMItemWorkflowChanged += scmFilesControl_SCMItemWorkflowChanged;
    }

    /// <summary>
    /// The bulk localization calls run first. Afterwards, the sort, multi-edit, group and views
    /// buttons get their texts by resource key, replacing the plain designer text they start with.
    /// </summary>
    protected override void Localize() {
      OnTimeApplication.LocalizeControl(this);
      sortToolStripDropDownButton.Text = _rm.GetString("tasksControl_Sort");
      multiEditToolStripDropDownButton.Text = _rm.GetString("multiEdit");
      groupToolStripDropDownButton.Text = _rm.GetString("tasksControl_Group");
      OnTimeApplication.LocalizeMenuItems(tasksToolStrip.Items);
      OnTimeApplication.LocalizeMenuItems(tasksContextMenuStrip.Items);
      viewsToolStripDropDownButton.Text = _rm.GetString("tasksControl_Views");
    }

    /// <summary>
    /// Does nothing until a user is logged in. Otherwise it rebuilds _gridSettings from the user's
    /// stored task grid settings, then runs the base load with updateGridColumns unchanged.
    /// </summary>
    public override void LoadControl(bool updateGridColumns) {
      if (MainTabControl._currentUser == null) {
        return;
      }

      _gridSettings = new TaskGridSettings();
      _gridSettings.SetSettings(MainTabControl._currentUser.Settings.TasksView.WindowsData.GridSettings);

      base.LoadControl(updateGridColumns);
    }

    /// <summary>
    /// Maps the tab names used in settings and views to tab pages. Unknown names give null. Alerts
    /// also gives null under a Desktop licence, even though the page exists, so callers must handle
    /// null.
    /// </summary>
    protected override TabPage GetTabPageByName(string tabName) {
      switch (tabName) {
        case "Description":
          return taskDescriptionTabPage;

        case "Notes":
          return taskNotesTabPage;

        case "Attachments":
          return taskAttachmentsTabPage;

        case "Notifications":
          return tasksNotificationsTabPage;

        case "RelatedItems":
          return tasksRelatedItemsPage;

        case "SCMFiles":
          return taskSCMTabPage;

        case "WorkLog":
          return tasksWorkLogTabPage;

        case "Emails":
          return taskEmailTabPage;

        case "History":
          return taskHistoryTabPage;

        case "Alerts":
          // Under a Desktop licence, a stored tab name of Alerts resolves to no page.
          if (_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.Desktop) {
            return null;
          }
          return taskAlertsTabPage;

        case "Comments":
          return taskCommentsTabPage;

        default:
          return null;
      }
    }

    /// <summary>
    /// Refreshes captions in a fixed order: the built-in text tabs, the custom text tabs, the
    /// built-in comments tab, then the custom comment tabs. Each custom tab is keyed by its table
    /// field name.
    /// </summary>
    protected override void RefreshDetailTabNames() {
      RefreshDetailTabNames("Description", taskDescriptionTabPage);
      RefreshDetailTabNames("Notes", taskNotesTabPage);
      foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
        RefreshDetailTabNames(textTabPage.TableFieldName, textTabPage.TabPage);
      }
      RefreshDetailTabNames("Comments", taskCommentsTabPage);
      foreach (CommentTabPage commentTabPage in _customCommentTabPages.Keys) {
        RefreshDetailTabNames(commentTabPage.TableFieldName, commentTabPage.TabPage);
      }
    }

    /// <summary>
    /// Restores layout, toggles, search and toolbar state from the user's settings. A negative
    /// stored details tab index is corrected to 0 and written back before being applied.
    /// </summary>
    protected override void SetUserPreferences(bool updateGridColumns) {
      UserSettings userSettings = MainTabControl._currentUser.Settings;
      WindowSettings wSettings = userSettings.WindowSettings;
      mainSplitContainer.SplitterDistance = wSettings.MainWindow.TasksListViewHeight;
      relatedItemsControl.CurrentUser = MainTabControl._currentUser;
      emailListControl.CurrentUser = MainTabControl._currentUser;

      if (userSettings.TasksView.DetailsTabIndex < 0) {
        userSettings.TasksView.DetailsTabIndex = 0;
      }
      tasksTabControl.SelectedIndex = userSettings.TasksView.DetailsTabIndex;

      toggleFilterToolStripButton.Checked = userSettings.TasksView.FilterEnabled;
      toggleArchivedToolStripButton.Checked = userSettings.TasksView.IncludeArchived;
      // ToggleFilterCompleted flips the button instead of setting it, so this relies on the button
      // being unchecked at this point. Passing false means no list reload happens here.
      if (userSettings.TasksShowCompleted) {
        ToggleFilterCompleted(false);
      }

      // A saved search field is applied only if the combo still lists it. A missing field (index
      // below 0) leaves the current selection in place.
      if (!string.IsNullOrEmpty(userSettings.TasksView.SearchField)) {
        var searchFieldIndex = FindSearchFieldIndexByTableFieldName(userSettings.TasksView.SearchField);

        if (searchFieldIndex >= 0)
          searchInToolStripComboBox.SelectedIndex = searchFieldIndex;
      }

      // The text is assigned only when it differs, so a combo that already holds the saved string
      // is left untouched.
      if (searchForToolStripComboBox.Text != MainTabControl._currentUser.Settings.TasksView.SearchString) {
        searchForToolStripComboBox.Text = MainTabControl._currentUser.Settings.TasksView.SearchString;
      }

      // Runs the restored search with false, as ApplyView does after restoring search criteria.
      // The toolbar and combo events use the parameterless call instead.
      SetItemSearch(false);

      tasksListView.Font = Utils.StringToFont(MainTabControl._currentUser.Settings.AppearanceSettings.TaskListFont);

      // Columns are rebuilt only when the caller asks; otherwise the existing grid columns stay.
      if (updateGridColumns) {
        PrepareItemGridColumns();
      }

      // Hides the toolbar buttons the user had hidden, as stored by SaveUserSettings.
      tasksToolStrip.SetState(_rm, userSettings.TasksView.WindowsData.ToolbarHiddenButtons);
    }

    /// <summary>
    /// Writes the splitter position, toggles, details tab, search text, grid settings and hidden
    /// toolbar buttons back into the user's settings object. It returns without saving when no user
    /// or no data set is loaded, so a control that never filled does not overwrite stored settings.
    /// </summary>
    public void SaveUserSettings() {
      if (MainTabControl._currentUser == null || _itemsDataSet == null) {
        return;
      }
      UserSettings userSettings = MainTabControl._currentUser.Settings;
      WindowSettings wSettings = userSettings.WindowSettings;
      wSettings.MainWindow.TasksListViewHeight = mainSplitContainer.SplitterDistance;
      userSettings.TasksShowCompleted = filterCompletedToolStripButton.Checked;
      userSettings.TasksView.DetailsTabIndex = tasksTabControl.SelectedIndex;
      userSettings.TasksView.FilterEnabled = toggleFilterToolStripButton.Checked;
      userSettings.TasksView.IncludeArchived = toggleArchivedToolStripButton.Checked;
      userSettings.TasksView.SearchString = searchForToolStripComboBox.Text;

      SaveCurrentGridSettings(userSettings);

      // A null toolbar state keeps the previously stored hidden-button list instead of clearing
      // it.
      var taskToolbarState = tasksToolStrip.GetState();

      if (taskToolbarState != null)
        userSettings.TasksView.WindowsData.ToolbarHiddenButtons = taskToolbarState;
    }

    /// <summary>
    /// Central refresh path. It first settles any open inline edit, stops an earlier fill thread
    /// and clears the current task. It reloads data if asked to, or if none is cached. It then
    /// records the visible ids and starts a new background fill. After showing details, it rebuilds
    /// the menus on a database hit and finally recomputes the toolbar. Passing false redraws from
    /// the cached data set without a query.
    /// </summary>
    public override void RefreshItemListView(bool hitDatabase, int selectedId) {
      if (_applyingView)
        return; // ignore refreshing the listview while we're applying a view, because we will be refreshing it anyway

      // Runs before the list changes, so an open inline edit is saved or cancelled while its task
      // is still current.
      VerifyItemTabLeave();

      // Only one fill thread may write the list. The old one is aborted, and this loop yields
      // until it reports Stopped, so it cannot add rows after ClearItems below.
      if (_listViewThread != null) {
        _listViewThread.Abort();
        while ((_listViewThread.ThreadState & System.Threading.ThreadState.Stopped) == 0) {
          Utils.SwitchToThread();
        }
        _listViewThread = null;
      }

      SetCurrentTask(null);

      // With no cached data set there is nothing to redraw, so the database is hit even when the
      // caller passed false.
      if (_itemsDataSet == null) {
        hitDatabase = true;
      }

      if (hitDatabase) {
        RefreshItemsDataSet();
      }

      OnItemsListRefreshing();

      tasksListView.ClearItems();
      // Returns with an empty list when the loader produced nothing, e.g. no delegate is assigned
      // or the data set has no tables. The toolbar and menus are then left as they were.
      if (_itemsDataSet == null || _itemsDataSet.Tables.Count == 0) {
        return;
      }

      // The visible ids follow the table's DefaultView, so they reflect its current filter and
      // sort rather than every row fetched.
      _currentlyVisibleItemIds.Clear();
      _currentlyVisibleItemIds.AddRange(DataTools.GetListFromDataView<int>(_itemsDataSet.Tables[0].DefaultView,
                                                                           "TaskId"));

      // Stored for the fill that starts next.
      _selectedItemId = selectedId;

      // The fill runs off the UI thread. A GUID name tells fill threads apart, and background
      // status keeps it from holding the process open. The UI thread's cultures are copied so that
      // dates and numbers format the same way as on the UI thread.
      _listViewThread = new Thread(FillItemsListView);
      _listViewThread.Name = Guid.NewGuid().ToString();
      _listViewThread.IsBackground = true;
      _listViewThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
      _listViewThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
      _listViewThread.Start();

      Update();

      FillItemDetails();

      // Menus that depend on the data are rebuilt only after a database hit: edit, group-by,
      // search fields, grid settings and context menu. The colour menu is rebuilt too, unless
      // colour coding is being changed.
      if (hitDatabase) {
        RefreshControl();

        if (!_changingColorCoding) {
          FillColorCodingMenu();
        }

        FillEditMenu();
        FillGroupByMenu();
        FillSearchCombo();
        RefreshGridSettingsMenu();
        FillContextMenu();
      }

      // These run on every refresh, including refreshes from the cache.
      CheckSortMenuButtonItem(sortToolStripDropDownButton);
      RefreshItemToolbar();
      RefreshItemDetailButtons();
    }

    /// <summary>
    /// Passes, in order, the selected project id, the show-completed flag, the include-archived
    /// flag, the inactive-projects flag and the subproject flag from the current user's settings.
    /// Nothing happens if no loader is assigned.
    /// </summary>
    private void RefreshItemsDataSet() {
      if (_refreshItemsDataSetFunction != null) {
        _refreshItemsDataSetFunction(MainTabControl._currentUser.Settings.UserView.SelectedProjectId,
                                     MainTabControl._currentUser.Settings.TasksShowCompleted,
                                     MainTabControl._currentUser.Settings.TasksView.IncludeArchived,
                                     MainTabControl._currentUser.Settings.InactiveProjectsVisible,
                                     MainTabControl._currentUser.Settings.SubprojectItemsVisible);
      }
    }

    /// <summary>
    /// Rebuilds the print drop-down from a report data set, adding one menu item per active task
    /// report the user may run, sorted by name. The menu is cleared first, so with no user or no
    /// matching reports it ends up empty.
    /// </summary>
    public void RefreshTasksReportsMenu(DataSet ds) {
      Utils.ClearToolStripItemCollection(printToolStripDropDownButton.DropDownItems);

      if (MainTabControl._currentUser == null) {
        return;
      }

      // The filter compares ReportType with the integer of the task report type and IsActive with
      // 1. The second argument sorts the matching rows by Name.
      DataRow[] reportRows = ds.Tables[0].Select("ReportType = " + ((int)Report.ReportTypes.Task) +
                                                 " And IsActive = 1", "Name");

      if (reportRows == null || reportRows.Length == 0) {
        return;
      }

      // Permission for the whole task report type admits every report. Without it, each report is
      // checked on its own ReportId.
      bool hasPrivilegeForType =
        MainTabControl._currentUser.Permissions.HasFeatureAccess(DataLayer.Reports.PrivilegeFromReportType(
                                                                   Report.ReportTypes.Task));

      foreach (DataRow row in reportRows) {
        if (!hasPrivilegeForType && !MainTabControl._currentUser.Permissions.HasReportAccess((int)row["ReportId"])) {
          continue;
        }

        var printItem = new ToolStripMenuItem(row["Name"].ToString());
        // The Tag holds the shortcut id, not the report id; printToolStripDropDownButton_Click
        // reads it back.
        printItem.Tag = (int)row["ReportShortcutId"];
        printItem.Click += printToolStripDropDownButton_Click;
        printToolStripDropDownButton.DropDownItems.Add(printItem);
      }
    }

    /// <summary>
    /// Opens the chosen report shortcut. Items without a Tag are ignored. A null parameter query
    /// from GetReportParameters ends the click with nothing shown. The wait cursor is restored in
    /// finally even if the viewer throws.
    /// </summary>
    private void printToolStripDropDownButton_Click(object sender, EventArgs e) {
      var tsmi = sender as ToolStripMenuItem;
      if (tsmi == null || tsmi.Tag == null) {
        return;
      }

      var reportShortcutId = (int)tsmi.Tag;

      var parametersSql = ReportViewer.GetReportParameters(reportShortcutId);
      if (parametersSql == null) {
        return;
      }

      Cursor = Cursors.WaitCursor;
      try {
        var rv = new ReportViewer {CurrentUser = MainTabControl._currentUser, ParametersSql = parametersSql};
        rv.ShowReportShortcut(reportShortcutId);
      }
      finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// The status text comes from the base StatusBarText for the task type, with loading passed
    /// through.
    /// </summary>
    protected override void RefreshItemsStatusBar(bool loading) {
      tasksStatusBarPanel.Text = StatusBarText(ItemTypes.Task, loading);
    }

    /// <summary>
    /// Recomputes the enabled and visible state of the toolbar and context commands from the
    /// selection and the permissions. A single selected, loaded task outside edit mode gets checks
    /// against that task's project. Any other selection gets the reduced set of bulk commands.
    /// View, workflow and multi-edit are switched off first and re-enabled only inside the
    /// branches.
    /// </summary>
    protected override void RefreshItemToolbar() {
      printToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasReportAccess("TaskDetailsReport");

      exportToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasFeatureAccess(
        SecuredFeatures.Task_ExportDataViewer);

      // Creating a task is checked against the project selected in the tree, not against a task's
      // project, because no task has to be selected to add one.
      newToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
        MainTabControl._currentUser.Settings.UserView.SelectedProjectId,
        SecuredProjectFeatures.Tasks_Create);
      newToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
        MainTabControl._currentUser.Settings.UserView.SelectedProjectId,
        SecuredProjectFeatures.Tasks_Create);

      viewTaskToolStripButton.Enabled = false;
      viewToolStripMenuItem.Enabled = false;

      workflowToolStripDropDownButton.Enabled = false;
      multiEditToolStripDropDownButton.Enabled = false;

      if (tasksListView.SelectedItems.Count == 1 && _currentTask != null && !_editItemMode) {
        editToolStripButton.Enabled = editToolStripMenuItem.Enabled =
                                      MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                        _currentTask.ProjectId,
                                        SecuredProjectFeatures.TasksModify);
        // Delete also requires the item to be unlocked, so a locked task leaves delete disabled
        // even when the user has the permission.
        deleteToolStripButton.Enabled = deleteToolStripMenuItem.Enabled =
                                        MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                          _currentTask.ProjectId,
                                          SecuredProjectFeatures.Tasks_Delete) &&
                                        !IsSelectedItemLocked();
        // A task with workflow step 0, or a user without step-change permission, leaves the
        // workflow editor disabled.
        if (_currentTask.WorkflowStepId == 0 ||
            !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                             SecuredProjectFeatures.
                                                                               Tasks_ChangeWorkflowStep)) {
          editWorkflowToolStripButton.Enabled = false;
        }
        else {
          // The workflow button needs a real choice: once the current step is resolved, the user
          // must have more than one allowed step. For example, 1 allowed step keeps it disabled.
          // An unknown step id also disables it.
          var step = new WorkflowSteps().GetWorkflowStepById(_currentTask.WorkflowStepId);
          if (step != null) {
            Workflow workflow = new Workflows().GetEntireWorkflow(step.WorkflowId);
            WorkflowStepCollection steps = Workflows.GetAllowedSteps(workflow, MainTabControl._currentUser, step);
            editWorkflowToolStripButton.Enabled = steps.Count > 1;
          }
          else {
            editWorkflowToolStripButton.Enabled = false;
          }
        }
        viewTaskToolStripButton.Enabled = true;
        viewToolStripMenuItem.Enabled = true;

        voteToolStripMenuItem.Enabled = true;
        duplicateToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
          _currentTask.ProjectId, SecuredProjectFeatures.Tasks_Create) &&
                                             MainTabControl._currentUser.Permissions.HasFeatureAccess(
                                               SecuredFeatures.Task_CanCopyAndMoveOnTimeItem);
        // Copying needs the global copy-and-move feature. Each target entry then also needs create
        // rights for that item type in the task's project.
        copyToToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasFeatureAccess(
          SecuredFeatures.Task_CanCopyAndMoveOnTimeItem);
        copyToDefectToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled &&
                                                MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                                  _currentTask.ProjectId, SecuredProjectFeatures.Defects_Create);
        copyToFeatureToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled &&
                                                 MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                                   _currentTask.ProjectId, SecuredProjectFeatures.Features_Create);
        copyToIncidentToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled &&
                                                  MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                                    _currentTask.ProjectId, SecuredProjectFeatures.Incidents_Create);
        // Moving is gated on task delete rights in the task's project instead of the copy feature.
        // This matches the move calls such as CopyTaskToDefect(true), which skip that feature
        // check.
        moveToToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
          _currentTask.ProjectId, SecuredProjectFeatures.Tasks_Delete);
        moveToDefectMenuItem.Enabled = moveToToolStripMenuItem.Enabled &&
                                       MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                         _currentTask.ProjectId, SecuredProjectFeatures.Defects_Create);
        moveToFeatureMenuItem.Enabled = moveToToolStripMenuItem.Enabled &&
                                        MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                          _currentTask.ProjectId, SecuredProjectFeatures.Features_Create);
        moveToIncidentMenuItem.Enabled = moveToToolStripMenuItem.Enabled &&
                                         MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(
                                           _currentTask.ProjectId, SecuredProjectFeatures.Incidents_Create);
        // Target entries show only for item types whose main tab is shown. The parent menus show
        // when at least one of the three does.
        copyToDefectToolStripMenuItem.Visible = moveToDefectMenuItem.Visible =
                                                MainTabControl._gs.MainTabSettings.ShowDefectsTab;
        copyToFeatureToolStripMenuItem.Visible = moveToFeatureMenuItem.Visible =
                                                 MainTabControl._gs.MainTabSettings.ShowFeaturesTab;
        copyToIncidentToolStripMenuItem.Visible = moveToIncidentMenuItem.Visible =
                                                  MainTabControl._gs.MainTabSettings.ShowIncidentsTab;
        copyToToolStripMenuItem.Visible = moveToToolStripMenuItem.Visible =
                                          MainTabControl._gs.MainTabSettings.ShowDefectsTab ||
                                          MainTabControl._gs.MainTabSettings.ShowFeaturesTab ||
                                          MainTabControl._gs.MainTabSettings.ShowIncidentsTab;
        // emailToolStripMenuItem is not set in this branch; RefreshEmailMenu sets it when the task
        // becomes current.
        multiEditToolStripDropDownButton.Enabled = true;
        copyLinkToClipboardToolStripMenuItem.Enabled = true;
        copyToClipboardToolStripMenuItem.Enabled = true;
        copyPortalLinkToClipboardToolStripMenuItem.Enabled = true;
        showInPortalToolStripMenuItem.Enabled =
          MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                          SecuredProjectFeatures.TasksModify);
        showInPortalToolStripMenuItem.Checked = _currentTask.PubliclyViewable;
        // The hyperlinks entries depend on whatever drop-down items the hyperlinks menu already
        // holds.
        hyperlinksToolStripMenuItem.Enabled = hyperlinksToolStripMenuItem.DropDownItems.Count > 0;
        hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
        // The workflow menu is rebuilt only for users who may change workflow steps. For others it
        // stays disabled from above. After a rebuild it is enabled only if the rebuild produced
        // entries.
        if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                            SecuredProjectFeatures.
                                                                              Tasks_ChangeWorkflowStep)) {
          RefreshItemsWorkflowMenu();
          workflowToolStripDropDownButton.Enabled = workflowToolStripDropDownButton.DropDownItems.Count > 0;
        }
      }
      else {
        // This branch covers no single loaded task: nothing selected, several rows selected, or
        // edit mode. Per-task commands turn off. Delete still works for any non-empty selection,
        // checked with project id -1 instead of a task's project.
        editToolStripButton.Enabled = false;
        deleteToolStripButton.Enabled = deleteToolStripMenuItem.Enabled = tasksListView.SelectedItems.Count > 0 &&
                                                                          MainTabControl._currentUser.Permissions.
                                                                            HasProjectFeatureAccess(-1,
                                                                                                    SecuredProjectFeatures
                                                                                                      .
                                                                                                      Tasks_Delete);
        editWorkflowToolStripButton.Enabled = false;
        editToolStripMenuItem.Enabled = false;
        duplicateToolStripMenuItem.Enabled = false;
        voteToolStripMenuItem.Enabled = tasksListView.SelectedItems.Count > 0;
        emailToolStripMenuItem.Enabled = false;
        showInPortalToolStripMenuItem.Enabled = false;
        showInPortalToolStripMenuItem.Checked = false;
        copyToToolStripMenuItem.Enabled = false;
        copyToDefectToolStripMenuItem.Enabled = false;
        copyToFeatureToolStripMenuItem.Enabled = false;
        copyToIncidentToolStripMenuItem.Enabled = false;
        moveToToolStripMenuItem.Enabled = false;
        moveToDefectMenuItem.Enabled = false;
        moveToFeatureMenuItem.Enabled = false;
        moveToIncidentMenuItem.Enabled = false;

        // A selection outside edit mode still allows bulk edit and copying the rows. Link copying
        // stays off here.
        if (tasksListView.SelectedItems.Count > 0 && !_editItemMode) {
          multiEditToolStripDropDownButton.Enabled = true;
          copyToClipboardToolStripMenuItem.Enabled = true;
          copyLinkToClipboardToolStripMenuItem.Enabled = false;
          copyPortalLinkToClipboardToolStripMenuItem.Enabled = false;
        }
        else {
          // With nothing selected, or while editing, printing and all clipboard commands are off.
          printToolStripMenuItem.Enabled = false;
          copyToClipboardToolStripMenuItem.Enabled = false;
          copyLinkToClipboardToolStripMenuItem.Enabled = false;
          copyPortalLinkToClipboardToolStripMenuItem.Enabled = false;
        }
        hyperlinksToolStripMenuItem.Enabled = false;
        hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
      }

      // Clear search is enabled only when the search text has non-blank characters, e.g. three
      // spaces leave it disabled.
      clearSearchToolStripButton.Enabled = !string.IsNullOrEmpty(searchForToolStripComboBox.Text.Trim());
    }

    /// <summary>
    /// Rebuilds the filters and sort menus; RefreshItemListView calls it after each database hit.
    /// </summary>
    public void RefreshControl() {
      RefreshItemFiltersMenu();
      FillSortMenu();
    }

    /// <summary>
    /// Dispatches toolbar clicks by the string Tag set on each button in InitializeComponent, so
    /// each tag must match its case here exactly. Items with a null Tag are ignored. So are tags
    /// with no case, such as Refresh (handled by ButtonClick), EditFilters and PrintPreview.
    /// </summary>
    private void tasksToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
      if (e.ClickedItem.Tag == null) {
        return;
      }
      switch (e.ClickedItem.Tag.ToString()) {
        case "AddTask":
          AddItem();
          break;

        case "View":
          ViewItem();
          break;

        case "Edit":
          EditSelectedItem(true);
          break;

        case "EditWorkflow":
          EditSelectedItem(false);
          break;

        case "Delete":
          DeleteSelectedItem();
          break;

        case "FilterToggle":
          ToggleFilter();
          break;

        case "ArchivedToggle":
          ToggleArchived();
          break;

        case "FilterCompleted":
          // Passing true reloads the list straight away, unlike the call in SetUserPreferences.
          ToggleFilterCompleted(true);
          break;

        case "Export":
          ExportTasks();
          break;

        case "Search":
          SetItemSearch();
          break;

        case "SearchClear":
          ClearSearchCombo();
          break;
      }
    }

    private void refreshToolStripSplitButton_ButtonClick(object sender, EventArgs e) {
      ToolStripRefresh();
    }

    /// <summary>
    /// Picks the workflow editor when its button is enabled, else the plain editor, else nothing.
    /// It reads button state set by RefreshItemToolbar, so that must have run for the current
    /// selection.
    /// </summary>
    public override void EditSelectedItem() {
      if (editWorkflowToolStripButton.Enabled) {
        EditSelectedItem(false);
      }
      else if (editToolStripButton.Enabled) {
        EditSelectedItem(true);
      }
    }

    /// <summary>
    /// Prints the task details report for every selected row. It uses the first task report whose
    /// class is TaskDetailsReport. Nothing is printed if no rows are selected or no such report
    /// exists. A missing report permission shows a message instead.
    /// </summary>
    public void PrintTasks() {
      int reportId;

      if (tasksListView.SelectedItems.Count == 0) {
        return;
      }

      using (DataSet reportSet = new DataLayer.Reports().GetByReportType(Report.ReportTypes.Task)) {
        if (reportSet == null || reportSet.Tables.Count == 0) {
          return;
        }
        DataRow[] reports = reportSet.Tables[0].Select("ReportClass = 'TaskDetailsReport'");
        if (reports == null || reports.Length == 0) {
          return;
        }
        reportId = (int)reports[0]["ReportId"];
      }

      if (!MainTabControl._currentUser.Permissions.HasReportAccess(reportId)) {
        MessageBox.Show(_rm.GetString("tasksControl_Error_PermissionDeniedMessage"),
                        _rm.GetString("tasksControl_Error_PermissionDenied"));
        return;
      }

      Cursor = Cursors.WaitCursor;
      try {
        // Builds a filter over the selected ids taken from each row's Tag, e.g. ids 12, 15 and 40
        // give "Tasks.TaskId IN (12,15,40)". Seven characters per row is only a starting capacity;
        // the builder grows if the ids are longer.
        var filterBuilder = new StringBuilder("Tasks.TaskId IN (", tasksListView.SelectedItems.Count * 7);
        string comma = string.Empty;
        foreach (ListViewItem item in tasksListView.SelectedItems) {
          filterBuilder.Append(comma);
          filterBuilder.Append(item.Tag);
          comma = ",";
        }
        filterBuilder.Append(')');

        var rv = new ReportViewer { CurrentUser = MainTabControl._currentUser };
        rv.ShowReport(reportId, filterBuilder.ToString());
      }
      finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Exports tasks to CSV through a save dialog. The page type sent to the data layer follows the
    /// selected tree tab, and the columns come from the user's task export settings. Cancelling the
    /// dialog does nothing. The success message appears only when ExportDataView reports success.
    /// </summary>
    public void ExportTasks() {
      if (MainTabControl._currentUser == null) {
        LoadControl();
      }
      string path = string.Empty;
      saveFileDialog.CheckPathExists = true;
      saveFileDialog.FileName = MainTabControl._gs.TaskPluralString + ".csv";
      saveFileDialog.DefaultExt = "csv";
      saveFileDialog.InitialDirectory = Application.ExecutablePath;
      saveFileDialog.OverwritePrompt = true;
      saveFileDialog.Filter = _rm.GetString("tasksControl_ExportDialogFilter");
      saveFileDialog.Title = Utils.GetResourceString(_rm, "tasksControl_ExportDialog",
                                                     MainTabControl._gs.ItemTypeReplacementStrings);
      if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
        path = saveFileDialog.FileName;
        PageIdType pageType = PageIdType.Project;
        // The page type follows the selected tree tab. The Customers tab with no selected customer
        // exports all customers; tabs not listed stay PageIdType.Project.
        switch (MainTabControl._currentUser.Settings.UserView.SelectedTreeViewTab) {
          case UserSettings.TreeViewTabs.Releases:
            pageType = PageIdType.Releases;
            break;
          case UserSettings.TreeViewTabs.Customers:
            pageType = MainTabControl._currentUser.Settings.UserView.SelectedCustomerId == 0
                         ? PageIdType.CustomersAll
                         : PageIdType.Customers;
            break;
          case UserSettings.TreeViewTabs.ItemLists:
            pageType = PageIdType.ItemLists;
            break;
        }
        Cursor = Cursors.WaitCursor;
        try {
          using (DataSet ds = new Tasks().GetPage(pageType, 0, 0, MainTabControl._currentUser, true)) {
            if (ds != null && ds.Tables.Count > 0) {
              var exportSettings = new TaskExportSettings();
              exportSettings.SetSettings(MainTabControl._currentUser.Settings.TasksExportSettings);
              if (UIUtils.ExportDataView(ds.Tables[0].DefaultView, exportSettings.ColumnSettings, _rm, path,
                                         MainTabControl._currentUser.Settings.ExportHtmlDetails)) {
                MessageBox.Show(Utils.GetResourceString(_rm, "tasksControl_Message_ExportMessage",
                                                        MainTabControl._gs.ItemTypeReplacementStrings),
                                _rm.GetString("tasksControl_Message_Export"));
              }
            }
          }
        }
        finally {
          Cursor = Cursors.Default;
        }
      }
    }

    /// <summary>
    /// Copies rather than moves; see the overload.
    /// </summary>
    public bool CopyTaskToDefect() {
      return CopyTaskToDefect(false);
    }

    /// <summary>
    /// Copies or moves the selected task into a defect. It returns false without acting unless
    /// exactly one loaded task is selected and the user may create defects in its project; a copy
    /// also needs the copy-and-move feature. A move first takes the task's edit lock and releases
    /// it in finally, even if copying throws. Once the copy call has run it returns true, even when
    /// the result was null and a message was shown.
    /// </summary>
    public bool CopyTaskToDefect(bool move) {
      if (tasksListView.SelectedItems.Count != 1 || _currentTask == null ||
          (!MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                            SecuredProjectFeatures.
                                                                              Defects_Create)
           || (!move &&
               !MainTabControl._currentUser.Permissions.HasFeatureAccess(
                 SecuredFeatures.Task_CanCopyAndMoveOnTimeItem)))) {
        return false;
      }

      int lockId;
      if (move) {
        string lockOwner;
        lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType,
                                          MainTabControl._currentUser.UserId, UserTypes.Standard,
                                          ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true,
                                          out lockOwner);
        // AcquireLock returns 0 on failure. The message names the lock holder when lockOwner came
        // back non-empty.
        if (lockId == 0) {
          string message = !string.IsNullOrEmpty(lockOwner)
                             ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
                             : _rm.GetString("lockManager_LockFailed_Message");
          MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
          return false;
        }
      }
      else {
        lockId = 0;
      }
      Defect defect;
      try {
        // ConfirmActionOnParentWithSubItems is asked with the action word, "move" or "copy", and
        // its answer is passed on to CopyToDefect.
        defect = _currentTask.CopyToDefect(MainTabControl._currentUser, move, MainTabControl._gs,
                                           ConfirmActionOnParentWithSubItems(_currentTask, move ? "move" : "copy"));
      }
      finally {
        if (move) {
          _lockManager.ReleaseLock(lockId);
        }
      }
      // A new defect raises OnItemCopiedToDefect; a null result shows the sub-item lock failure
      // message.
      if (defect != null) {
        OnItemCopiedToDefect(defect);
      }
      else {
        MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"),
                        _rm.GetString("lockManager_LockFailed_Header"));
      }

      return true;
    }

    public bool CopyTaskToFeature() {
      return CopyTaskToFeature(false);
    }

    /// <summary>
    /// Same flow as the defect version, but it checks feature-create rights and raises
    /// OnItemCopiedToFeature.
    /// </summary>
    public bool CopyTaskToFeature(bool move) {
      if (tasksListView.SelectedItems.Count != 1 || _currentTask == null ||
          (!MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                            SecuredProjectFeatures.
                                                                              Features_Create) ||
           (!move &&
            !MainTabControl._currentUser.Permissions.HasFeatureAccess(
              SecuredFeatures.Task_CanCopyAndMoveOnTimeItem)))) {
        return false;
      }

      int lockId;
      if (move) {
        string lockOwner;
        lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType,
                                          MainTabControl._currentUser.UserId, UserTypes.Standard,
                                          ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout,
                                          true, out lockOwner);
        if (lockId == 0) {
          string message = !string.IsNullOrEmpty(lockOwner)
                             ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
                             : _rm.GetString("lockManager_LockFailed_Message");
          MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
          return false;
        }
      }
      else {
        lockId = 0;
      }
      Feature feature;
      try {
        feature = _currentTask.CopyToFeature(MainTabControl._currentUser, move, MainTabControl._gs,
                                             ConfirmActionOnParentWithSubItems(_currentTask,
                                                                               move ? "move" : "copy"));
      }
      finally {
        if (move) {
          _lockManager.ReleaseLock(lockId);
        }
      }
      if (feature != null) {
        OnItemCopiedToFeature(feature);
      }
      else {
        MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"),
                        _rm.GetString("lockManager_LockFailed_Header"));
      }

      return true;
    }

    public bool CopyTaskToIncident() {
      return CopyTaskToIncident(false);
    }

    /// <summary>
    /// Same flow as the defect version, but it checks incident-create rights and raises
    /// OnItemCopiedToIncident.
    /// </summary>
    public bool CopyTaskToIncident(bool move) {
      if (tasksListView.SelectedItems.Count != 1 || _currentTask == null ||
          (!MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                            SecuredProjectFeatures.
                                                                              Incidents_Create)
           || (!move &&
               !MainTabControl._currentUser.Permissions.HasFeatureAccess(
                 SecuredFeatures.Task_CanCopyAndMoveOnTimeItem)))) {
        return false;
      }

      int lockId;
      if (move) {
        string lockOwner;
        lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType,
                                          MainTabControl._currentUser.UserId, UserTypes.Standard,
                                          ApplicationCheck.LockSessionId,
                                          MainTabControl._gs.LockTimeout, true, out lockOwner);
        if (lockId == 0) {
          string message = !string.IsNullOrEmpty(lockOwner)
                             ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
                             : _rm.GetString("lockManager_LockFailed_Message");
          MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
          return false;
        }
      }
      else {
        lockId = 0;
      }
      Incident incident;
      try {
        incident = _currentTask.CopyToIncident(MainTabControl._currentUser, move, MainTabControl._gs,
                                               ConfirmActionOnParentWithSubItems(_currentTask,
                                                                                 move ? "move" : "copy"));
      }
      finally {
        if (move) {
          _lockManager.ReleaseLock(lockId);
        }
      }
      if (incident != null) {
        OnItemCopiedToIncident(incident);
      }
      else {
        MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"),
                        _rm.GetString("lockManager_LockFailed_Header"));
      }

      return true;
    }

    /// <summary>
    /// Reacts to saves from the add/edit form. Events for other item types are ignored. The toolbar
    /// is recomputed only when the single selected row's id equals the event's new or old id, so a
    /// save reporting OldId 40 still matches a selected row 40. With no single selection, itemId is
    /// -1.
    /// </summary>
    protected override void AddEditItemForm_ItemChanged(object sender, ItemUpdatedEventArgs ea) {
      if (ea.ItemType != _currentItemType) {
        return;
      }

      int itemId = _itemsListView.SelectedItems.Count == 1 ? (int)_itemsListView.SelectedItems[0].Tag : -1;
      if (itemId == ea.NewId || itemId == ea.OldId) {
        RefreshItemToolbar();
      }
    }

    private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
      UIUtils.CopyItemsToClipboard(_itemsListView);
    }

    private void copyLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyItemLinkToClipboard();
    }

    private void copyWinLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyWinItemLinkToClipboard();
    }

    private void copyPortalLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyItemPortalLinkToClipboard();
    }

    /// <summary>
    /// Makes the clicked task current. The task is reloaded from the data layer by the row's Tag
    /// id, not taken from the cached data set. A row whose task no longer exists shows a message
    /// naming the item type and triggers a full database refresh.
    /// </summary>
    private void tasksListView_SelectedIndexChanged(object sender, EventArgs e) {
      // Records that the selection changed, for code that checks _selectionChanged.
      _selectionChanged = true;
      VerifyItemTabLeave(); // do this BEFORE we change _currentTask
      // Only a single selection loads a task; zero or several rows clear the current task.
      if (tasksListView.SelectedIndices.Count == 1 && tasksListView.SelectedIndices[0] >= 0 &&
          _itemsDataSet != null) {
        OnTimeItem item = _ontimeItems.GetByItemId((int)tasksListView.SelectedItems[0].Tag,
                                                   MainTabControl._currentUser.UserId, UserTypes.Standard);
        if (item == null) {
          MessageBox.Show(_rm.GetString("itemDeleted_Error").Replace("{ITEMTYPE}",
                                                                    MainTabControl._gs.GetItemReplacementString(
                                                                      _currentItemType, false)),
                          _rm.GetString("itemDeleted_Error_Header"), MessageBoxButtons.OK);
          RefreshItemListView(true);
          return;
        }
        SetCurrentTask((Task)item);
      }
      else {
        SetCurrentTask(null);
      }
      // The detail buttons are refreshed with false because the toolbar was just refreshed on the
      // line above.
      RefreshItemToolbar();
      FillItemDetails();
      RefreshItemDetailButtons(false);
    }

    /// <summary>
    /// Delete deletes, Enter edits through the workflow-or-plain choice of EditSelectedItem(), and
    /// Ctrl+A selects all rows. Other keys are not handled here.
    /// </summary>
    private void tasksListView_KeyDown(object sender, KeyEventArgs e) {
      switch (e.KeyCode) {
        case Keys.Delete:
          DeleteSelectedItem();
          break;

        case Keys.Return:
          EditSelectedItem();
          break;

        case Keys.A:
          if (e.Control) {
            SelectAllItems();
          }
          break;
      }
    }

    /// <summary>
    /// Saves the completed state when a row's checkbox is ticked or cleared. Checks raised while
    /// the list is filling, or during an undo, are ignored. The task's edit lock is taken for the
    /// save and released in finally. Afterwards the cached row and the visible cells are updated.
    /// If completed tasks are hidden, the row and the totals are updated too, all without reloading
    /// the list.
    /// </summary>
    private void tasksListView_ItemChecked(object sender, ItemCheckedEventArgs e) {
      Trace.WriteLine(e.Item.Tag.ToString());
      if (_fillingListView || _reversingCompletedCheck) {
        return;
      }
      var itemId = (int)e.Item.Tag;
      string lockOwner;
      

      int lockId = _lockManager.AcquireLock(itemId, LockTypes.Task_EditItem, MainTabControl._currentUser.UserId,
                                            UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true,
                                            out lockOwner);

      // A lock failure puts the checkbox back. The guard flag stops the resulting ItemChecked
      // event from re-entering this handler.
      if (lockId == 0) {
        _reversingCompletedCheck = true;
        e.Item.Checked = !e.Item.Checked;
        _reversingCompletedCheck = false;
        var message = !string.IsNullOrEmpty(lockOwner)
                       ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
                       : _rm.GetString("lockManager_LockFailed_Message");
        MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
        return;
      }
      
      Task task;
      try {
        // The task is reloaded by id instead of using _currentTask, because the ticked row need
        // not be the selected one.
        task = (Task)_ontimeItems.GetByItemId(itemId);
        task.IsCompleted = e.Item.Checked;

        // keep the completion date consistent with IsCompleted
        task.CompletionDate = task.IsCompleted ? DateTime.Now : OnTimeConstants.MinValidDate;

        _ontimeItems.UpdateItem(task, AuditSources.Manual, false);
      }
      finally {
        _lockManager.ReleaseLock(lockId);
      }

      // Keeps the cached data set in step, so a later refresh from the cache shows the new state.
      // A row is changed only if exactly one matches, and only columns present in the table are
      // written.
      if (_itemsDataSet != null) {
        DataRow[] rows = _itemsDataSet.Tables[0].Select("TaskId = " + itemId);
        if (rows != null && rows.Length == 1) {
          if (_itemsDataSet.Tables[0].Columns.Contains("IsCompleted")) {
            rows[0]["IsCompleted"] = task.IsCompleted;
          }
          if (_itemsDataSet.Tables[0].Columns.Contains("CompletionDate")) {
            rows[0]["CompletionDate"] = task.CompletionDate;
          }
        }
      }

      // Subitem indexes are offset by one when _vista is set, e.g. column 2 then maps to
      // SubItems[3].
      int subItemStart = _vista ? 1 : 0;

      for (int i = 0; i < tasksListView.Columns.Count; i++) {
        // Each column's setting is found by its DisplayIndex, not by i.
        ColumnSetting colSetting = _gridSettings.ColumnSettings[tasksListView.Columns[i].DisplayIndex];
        switch (colSetting.DataFieldName) {
          case "IsCompleted":
            e.Item.SubItems[i + subItemStart].Text = task.IsCompleted
                                                       ? _rm.GetString("tasksControl_Yes")
                                                       : _rm.GetString("tasksControl_No");
            break;

          // Dates at or below MinValidDate count as no date and show blank.
          case "CompletionDate":
            e.Item.SubItems[i + subItemStart].Text =
              task.CompletionDate > OnTimeConstants.MinValidDate
                ? task.CompletionDate.ToShortDateString()
                : string.Empty;
            break;
        }
      }

      // When completed tasks are hidden, a newly completed row leaves the list and the totals drop
      // by that task. For example, Count 10 becomes 9, and TotalRemainingMinutes 600 less a
      // 90-minute remaining duration becomes 510. Unticking never adds a row back here.
      if (task.IsCompleted && !MainTabControl._currentUser.Settings.TasksShowCompleted) {
        tasksListView.Items.RemoveAt(e.Item.Index);
        _currentlyVisibleItemIds.Remove(itemId);
        DataRow totalsRow = _itemsCountDataSet.Tables[0].Rows[0];
        totalsRow["Count"] = (int)totalsRow["Count"] - 1;
        totalsRow["TotalRemainingMinutes"] = (double)totalsRow["TotalRemainingMinutes"] -
                                             TimeUnitTypes.GetDurationMinutes(task.RemainingDuration,
                                                                              task.RemainingUnitTypeId);
        RefreshItemsStatusBar();
      }
    }

    /// <summary>
    /// Sets the current task and marks which text tabs have content. A page's Tag becomes a
    /// non-null marker when its body is non-empty and either longer than 50 characters or non-blank
    /// after HTML is stripped. For example, "&lt;p&gt;&lt;/p&gt;" gives null, while any body over
    /// 50 characters is marked without being converted. OnSelectedItemChanged fires only when the
    /// task reference actually changes.
    /// </summary>
    private void SetCurrentTask(Task task) {
      bool selectedItemChanged = _currentTask != task;

      _currentTask = task;
      if (_currentTask != null) {
        taskDescriptionTabPage.Tag = _currentTask.Description.Length > 0 && (_currentTask.Description.Length > 50 ||
                                                                             TextHelper.ConvertHtmlToText(_currentTask.Description).Trim().Length > 0) ? new object() : null;
        taskNotesTabPage.Tag = _currentTask.Notes.Length > 0 && (_currentTask.Notes.Length > 50 ||
                                                                 TextHelper.ConvertHtmlToText(_currentTask.Notes).Trim().Length > 0) ? new object() : null;

        foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
          var textBody = _currentTask.GetValueByTableFieldName(textTabPage.TableFieldName).ToString();
          textTabPage.TabPage.Tag = (textBody.Length > 0) && (textBody.Length > 50 || TextHelper.ConvertHtmlToText(textBody).Trim().Length > 0) ? new object() : null;
        }

        tasksTabControl.Refresh();
        // The email submenu texts are rebuilt per task from the assigned user, the reporter and
        // the customer contact.
        RefreshEmailMenu();
      }

      if (selectedItemChanged)
        OnSelectedItemChanged();
    }

    /// <summary>
    /// Fills the three email entries and enables the parent when any of them has an address. An id
    /// of 0 or less skips the lookup, leaving that entry without an address.
    /// </summary>
    private void RefreshEmailMenu() {
      var users = new Users();
      User user = null;
      CustomerContact contact = null;
      bool enabled = false;
      string tag = null;
      if (_currentTask.AssignedToId > 0) {
        user = users.GetByUserId(null, _currentTask.AssignedToId, false);
        if (user != null) {
          tag = user.Email;
        }
      }
      // SetEmailMenuItem is written before "|| enabled" so that it runs for every entry. The
      // reverse order would short-circuit once enabled was true and leave the later entries with
      // stale text.
      enabled = SetEmailMenuItem(emailAssignedToToolStripMenuItem, _rm.GetString("incidentsControl_Context_EmailAssignedTo"), tag) ||
                enabled;
      // tag is reset before each lookup; otherwise a failed lookup would reuse the previous
      // contact's address.
      tag = null;
      if (_currentTask.ReportedById > 0) {
        user = users.GetByUserId(null, _currentTask.ReportedById, false);
        if (user != null) {
          tag = user.Email;
        }
      }
      enabled =
        SetEmailMenuItem(emailReportedByToolStripMenuItem, _rm.GetString("incidentsControl_Context_EmailReportedBy"), tag) ||
        enabled;

      tag = null;
      if (_currentTask.ReportedByCustomerContactId > 0) {
        contact = new CustomerContacts().GetByCustomerContactId(_currentTask.ReportedByCustomerContactId);
        if (contact != null) {
          tag = contact.Email;
        }
      }
      enabled = SetEmailMenuItem(emailCustomerToolStripMenuItem, _rm.GetString("incidentsControl_Context_EmailCustomer"), tag) ||
                enabled;

      emailToolStripMenuItem.Enabled = enabled;
    }

    /// <summary>
    /// Labels the entry "text: address" and enables it, or labels it with the no-address text and
    /// disables it. It returns the enabled state. Null and empty addresses both count as missing.
    /// </summary>
    private bool SetEmailMenuItem(ToolStripMenuItem tsmi, string text, string tag) {
      if (tag != null && tag != string.Empty) {
        tsmi.Text = string.Format("{0}: {1}", text, tag);
        return tsmi.Enabled = true;
      }
      tsmi.Text = string.Format("{0}: {1}", text, _rm.GetString("sendEmail_NoAddress"));
      return tsmi.Enabled = false;
    }

    /// <summary>
    /// Enter in the search box runs the search; Handled stops the key from being processed further.
    /// </summary>
    private void searchForToolStripComboBox_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        e.Handled = true;
        SetItemSearch();
      }
    }

    private void searchForToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e) {
      SetItemSearch();
    }

    /// <summary>
    /// Flips the completed toggle, mirrors it to the context menu and stores it in
    /// TasksShowCompleted, which RefreshItemsDataSet passes to the loader. The refresh flag decides
    /// whether to reload now.
    /// </summary>
    private void ToggleFilterCompleted(bool refreshListView) {
      filterCompletedToolStripButton.Checked = !filterCompletedToolStripButton.Checked;
      toggleCompletedToolStripMenuItem.Checked = filterCompletedToolStripButton.Checked;
      MainTabControl._currentUser.Settings.TasksShowCompleted = filterCompletedToolStripButton.Checked;
      if (refreshListView) {
        RefreshItemListView(true);
      }
    }

    public void JumpToSearchBox() {
      searchForToolStripComboBox.Focus();
    }

    public void JumpToFilter() {
      filtersToolStripDropDownButton.ShowDropDown();
    }

    private void newToolStripMenuItem_Click(object sender, EventArgs e) {
      AddItem();
    }

    private void viewToolStripMenuItem_Click_1(object sender, EventArgs e) {
      ViewItem();
    }

    private void editToolStripMenuItem_Click(object sender, EventArgs e) {
      EditSelectedItem(true);
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
      DeleteSelectedItem();
    }

    private void duplicateToolStripMenuItem_Click(object sender, EventArgs e) {
      DuplicateItem();
    }

    private void copyToDefectToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyTaskToDefect();
    }

    private void copyToFeatureToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyTaskToFeature();
    }

    private void copyToIncidentToolStripMenuItem_Click(object sender, EventArgs e) {
      CopyTaskToIncident();
    }

    /// <summary>
    /// The list reloads from the database only when the move went ahead; CopyTaskToDefect returns
    /// false when its checks or the lock fail.
    /// </summary>
    private void moveToDefectToolStripMenuItem_Click(object sender, EventArgs e) {
      if (CopyTaskToDefect(true)) {
        RefreshItemListView(true);
      }
    }

    private void moveToFeatureToolStripMenuItem_Click(object sender, EventArgs e) {
      if (CopyTaskToFeature(true)) {
        RefreshItemListView(true);
      }
    }

    private void moveToIncidentToolStripMenuItem_Click(object sender, EventArgs e) {
      if (CopyTaskToIncident(true)) {
        RefreshItemListView(true);
      }
    }

    private void showInPortalToolStripMenuItem_Click(object sender, EventArgs e) {
      ShowItemInPortal();
    }

    private void printToolStripMenuItem_Click(object sender, EventArgs e) {
      PrintTasks();
    }

    private void toggleCompletedToolStripMenuItem_Click(object sender, EventArgs e) {
      ToggleFilterCompleted(true);
    }

    private void editFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
      EditItemFilters();
    }

    private void toggleFilterToolStripMenuItem_Click(object sender, EventArgs e) {
      ToggleFilter();
    }

    private void emailAssignedToToolStripMenuItem_Click(object sender, EventArgs e) {
      EmailTaskContact(TaskContacts.AssignedTo);
    }

    private void emailReportedByToolStripMenuItem_Click(object sender, EventArgs e) {
      EmailTaskContact(TaskContacts.ReportedBy);
    }

    private void emailCustomerToolStripMenuItem_Click(object sender, EventArgs e) {
      EmailTaskContact(TaskContacts.Customer);
    }

    /// <summary>
    /// Opens an email to one of the task's contacts. It needs exactly one selected row. It stops
    /// quietly when the contact id is 0, when the user or contact is not found, or when the address
    /// is null or empty.
    /// </summary>
    private void EmailTaskContact(TaskContacts contact) {
      if (tasksListView.SelectedItems.Count != 1) {
        return;
      }

      var users = new Users();
      User user;
      string emailAddress = null;

      switch (contact) {
        case TaskContacts.AssignedTo:
          if (_currentTask.AssignedToId == 0) {
            return;
          }
          user = users.GetByUserId(_currentTask.AssignedToId, false);
          if (user == null) {
            return;
          }
          emailAddress = user.Email;
          break;

        case TaskContacts.ReportedBy:
          if (_currentTask.ReportedById == 0) {
            return;
          }
          user = users.GetByUserId(_currentTask.ReportedById, false);
          if (user == null) {
            return;
          }
          emailAddress = user.Email;
          break;

        case TaskContacts.Customer:
          if (_currentTask.ReportedByCustomerContactId == 0) {
            return;
          }
          CustomerContact customerContact = new CustomerContacts().GetByCustomerContactId(_currentTask.ReportedByCustomerContactId);
          if (customerContact == null) {
            return;
          }
          emailAddress = customerContact.Email;
          break;
      }

      if (emailAddress == null || emailAddress == string.Empty) {
        return;
      }

      SendEmail(emailAddress);
    }

    /// <summary>
    /// Shows the current task's text fields and comments, or clears and disables them when there is
    /// none. In both cases the history, attachments, notifications, SCM, work log, related items,
    /// emails and alerts tabs are refreshed afterwards. Stored bodies go through GetAttachmentsBody
    /// with the local request handler's port before display.
    /// </summary>
    protected override void FillItemDetails() {
      if (_currentTask != null) {
        taskDescriptionHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentTask.Description,
                                                                               LocalRequestHandler.Port);
        EnableTabPage("Description", taskDescriptionHtmlTextEditControl);
        taskNotesHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentTask.Notes, LocalRequestHandler.Port);
        EnableTabPage("Notes", taskNotesHtmlTextEditControl);

        foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
          _customTextTabPages[textTabPage].Text = DataTools.GetAttachmentsBody(_currentTask.GetValueByTableFieldName(textTabPage.TableFieldName).ToString(), LocalRequestHandler.Port);
          EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
        }

        RefreshItemComments(taskCommentsTabPage, commentsControl, GetFieldIdByName("Comments"));
        EnableTabPage("Comments", commentsControl);

        foreach (var commentTabPage in _customCommentTabPages.Keys) {
          RefreshItemComments(commentTabPage.TabPage, _customCommentTabPages[commentTabPage],
                              GetFieldIdByName(commentTabPage.TableFieldName));
          EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);
        }
      }
      else {
        // With no task, the comment tabs are still refreshed with the same field ids as above.
        taskDescriptionHtmlTextEditControl.Text = string.Empty;
        taskDescriptionHtmlTextEditControl.SetEnabled(false);
        taskNotesHtmlTextEditControl.Text = string.Empty;
        taskNotesHtmlTextEditControl.SetEnabled(false);
        taskDescriptionTabPage.Tag = null;
        taskNotesTabPage.Tag = null;

        foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
          _customTextTabPages[textTabPage].Text = string.Empty;
          _customTextTabPages[textTabPage].SetEnabled(false);
          textTabPage.TabPage.Tag = null;
        }

        RefreshItemComments(taskCommentsTabPage, commentsControl, GetFieldIdByName("Comments"));

        foreach (var commentTabPage in _customCommentTabPages.Keys) {
          RefreshItemComments(commentTabPage.TabPage, _customCommentTabPages[commentTabPage],
                              GetFieldIdByName(commentTabPage.TableFieldName));
        }
      }
      RefreshItemHistoryTab();
      RefreshItemAttachments();
      RefreshItemNotificationListTab();
      RefreshItemSCMLinkTab();
      RefreshItemWorkLogTab();
      RefreshItemRelatedItemsTab();
      RefreshItemEmailsTab();
      RefreshItemAlertsTab();
      tasksTabControl.Refresh();
    }

    /// <summary>
    /// Resets every HTML editor to a disabled setup for the current user and global settings. It
    /// then re-enables them only for one selected, unlocked task the user may modify. In edit mode
    /// the editors switch to editing, with _lockFailedValidation passed along; otherwise they leave
    /// edit mode.
    /// </summary>
    protected override void RefreshItemDetailButtons(bool refreshToolbar) {
      MainTabControl._gs.GetStampText(MainTabControl._currentUser);
      taskDescriptionHtmlTextEditControl.UseHtml = MainTabControl._gs.UseHTMLDetailFields;
      taskDescriptionHtmlTextEditControl.CurrentUser = MainTabControl._currentUser;
      taskDescriptionHtmlTextEditControl.SetEnabled(false);
      taskDescriptionHtmlTextEditControl.StampAtBottom = MainTabControl._gs.StampAtBottom;
      taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.AttachmentSourceType =
        AttachmentSourceTypes.Task_Description;
      taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
      taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
      taskNotesHtmlTextEditControl.UseHtml = MainTabControl._gs.UseHTMLDetailFields;
      taskNotesHtmlTextEditControl.CurrentUser = MainTabControl._currentUser;
      taskNotesHtmlTextEditControl.SetEnabled(false);
      taskNotesHtmlTextEditControl.StampAtBottom = MainTabControl._gs.StampAtBottom;
      taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.AttachmentSourceType =
        AttachmentSourceTypes.Task_Description;
      taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
      taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;

      foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
        _customTextTabPages[textTabPage].UseHtml = MainTabControl._gs.UseHTMLDetailFields;
        _customTextTabPages[textTabPage].CurrentUser = MainTabControl._currentUser;
        _customTextTabPages[textTabPage].SetEnabled(false);
        _customTextTabPages[textTabPage].StampAtBottom = MainTabControl._gs.StampAtBottom;
        _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.AttachmentSourceType =
          AttachmentSourceTypes.Task_Description;
        _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
        _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
      }

      // Any other case leaves the editors disabled, and it neither refreshes the toolbar nor
      // raises OnSelectedItemChanged.
      if (tasksListView.SelectedItems.Count == 1 && _currentTask != null && !IsSelectedItemLocked()) {
        // Check if we have Edit Rights on this item
        if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                            SecuredProjectFeatures.
                                                                              TasksModify)) {
          EnableTabPage("Description", taskDescriptionHtmlTextEditControl);
          EnableTabPage("Notes", taskNotesHtmlTextEditControl);
          taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentTask.TaskId;
          taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Task;
          taskDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
          taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentTask.TaskId;
          taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Task;
          taskNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;

          foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
            EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
            _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentTask.TaskId;
            _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Task;
            _customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
          }
          if (_editItemMode) {
            taskDescriptionHtmlTextEditControl.SetEditMode(true, _lockFailedValidation);
            taskDescriptionHtmlTextEditControl.SetCaret();
            taskNotesHtmlTextEditControl.SetEditMode(true, _lockFailedValidation);
            taskNotesHtmlTextEditControl.SetCaret();

            foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
              _customTextTabPages[textTabPage].SetEditMode(true, _lockFailedValidation);
              _customTextTabPages[textTabPage].SetCaret();
            }
          }
          else {
            taskDescriptionHtmlTextEditControl.SetEditMode(false, false);
            taskNotesHtmlTextEditControl.SetEditMode(false, false);

            foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
              _customTextTabPages[textTabPage].SetEditMode(false, false);
            }
          }
          if (refreshToolbar) {
            RefreshItemToolbar();
          }

          // Raised here as well as in SetCurrentTask, so listeners can receive it twice for one
          // selection.
          OnSelectedItemChanged();
        }
      }
    }

    /// <summary>
    /// Saves inline edits of the description, notes and custom text fields. The lock timer is
    /// stopped first, then the edit lock is validated against the item's LastUpdated before
    /// anything is written. Whatever happens, finally refreshes the editors.
    /// </summary>
    protected override void SaveItemEdit() {
      if (!_editItemMode) {
        return;
      }
      try {
        if (_currentTask != null) {
          _lockTimer.Stop();
          int lockId;
          string lockOwner;
          if (!_lockManager.ValidateLock(_lockId, _currentItem.ItemId, _lockType,
                                         MainTabControl._currentUser.UserId, UserTypes.Standard,
                                         ApplicationCheck.LockSessionId,
                                         MainTabControl._gs.LockTimeout, _currentItem.LastUpdated, true,
                                         out lockId, out lockOwner)) {
            // A failed validation forgets the lock and sets _lockFailedValidation, then returns
            // with edit mode still on. VerifyItemTabLeave will then cancel instead of asking to
            // save.
            _lockId = 0;
            _lockFailedValidation = true;
            string message = !string.IsNullOrEmpty(lockOwner)
                               ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
                               : _rm.GetString("lockManager_LockFailed_Message");
            MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
            return;
          }
          // Validation may hand back a different lock id; the new one is kept so that it is the
          // one released.
          if (_lockId != lockId) {
            _lockId = lockId;
          }
          // Editor text is trimmed and converted with SaveWinBody before being stored on the task.
          _currentTask.Description = DataTools.SaveWinBody(taskDescriptionHtmlTextEditControl.Text.Trim(), true);
          _currentTask.Notes = DataTools.SaveWinBody(taskNotesHtmlTextEditControl.Text.Trim(), true);
          
          foreach (TextTabPage textTabPage in _customTextTabPages.Keys) {
            _currentTask.SetValueByTableFieldName(textTabPage.TableFieldName, DataTools.SaveWinBody(_customTextTabPages[textTabPage].Text.Trim(), true));
            EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
          }
          
          _ontimeItems.UpdateItem(_currentTask, AuditSources.Manual, false);
          _lockManager.ReleaseLock(_lockId);
          _lockId = 0;
          _lockFailedValidation = false;

          // Reloads the data set after the save; the list view itself is not redrawn here.
          RefreshItemsDataSet();
        }
        // Edit mode ends even when no task was current.
        _editItemMode = false;
      }
      finally {
        RefreshItemDetailButtons();
      }
    }

    /// <summary>
    /// Called whenever the user may leave an inline edit. After a failed lock validation the
    /// question is skipped and the edit is cancelled. Otherwise Yes saves and No cancels, and after
    /// a cancel the details are redrawn only if refreshDetailsOnCancel is true.
    /// </summary>
    public override void VerifyItemTabLeave(bool refreshDetailsOnCancel) {
      if (!_editItemMode) {
        return;
      }
      if (!_lockFailedValidation &&
          MessageBox.Show(_rm.GetString("tasksControl_Message_SaveChangesQuestion"),
                          _rm.GetString("tasksControl_Message_SaveChanges"),
                          MessageBoxButtons.YesNo) == DialogResult.Yes) {
        SaveItemEdit();
      }
      else {
        CancelItemEdit();
        if (refreshDetailsOnCancel) {
          RefreshItemDetailButtons();
        }
      }
    }

    /// <summary>
    /// Applies a saved view to the user's settings and then to the controls. _applyingView makes
    /// RefreshItemListView return at once during this work, so the many steps cause one refresh at
    /// the end. The flag is cleared in finally, so a failure cannot leave refreshing blocked.
    /// </summary>
    protected override void ApplyView(int viewId) {
      _applyingView = true;

      try {
        // get view and apply to the current settings
        var iView = new Views().GetByViewId(viewId) as View;

        // The event args are built, with a fresh ViewData for the current user, before the view
        // changes the settings.
        var args = new ViewAppliedEventArgs(iView, new ViewData(MainTabControl._currentUser));
        iView.ApplyToUserSettings(MainTabControl._currentUser.Settings);

        // Updated needed based on interface elements that apply
        if (iView.UseFilterSelection || iView.UseGroupSelection || iView.UseSearchCriteria ||
            iView.UseDetailsSelection || iView.UseColumnSettings) {
          if (iView.UseFilterSelection) {
            RefreshItemFiltersMenu();
            toggleFilterToolStripButton.Checked = MainTabControl._currentUser.Settings.TasksView.FilterEnabled;
            toggleArchivedToolStripButton.Checked = MainTabControl._currentUser.Settings.TasksView.IncludeArchived;
          }
          if (iView.UseGroupSelection) {
            FillGroupByMenu();
          }
          if (iView.UseColorCodingSettings) {
            FillColorCodingMenu();
          }
          if (iView.UseSearchCriteria) {
            if (!string.IsNullOrEmpty(iView.SearchField)) {
              var fieldIndex = FindSearchFieldIndexByTableFieldName(iView.SearchField);

              // A search field that no longer exists falls back to the first entry.
              // SetUserPreferences instead keeps the current selection in that case.
              if (fieldIndex < 0) {
                fieldIndex = 0;
              }

              searchInToolStripComboBox.SelectedIndex = fieldIndex;
            }
            searchForToolStripComboBox.Text = iView.SearchString;
            SetItemSearch(false);
          }
          if (iView.UseDetailsSelection) {
            // An out-of-range tab index falls back to the first tab, e.g. 12 with 11 tabs gives 0.
            tasksTabControl.SelectedIndex = iView.DetailsTabIndex < tasksTabControl.TabCount
                                              ? iView.DetailsTabIndex
                                              : 0;
          }
          if (iView.UseColumnSettings) {
            PrepareItemGridColumns();
          }
        }

        OnViewApplied(args);
      }
      finally {
        _applyingView = false;
      }

      RefreshItemListView(true);
    }

    /// <summary>
    /// The current grid layout is written to the user's settings before the dialog opens; the views
    /// menu is rebuilt only after OK.
    /// </summary>
    private void saveViewToolStripMenuItem_Click(object sender, EventArgs e) {
      SaveCurrentGridSettings(MainTabControl._currentUser.Settings);
      using (var frm = new AddViewForm { ItemType = ItemTypes.Task }) {
        if (frm.ShowDialog() == DialogResult.OK) {
          RefreshViewsMenu();
        }
      }
    }

    /// <summary>
    /// Sets image index 0 on the selected row when the current task gains an attachment.
    /// </summary>
    private void taskAttachmentsControl_AttachmentAdded(object sender, EventArgs e) {
      if (_currentTask != null && tasksListView.SelectedItems.Count == 1) {
        tasksListView.SelectedItems[0].ImageIndex = 0;
      }
    }

    /// <summary>
    /// Clears the selected row's image and invalidates its icon area so the row is redrawn without
    /// it.
    /// </summary>
    private void taskAttachmentsControl_LastAttachmentRemoved(object sender, EventArgs e) {
      if (_currentTask != null && tasksListView.SelectedItems.Count == 1) {
        tasksListView.SelectedItems[0].ImageIndex = -1;
        tasksListView.Invalidate(tasksListView.SelectedItems[0].GetBounds(ItemBoundsPortion.Icon));
      }
    }

#region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TasksControl));
      masterImageListSmall = new System.Windows.Forms.ImageList(components);
      tasksContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
      newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyToDefectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyToFeatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyToIncidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      moveToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      moveToDefectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      moveToFeatureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      moveToIncidentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyWinLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyPortalLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      editFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toggleFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      toggleCompletedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      showInPortalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      emailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      emailAssignedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      emailReportedByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      emailCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      hyperlinksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      voteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      vote0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      voteToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      vote1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      vote2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      vote3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      vote4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      vote5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      taskDetailsGroupBox = new System.Windows.Forms.GroupBox();
      tasksTabControl = new Telrino.WinControls.AxoTabControl();
      taskDescriptionTabPage = new System.Windows.Forms.TabPage();
      taskDescriptionHtmlTextEditControl = new HtmlTextEditControl();
      taskNotesTabPage = new System.Windows.Forms.TabPage();
      taskNotesHtmlTextEditControl = new HtmlTextEditControl();
      taskAttachmentsTabPage = new System.Windows.Forms.TabPage();
      tasksAttachmentsControl = new AttachmentsControl();
      tasksNotificationsTabPage = new System.Windows.Forms.TabPage();
      taskNotificationListControl = new NotificationListControl();
      tasksRelatedItemsPage = new System.Windows.Forms.TabPage();
      relatedItemsControl = new RelatedItemsControl();
      tasksWorkLogTabPage = new System.Windows.Forms.TabPage();
      workLogControl = new WorkLogControl();
      taskSCMTabPage = new System.Windows.Forms.TabPage();
      scmFilesControl = new SCMFilesControl();
      taskEmailTabPage = new System.Windows.Forms.TabPage();
      emailListControl = new EmailListControl();
      taskHistoryTabPage = new System.Windows.Forms.TabPage();
      taskHistoryControl = new HistoryControl();
      taskAlertsTabPage = new System.Windows.Forms.TabPage();
      alertsControl = new AlertsControl();
      taskCommentsTabPage = new System.Windows.Forms.TabPage();
      commentsControl = new Telrino.OnTimeWinControls.CommentsControl();
      masterImageListMedium = new System.Windows.Forms.ImageList(components);
      tasksStatusBar = new System.Windows.Forms.StatusBar();
      tasksStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
      saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      tasksToolStrip = new Telrino.WinControls.AxoToolStrip();
      newToolStripButton = new System.Windows.Forms.ToolStripButton();
      viewTaskToolStripButton = new System.Windows.Forms.ToolStripButton();
      editToolStripButton = new System.Windows.Forms.ToolStripButton();
      editWorkflowToolStripButton = new System.Windows.Forms.ToolStripButton();
      deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
      toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      workflowToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      viewsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      saveViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      saveViewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      colorCodingToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      filtersToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      toggleFilterToolStripButton = new System.Windows.Forms.ToolStripButton();
      toggleArchivedToolStripButton = new System.Windows.Forms.ToolStripButton();
      filterCompletedToolStripButton = new System.Windows.Forms.ToolStripButton();
      groupToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      sortToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      multiEditToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      printToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      exportToolStripButton = new System.Windows.Forms.ToolStripButton();
      hyperlinksToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      refreshToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
      toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      searchForToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      searchForToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
      searchInToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      searchInToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
      searchToolStripButton = new System.Windows.Forms.ToolStripButton();
      clearSearchToolStripButton = new System.Windows.Forms.ToolStripButton();
      toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
      columnsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      tasksListView = new Telrino.WinControls.AxoListView();
      mainSplitContainer = new System.Windows.Forms.SplitContainer();
      tasksContextMenuStrip.SuspendLayout();
      taskDetailsGroupBox.SuspendLayout();
      tasksTabControl.SuspendLayout();
      taskDescriptionTabPage.SuspendLayout();
      taskNotesTabPage.SuspendLayout();
      taskAttachmentsTabPage.SuspendLayout();
      tasksNotificationsTabPage.SuspendLayout();
      tasksRelatedItemsPage.SuspendLayout();
      tasksWorkLogTabPage.SuspendLayout();
      taskSCMTabPage.SuspendLayout();
      taskEmailTabPage.SuspendLayout();
      taskHistoryTabPage.SuspendLayout();
      taskAlertsTabPage.SuspendLayout();
      taskCommentsTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)tasksStatusBarPanel).BeginInit();
      tasksToolStrip.SuspendLayout();
      mainSplitContainer.Panel1.SuspendLayout();
      mainSplitContainer.Panel2.SuspendLayout();
      mainSplitContainer.SuspendLayout();
      SuspendLayout();
      // 
      // masterImageListSmall
      // 
      masterImageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("masterImageListSmall.ImageStream")));
      masterImageListSmall.TransparentColor = System.Drawing.Color.Transparent;
      masterImageListSmall.Images.SetKeyName(0, "");
      masterImageListSmall.Images.SetKeyName(1, "");
      masterImageListSmall.Images.SetKeyName(2, "");
      masterImageListSmall.Images.SetKeyName(3, "");
      masterImageListSmall.Images.SetKeyName(4, "");
      masterImageListSmall.Images.SetKeyName(5, "");
      masterImageListSmall.Images.SetKeyName(6, "");
      masterImageListSmall.Images.SetKeyName(7, "");
      masterImageListSmall.Images.SetKeyName(8, "");
      masterImageListSmall.Images.SetKeyName(9, "");
      masterImageListSmall.Images.SetKeyName(10, "");
      masterImageListSmall.Images.SetKeyName(11, "");
      masterImageListSmall.Images.SetKeyName(12, "");
      masterImageListSmall.Images.SetKeyName(13, "");
      masterImageListSmall.Images.SetKeyName(14, "");
      masterImageListSmall.Images.SetKeyName(15, "");
      masterImageListSmall.Images.SetKeyName(16, "");
      masterImageListSmall.Images.SetKeyName(17, "");
      masterImageListSmall.Images.SetKeyName(18, "");
      masterImageListSmall.Images.SetKeyName(19, "");
      masterImageListSmall.Images.SetKeyName(20, "");
      masterImageListSmall.Images.SetKeyName(21, "");
      masterImageListSmall.Images.SetKeyName(22, "");
      masterImageListSmall.Images.SetKeyName(23, "");
      masterImageListSmall.Images.SetKeyName(24, "");
      masterImageListSmall.Images.SetKeyName(25, "");
      masterImageListSmall.Images.SetKeyName(26, "");
      masterImageListSmall.Images.SetKeyName(27, "");
      masterImageListSmall.Images.SetKeyName(28, "");
      masterImageListSmall.Images.SetKeyName(29, "");
      masterImageListSmall.Images.SetKeyName(30, "");
      masterImageListSmall.Images.SetKeyName(31, "");
      masterImageListSmall.Images.SetKeyName(32, "");
      masterImageListSmall.Images.SetKeyName(33, "");
      masterImageListSmall.Images.SetKeyName(34, "");
      masterImageListSmall.Images.SetKeyName(35, "");
      masterImageListSmall.Images.SetKeyName(36, "");
      masterImageListSmall.Images.SetKeyName(37, "");
      masterImageListSmall.Images.SetKeyName(38, "");
      masterImageListSmall.Images.SetKeyName(39, "");
      masterImageListSmall.Images.SetKeyName(40, "");
      masterImageListSmall.Images.SetKeyName(41, "");
      masterImageListSmall.Images.SetKeyName(42, "");
      masterImageListSmall.Images.SetKeyName(43, "");
      masterImageListSmall.Images.SetKeyName(44, "");
      masterImageListSmall.Images.SetKeyName(45, "");
      masterImageListSmall.Images.SetKeyName(46, "");
      masterImageListSmall.Images.SetKeyName(47, "");
      masterImageListSmall.Images.SetKeyName(48, "");
      masterImageListSmall.Images.SetKeyName(49, "");
      masterImageListSmall.Images.SetKeyName(50, "");
      masterImageListSmall.Images.SetKeyName(51, "");
      masterImageListSmall.Images.SetKeyName(52, "");
      masterImageListSmall.Images.SetKeyName(53, "");
      masterImageListSmall.Images.SetKeyName(54, "");
      masterImageListSmall.Images.SetKeyName(55, "");
      masterImageListSmall.Images.SetKeyName(56, "");
      masterImageListSmall.Images.SetKeyName(57, "");
      masterImageListSmall.Images.SetKeyName(58, "");
      masterImageListSmall.Images.SetKeyName(59, "");
      masterImageListSmall.Images.SetKeyName(60, "");
      masterImageListSmall.Images.SetKeyName(61, "");
      masterImageListSmall.Images.SetKeyName(62, "");
      masterImageListSmall.Images.SetKeyName(63, "");
      masterImageListSmall.Images.SetKeyName(64, "");
      masterImageListSmall.Images.SetKeyName(65, "");
      masterImageListSmall.Images.SetKeyName(66, "");
      masterImageListSmall.Images.SetKeyName(67, "");
      masterImageListSmall.Images.SetKeyName(68, "");
      masterImageListSmall.Images.SetKeyName(69, "");
      masterImageListSmall.Images.SetKeyName(70, "");
      masterImageListSmall.Images.SetKeyName(71, "");
      masterImageListSmall.Images.SetKeyName(72, "");
      masterImageListSmall.Images.SetKeyName(73, "");
      masterImageListSmall.Images.SetKeyName(74, "");
      masterImageListSmall.Images.SetKeyName(75, "");
      masterImageListSmall.Images.SetKeyName(76, "");
      masterImageListSmall.Images.SetKeyName(77, "");
      masterImageListSmall.Images.SetKeyName(78, "");
      masterImageListSmall.Images.SetKeyName(79, "");
      masterImageListSmall.Images.SetKeyName(80, "");
      masterImageListSmall.Images.SetKeyName(81, "");
      masterImageListSmall.Images.SetKeyName(82, "");
      masterImageListSmall.Images.SetKeyName(83, "");
      // 
      // tasksContextMenuStrip
      // 
      tasksContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      newToolStripMenuItem,
      viewToolStripMenuItem,
      editToolStripMenuItem,
      deleteToolStripMenuItem,
      toolStripSeparator1,
      duplicateToolStripMenuItem,
      copyToToolStripMenuItem,
      moveToToolStripMenuItem,
      copyLinkToClipboardToolStripMenuItem,
      copyWinLinkToClipboardToolStripMenuItem,
      copyPortalLinkToClipboardToolStripMenuItem,
      copyToClipboardToolStripMenuItem,
      toolStripSeparator2,
      printToolStripMenuItem,
      editFiltersToolStripMenuItem,
      toggleFilterToolStripMenuItem,
      toolStripSeparator3,
      toggleCompletedToolStripMenuItem,
      showInPortalToolStripMenuItem,
      toolStripSeparator4,
      emailToolStripMenuItem,
      hyperlinksToolStripMenuItem,
      voteToolStripMenuItem});
      tasksContextMenuStrip.Name = "tasksContextMenuStrip";
      tasksContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      tasksContextMenuStrip.Size = new System.Drawing.Size(317, 446);
      // 
      // newToolStripMenuItem
      // 
      newToolStripMenuItem.Image = Properties.Resources.note_add;
      newToolStripMenuItem.Name = "newToolStripMenuItem";
      newToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      newToolStripMenuItem.Text = "res_tasksControl_Context_NewTask";
      newToolStripMenuItem.Click += new EventHandler(newToolStripMenuItem_Click);
      // 
      // viewToolStripMenuItem
      // 
      viewToolStripMenuItem.Image = Properties.Resources.note_view;
      viewToolStripMenuItem.Name = "viewToolStripMenuItem";
      viewToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      viewToolStripMenuItem.Text = "res_tasksControl_Context_View";
      viewToolStripMenuItem.Click += new EventHandler(viewToolStripMenuItem_Click_1);
      // 
      // editToolStripMenuItem
      // 
      editToolStripMenuItem.Image = Properties.Resources.note_edit;
      editToolStripMenuItem.Name = "editToolStripMenuItem";
      editToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      editToolStripMenuItem.Text = "res_tasksControl_Context_Edit";
      editToolStripMenuItem.Click += new EventHandler(editToolStripMenuItem_Click);
      // 
      // deleteToolStripMenuItem
      // 
      deleteToolStripMenuItem.Image = Properties.Resources.note_delete;
      deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      deleteToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      deleteToolStripMenuItem.Text = "res_tasksControl_Context_Delete";
      deleteToolStripMenuItem.Click += new EventHandler(deleteToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new System.Drawing.Size(313, 6);
      // 
      // duplicateToolStripMenuItem
      // 
      duplicateToolStripMenuItem.Image = Properties.Resources.note_into;
      duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
      duplicateToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      duplicateToolStripMenuItem.Text = "res_tasksControl_Context_Duplicate";
      duplicateToolStripMenuItem.Click += new EventHandler(duplicateToolStripMenuItem_Click);
      // 
      // copyToToolStripMenuItem
      // 
      copyToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      copyToDefectToolStripMenuItem,
      copyToFeatureToolStripMenuItem,
      copyToIncidentToolStripMenuItem});
      copyToToolStripMenuItem.Name = "copyToToolStripMenuItem";
      copyToToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      copyToToolStripMenuItem.Text = "res_tasksControl_Context_CopyTo";
      // 
      // copyToDefectToolStripMenuItem
      // 
      copyToDefectToolStripMenuItem.Image = Properties.Resources.debug_into;
      copyToDefectToolStripMenuItem.Name = "copyToDefectToolStripMenuItem";
      copyToDefectToolStripMenuItem.Size = new System.Drawing.Size(296, 22);
      copyToDefectToolStripMenuItem.Text = "res_tasksControl_Context_CopyToDefect";
      copyToDefectToolStripMenuItem.Click += new EventHandler(copyToDefectToolStripMenuItem_Click);
      // 
      // copyToFeatureToolStripMenuItem
      // 
      copyToFeatureToolStripMenuItem.Image = Properties.Resources.document_into;
      copyToFeatureToolStripMenuItem.Name = "copyToFeatureToolStripMenuItem";
      copyToFeatureToolStripMenuItem.Size = new System.Drawing.Size(296, 22);
      copyToFeatureToolStripMenuItem.Text = "res_tasksControl_Context_CopyToFeature";
      copyToFeatureToolStripMenuItem.Click += new EventHandler(copyToFeatureToolStripMenuItem_Click);
      // 
      // copyToIncidentToolStripMenuItem
      // 
      copyToIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_into;
      copyToIncidentToolStripMenuItem.Name = "copyToIncidentToolStripMenuItem";
      copyToIncidentToolStripMenuItem.Size = new System.Drawing.Size(296, 22);
      copyToIncidentToolStripMenuItem.Text = "res_tasksControl_Context_CopyToIncident";
      copyToIncidentToolStripMenuItem.Click += new EventHandler(copyToIncidentToolStripMenuItem_Click);
      // 
      // moveToToolStripMenuItem
      // 
      moveToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      moveToDefectMenuItem,
      moveToFeatureMenuItem,
      moveToIncidentMenuItem});
      moveToToolStripMenuItem.Name = "moveToToolStripMenuItem";
      moveToToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      moveToToolStripMenuItem.Text = "res_tasksControl_Context_MoveTo";
      // 
      // moveToDefectMenuItem
      // 
      moveToDefectMenuItem.Image = Properties.Resources.debug_into;
      moveToDefectMenuItem.Name = "moveToDefectMenuItem";
      moveToDefectMenuItem.Size = new System.Drawing.Size(298, 22);
      moveToDefectMenuItem.Text = "res_tasksControl_Context_MoveToDefect";
      moveToDefectMenuItem.Click += new EventHandler(moveToDefectToolStripMenuItem_Click);
      // 
      // moveToFeatureMenuItem
      // 
      moveToFeatureMenuItem.Image = Properties.Resources.document_into;
      moveToFeatureMenuItem.Name = "moveToFeatureMenuItem";
      moveToFeatureMenuItem.Size = new System.Drawing.Size(298, 22);
      moveToFeatureMenuItem.Text = "res_tasksControl_Context_MoveToFeature";
      moveToFeatureMenuItem.Click += new EventHandler(moveToFeatureToolStripMenuItem_Click);
      // 
      // moveToIncidentMenuItem
      // 
      moveToIncidentMenuItem.Image = Properties.Resources.first_aid_into;
      moveToIncidentMenuItem.Name = "moveToIncidentMenuItem";
      moveToIncidentMenuItem.Size = new System.Drawing.Size(298, 22);
      moveToIncidentMenuItem.Text = "res_tasksControl_Context_MoveToIncident";
      moveToIncidentMenuItem.Click += new EventHandler(moveToIncidentToolStripMenuItem_Click);
      // 
      // copyLinkToClipboardToolStripMenuItem
      // 
      copyLinkToClipboardToolStripMenuItem.Name = "copyLinkToClipboardToolStripMenuItem";
      copyLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      copyLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyLinkToClipboard";
      copyLinkToClipboardToolStripMenuItem.Click += new EventHandler(copyLinkToClipboardToolStripMenuItem_Click);
      // 
      // copyWinLinkToClipboardToolStripMenuItem
      // 
      copyWinLinkToClipboardToolStripMenuItem.Name = "copyWinLinkToClipboardToolStripMenuItem";
      copyWinLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      copyWinLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyWinLinkToClipboard";
      copyWinLinkToClipboardToolStripMenuItem.Click += new EventHandler(copyWinLinkToClipboardToolStripMenuItem_Click);
      // 
      // copyPortalLinkToClipboardToolStripMenuItem
      // 
      copyPortalLinkToClipboardToolStripMenuItem.Name = "copyPortalLinkToClipboardToolStripMenuItem";
      copyPortalLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      copyPortalLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyPortalLinkToClipboard";
      copyPortalLinkToClipboardToolStripMenuItem.Click += new EventHandler(copyPortalLinkToClipboardToolStripMenuItem_Click);
      // 
      // copyToClipboardToolStripMenuItem
      // 
      copyToClipboardToolStripMenuItem.Image = Properties.Resources.clipboard;
      copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
      copyToClipboardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      copyToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyToClipboard";
      copyToClipboardToolStripMenuItem.Click += new EventHandler(copyToClipboardToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      toolStripSeparator2.Name = "toolStripSeparator2";
      toolStripSeparator2.Size = new System.Drawing.Size(313, 6);
      // 
      // printToolStripMenuItem
      // 
      printToolStripMenuItem.Image = Properties.Resources.note_view;
      printToolStripMenuItem.Name = "printToolStripMenuItem";
      printToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      printToolStripMenuItem.Text = "res_tasksControl_Context_PrintTask";
      printToolStripMenuItem.Click += new EventHandler(printToolStripMenuItem_Click);
      // 
      // editFiltersToolStripMenuItem
      // 
      editFiltersToolStripMenuItem.Image = Properties.Resources.funnel;
      editFiltersToolStripMenuItem.Name = "editFiltersToolStripMenuItem";
      editFiltersToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      editFiltersToolStripMenuItem.Text = "res_tasksControl_Context_EditFilters";
      editFiltersToolStripMenuItem.Click += new EventHandler(editFiltersToolStripMenuItem_Click);
      // 
      // toggleFilterToolStripMenuItem
      // 
      toggleFilterToolStripMenuItem.Image = Properties.Resources.funnel_preferences;
      toggleFilterToolStripMenuItem.Name = "toggleFilterToolStripMenuItem";
      toggleFilterToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      toggleFilterToolStripMenuItem.Text = "res_tasksControl_Context_ToggleFilter";
      toggleFilterToolStripMenuItem.Click += new EventHandler(toggleFilterToolStripMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      toolStripSeparator3.Name = "toolStripSeparator3";
      toolStripSeparator3.Size = new System.Drawing.Size(313, 6);
      // 
      // toggleCompletedToolStripMenuItem
      // 
      toggleCompletedToolStripMenuItem.Name = "toggleCompletedToolStripMenuItem";
      toggleCompletedToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      toggleCompletedToolStripMenuItem.Text = "res_tasksControl_Context_ToggleCompleted";
      toggleCompletedToolStripMenuItem.Click += new EventHandler(toggleCompletedToolStripMenuItem_Click);
      // 
      // showInPortalToolStripMenuItem
      // 
      showInPortalToolStripMenuItem.Name = "showInPortalToolStripMenuItem";
      showInPortalToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      showInPortalToolStripMenuItem.Text = "res_tasksControl_Context_ShowInPortal";
      showInPortalToolStripMenuItem.Click += new EventHandler(showInPortalToolStripMenuItem_Click);
      // 
      // toolStripSeparator4
      // 
      toolStripSeparator4.Name = "toolStripSeparator4";
      toolStripSeparator4.Size = new System.Drawing.Size(313, 6);
      // 
      // emailToolStripMenuItem
      // 
      emailToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      emailAssignedToToolStripMenuItem,
      emailReportedByToolStripMenuItem,
      emailCustomerToolStripMenuItem});
      emailToolStripMenuItem.Name = "emailToolStripMenuItem";
      emailToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      emailToolStripMenuItem.Text = "res_tasksControl_Context_SendEmailTo";
      // 
      // emailAssignedToToolStripMenuItem
      // 
      emailAssignedToToolStripMenuItem.Name = "emailAssignedToToolStripMenuItem";
      emailAssignedToToolStripMenuItem.Size = new System.Drawing.Size(302, 22);
      emailAssignedToToolStripMenuItem.Text = "res_tasksControl_Context_EmailAssignedTo";
      emailAssignedToToolStripMenuItem.Click += new EventHandler(emailAssignedToToolStripMenuItem_Click);
      // 
      // emailReportedByToolStripMenuItem
      // 
      emailReportedByToolStripMenuItem.Name = "emailReportedByToolStripMenuItem";
      emailReportedByToolStripMenuItem.Size = new System.Drawing.Size(302, 22);
      emailReportedByToolStripMenuItem.Text = "res_tasksControl_Context_EmailReportedBy";
      emailReportedByToolStripMenuItem.Click += new EventHandler(emailReportedByToolStripMenuItem_Click);
      // 
      // emailCustomerToolStripMenuItem
      // 
      emailCustomerToolStripMenuItem.Name = "emailCustomerToolStripMenuItem";
      emailCustomerToolStripMenuItem.Size = new System.Drawing.Size(302, 22);
      emailCustomerToolStripMenuItem.Text = "res_tasksControl_Context_EmailCustomer";
      emailCustomerToolStripMenuItem.Click += new EventHandler(emailCustomerToolStripMenuItem_Click);
      // 
      // hyperlinksToolStripMenuItem
      // 
      hyperlinksToolStripMenuItem.Name = "hyperlinksToolStripMenuItem";
      hyperlinksToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      hyperlinksToolStripMenuItem.Text = "res_contextMenu_ExternalLinks";
      // 
      // voteToolStripMenuItem
      // 
      voteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      vote0ToolStripMenuItem,
      voteToolStripSeparator,
      vote1ToolStripMenuItem,
      vote2ToolStripMenuItem,
      vote3ToolStripMenuItem,
      vote4ToolStripMenuItem,
      vote5ToolStripMenuItem});
      voteToolStripMenuItem.Image = Properties.Resources.star_yellow;
      voteToolStripMenuItem.Name = "voteToolStripMenuItem";
      voteToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
      voteToolStripMenuItem.Text = "res_contextMenu_Vote";
      // 
      // vote0ToolStripMenuItem
      // 
      vote0ToolStripMenuItem.Name = "vote0ToolStripMenuItem";
      vote0ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote0ToolStripMenuItem.Tag = "0";
      vote0ToolStripMenuItem.Text = "res_contextMenu_Vote_Clear";
      // 
      // voteToolStripSeparator
      // 
      voteToolStripSeparator.Name = "voteToolStripSeparator";
      voteToolStripSeparator.Size = new System.Drawing.Size(222, 6);
      // 
      // vote1ToolStripMenuItem
      // 
      vote1ToolStripMenuItem.Name = "vote1ToolStripMenuItem";
      vote1ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote1ToolStripMenuItem.Tag = "1";
      vote1ToolStripMenuItem.Text = "res_contextMenu_Vote_1";
      // 
      // vote2ToolStripMenuItem
      // 
      vote2ToolStripMenuItem.Name = "vote2ToolStripMenuItem";
      vote2ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote2ToolStripMenuItem.Tag = "2";
      vote2ToolStripMenuItem.Text = "res_contextMenu_Vote_2";
      // 
      // vote3ToolStripMenuItem
      // 
      vote3ToolStripMenuItem.Name = "vote3ToolStripMenuItem";
      vote3ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote3ToolStripMenuItem.Tag = "3";
      vote3ToolStripMenuItem.Text = "res_contextMenu_Vote_3";
      // 
      // vote4ToolStripMenuItem
      // 
      vote4ToolStripMenuItem.Name = "vote4ToolStripMenuItem";
      vote4ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote4ToolStripMenuItem.Tag = "4";
      vote4ToolStripMenuItem.Text = "res_contextMenu_Vote_4";
      // 
      // vote5ToolStripMenuItem
      // 
      vote5ToolStripMenuItem.Name = "vote5ToolStripMenuItem";
      vote5ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
      vote5ToolStripMenuItem.Tag = "5";
      vote5ToolStripMenuItem.Text = "res_contextMenu_Vote_5";
      // 
      // taskDetailsGroupBox
      // 
      taskDetailsGroupBox.Controls.Add(tasksTabControl);
      taskDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      taskDetailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
      taskDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
      taskDetailsGroupBox.Name = "taskDetailsGroupBox";
      taskDetailsGroupBox.Size = new System.Drawing.Size(1500, 154);
      taskDetailsGroupBox.TabIndex = 22;
      taskDetailsGroupBox.TabStop = false;
      taskDetailsGroupBox.Text = "res_tasksControl_TaskDetailsGroup";
      // 
      // tasksTabControl
      // 
      tasksTabControl.Controls.Add(taskDescriptionTabPage);
      tasksTabControl.Controls.Add(taskNotesTabPage);
      tasksTabControl.Controls.Add(taskAttachmentsTabPage);
      tasksTabControl.Controls.Add(tasksNotificationsTabPage);
      tasksTabControl.Controls.Add(tasksRelatedItemsPage);
      tasksTabControl.Controls.Add(tasksWorkLogTabPage);
      tasksTabControl.Controls.Add(taskSCMTabPage);
      tasksTabControl.Controls.Add(taskEmailTabPage);
      tasksTabControl.Controls.Add(taskHistoryTabPage);
      tasksTabControl.Controls.Add(taskAlertsTabPage);
      tasksTabControl.Controls.Add(taskCommentsTabPage);
      tasksTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      tasksTabControl.ImageList = masterImageListMedium;
      tasksTabControl.Location = new System.Drawing.Point(3, 16);
      tasksTabControl.Multiline = true;
      tasksTabControl.Name = "tasksTabControl";
      tasksTabControl.SelectedIndex = 0;
      tasksTabControl.Size = new System.Drawing.Size(1494, 135);
      tasksTabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
      tasksTabControl.TabIndex = 0;
      // 
      // taskDescriptionTabPage
      // 
      taskDescriptionTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskDescriptionTabPage.Controls.Add(taskDescriptionHtmlTextEditControl);
      taskDescriptionTabPage.ImageIndex = 14;
      taskDescriptionTabPage.Location = new System.Drawing.Point(4, 58);
      taskDescriptionTabPage.Name = "taskDescriptionTabPage";
      taskDescriptionTabPage.Size = new System.Drawing.Size(1486, 73);
      taskDescriptionTabPage.TabIndex = 10;
      taskDescriptionTabPage.Text = "res_tasksControl_Tab_Description";
      // 
      // taskDescriptionHtmlTextEditControl
      // 
      taskDescriptionHtmlTextEditControl.CurrentUser = null;
      taskDescriptionHtmlTextEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
      taskDescriptionHtmlTextEditControl.HandleStampClick = true;
      taskDescriptionHtmlTextEditControl.Location = new System.Drawing.Point(0, 0);
      taskDescriptionHtmlTextEditControl.Name = "taskDescriptionHtmlTextEditControl";
      taskDescriptionHtmlTextEditControl.ShowButtons = false;
      taskDescriptionHtmlTextEditControl.ShowEditButton = true;
      taskDescriptionHtmlTextEditControl.ShowSaveButton = true;
      taskDescriptionHtmlTextEditControl.ShowStampButton = true;
      taskDescriptionHtmlTextEditControl.Size = new System.Drawing.Size(1482, 69);
      taskDescriptionHtmlTextEditControl.StampAtBottom = true;
      taskDescriptionHtmlTextEditControl.StampAtCursor = false;
      taskDescriptionHtmlTextEditControl.TabIndex = 7;
      taskDescriptionHtmlTextEditControl.UseHtml = false;
      // 
      // taskNotesTabPage
      // 
      taskNotesTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskNotesTabPage.Controls.Add(taskNotesHtmlTextEditControl);
      taskNotesTabPage.ImageIndex = 15;
      taskNotesTabPage.Location = new System.Drawing.Point(4, 58);
      taskNotesTabPage.Name = "taskNotesTabPage";
      taskNotesTabPage.Size = new System.Drawing.Size(1486, 73);
      taskNotesTabPage.TabIndex = 1;
      taskNotesTabPage.Text = "res_tasksControl_Tab_Notes";
      // 
      // taskNotesHtmlTextEditControl
      // 
      taskNotesHtmlTextEditControl.CurrentUser = null;
      taskNotesHtmlTextEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
      taskNotesHtmlTextEditControl.HandleStampClick = true;
      taskNotesHtmlTextEditControl.Location = new System.Drawing.Point(0, 0);
      taskNotesHtmlTextEditControl.Name = "taskNotesHtmlTextEditControl";
      taskNotesHtmlTextEditControl.ShowButtons = false;
      taskNotesHtmlTextEditControl.ShowEditButton = true;
      taskNotesHtmlTextEditControl.ShowSaveButton = true;
      taskNotesHtmlTextEditControl.ShowStampButton = true;
      taskNotesHtmlTextEditControl.Size = new System.Drawing.Size(1112, 42);
      taskNotesHtmlTextEditControl.StampAtBottom = true;
      taskNotesHtmlTextEditControl.StampAtCursor = false;
      taskNotesHtmlTextEditControl.TabIndex = 6;
      taskNotesHtmlTextEditControl.UseHtml = false;
      // 
      // taskAttachmentsTabPage
      // 
      taskAttachmentsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskAttachmentsTabPage.Controls.Add(tasksAttachmentsControl);
      taskAttachmentsTabPage.ImageIndex = 19;
      taskAttachmentsTabPage.Location = new System.Drawing.Point(4, 58);
      taskAttachmentsTabPage.Name = "taskAttachmentsTabPage";
      taskAttachmentsTabPage.Size = new System.Drawing.Size(1486, 73);
      taskAttachmentsTabPage.TabIndex = 0;
      taskAttachmentsTabPage.Text = "res_tasksControl_Tab_Attachments";
      // 
      // tasksAttachmentsControl
      // 
      tasksAttachmentsControl.AutoScroll = true;
      tasksAttachmentsControl.AutoScrollMinSize = new System.Drawing.Size(0, 172);
      tasksAttachmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      tasksAttachmentsControl.EmailMessageId = 0;
      tasksAttachmentsControl.ItemId = 0;
      tasksAttachmentsControl.Location = new System.Drawing.Point(0, 0);
      tasksAttachmentsControl.Name = "tasksAttachmentsControl";
      tasksAttachmentsControl.Size = new System.Drawing.Size(1482, 69);
      tasksAttachmentsControl.SourceType = AttachmentSourceTypes.Task_Description;
      tasksAttachmentsControl.TabIndex = 0;
      tasksAttachmentsControl.AttachmentAdded += new EventHandler(taskAttachmentsControl_AttachmentAdded);
      tasksAttachmentsControl.LastAttachmentRemoved += new EventHandler(taskAttachmentsControl_LastAttachmentRemoved);
      // 
      // tasksNotificationsTabPage
      // 
      tasksNotificationsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      tasksNotificationsTabPage.Controls.Add(taskNotificationListControl);
      tasksNotificationsTabPage.ImageIndex = 55;
      tasksNotificationsTabPage.Location = new System.Drawing.Point(4, 58);
      tasksNotificationsTabPage.Name = "tasksNotificationsTabPage";
      tasksNotificationsTabPage.Size = new System.Drawing.Size(1486, 73);
      tasksNotificationsTabPage.TabIndex = 2;
      tasksNotificationsTabPage.Text = "res_tasksControl_Tab_Notifications";
      // 
      // taskNotificationListControl
      // 
      taskNotificationListControl.DisabledLabelText = "";
      taskNotificationListControl.Dock = System.Windows.Forms.DockStyle.Fill;
      taskNotificationListControl.Location = new System.Drawing.Point(0, 0);
      taskNotificationListControl.Name = "taskNotificationListControl";
      taskNotificationListControl.ResizeColumns = false;
      taskNotificationListControl.ShowDisabledLabel = false;
      taskNotificationListControl.Size = new System.Drawing.Size(1112, 42);
      taskNotificationListControl.TabIndex = 0;
      // 
      // tasksRelatedItemsPage
      // 
      tasksRelatedItemsPage.Controls.Add(relatedItemsControl);
      tasksRelatedItemsPage.ImageIndex = 68;
      tasksRelatedItemsPage.Location = new System.Drawing.Point(4, 58);
      tasksRelatedItemsPage.Name = "tasksRelatedItemsPage";
      tasksRelatedItemsPage.Size = new System.Drawing.Size(1486, 73);
      tasksRelatedItemsPage.TabIndex = 5;
      tasksRelatedItemsPage.Text = "res_tasksControl_Tab_RelatedItems";
      // 
      // relatedItemsControl
      // 
      relatedItemsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      relatedItemsControl.Location = new System.Drawing.Point(0, 0);
      relatedItemsControl.Name = "relatedItemsControl";
      relatedItemsControl.Size = new System.Drawing.Size(1116, 46);
      relatedItemsControl.TabIndex = 0;
      // 
      // tasksWorkLogTabPage
      // 
      tasksWorkLogTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      tasksWorkLogTabPage.Controls.Add(workLogControl);
      tasksWorkLogTabPage.ImageIndex = 67;
      tasksWorkLogTabPage.Location = new System.Drawing.Point(4, 58);
      tasksWorkLogTabPage.Name = "tasksWorkLogTabPage";
      tasksWorkLogTabPage.Size = new System.Drawing.Size(1486, 73);
      tasksWorkLogTabPage.TabIndex = 4;
      tasksWorkLogTabPage.Text = "res_tasksControl_Tab_WorkLog";
      // 
      // workLogControl
      // 
      workLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
      workLogControl.Location = new System.Drawing.Point(0, 0);
      workLogControl.Name = "workLogControl";
      workLogControl.SaveOnUpdate = false;
      workLogControl.Size = new System.Drawing.Size(1112, 42);
      workLogControl.TabIndex = 0;
      // 
      // taskSCMTabPage
      // 
      taskSCMTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskSCMTabPage.Controls.Add(scmFilesControl);
      taskSCMTabPage.ImageIndex = 66;
      taskSCMTabPage.Location = new System.Drawing.Point(4, 58);
      taskSCMTabPage.Name = "taskSCMTabPage";
      taskSCMTabPage.Size = new System.Drawing.Size(1486, 73);
      taskSCMTabPage.TabIndex = 3;
      taskSCMTabPage.Text = "res_tasksControl_Tab_LinkedFiles";
      // 
      // scmFilesControl
      // 
      scmFilesControl.CurrentUser = null;
      scmFilesControl.Dock = System.Windows.Forms.DockStyle.Fill;
      scmFilesControl.EditItemMode = false;
      scmFilesControl.ItemId = 0;
      scmFilesControl.ItemType = ItemTypes.Task;
      scmFilesControl.Location = new System.Drawing.Point(0, 0);
      scmFilesControl.Name = "scmFilesControl";
      scmFilesControl.ProjectPath = null;
      scmFilesControl.Size = new System.Drawing.Size(1112, 42);
      scmFilesControl.TabIndex = 0;
      // 
      // taskEmailTabPage
      // 
      taskEmailTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskEmailTabPage.Controls.Add(emailListControl);
      taskEmailTabPage.ImageIndex = 70;
      taskEmailTabPage.Location = new System.Drawing.Point(4, 58);
      taskEmailTabPage.Name = "taskEmailTabPage";
      taskEmailTabPage.Size = new System.Drawing.Size(1486, 73);
      taskEmailTabPage.TabIndex = 6;
      taskEmailTabPage.Text = "res_tasksControl_Tab_Emails";
      // 
      // emailListControl
      // 
      emailListControl.CurrentUser = null;
      emailListControl.Dock = System.Windows.Forms.DockStyle.Fill;
      emailListControl.Location = new System.Drawing.Point(0, 0);
      emailListControl.Name = "emailListControl";
      emailListControl.Size = new System.Drawing.Size(1112, 42);
      emailListControl.TabIndex = 0;
      // 
      // taskHistoryTabPage
      // 
      taskHistoryTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskHistoryTabPage.Controls.Add(taskHistoryControl);
      taskHistoryTabPage.ImageIndex = 63;
      taskHistoryTabPage.Location = new System.Drawing.Point(4, 58);
      taskHistoryTabPage.Name = "taskHistoryTabPage";
      taskHistoryTabPage.Size = new System.Drawing.Size(1486, 73);
      taskHistoryTabPage.TabIndex = 7;
      taskHistoryTabPage.Text = "res_tasksControl_Tab_History";
      // 
      // taskHistoryControl
      // 
      taskHistoryControl.Dock = System.Windows.Forms.DockStyle.Fill;
      taskHistoryControl.Location = new System.Drawing.Point(0, 0);
      taskHistoryControl.Name = "taskHistoryControl";
      taskHistoryControl.Size = new System.Drawing.Size(1112, 42);
      taskHistoryControl.TabIndex = 1;
      // 
      // taskAlertsTabPage
      // 
      taskAlertsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskAlertsTabPage.Controls.Add(alertsControl);
      taskAlertsTabPage.ImageIndex = 71;
      taskAlertsTabPage.Location = new System.Drawing.Point(4, 58);
      taskAlertsTabPage.Name = "taskAlertsTabPage";
      taskAlertsTabPage.Size = new System.Drawing.Size(1486, 73);
      taskAlertsTabPage.TabIndex = 8;
      taskAlertsTabPage.Text = "res_tasksControl_Tab_Alerts";
      // 
      // alertsControl
      // 
      alertsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      alertsControl.Location = new System.Drawing.Point(0, 0);
      alertsControl.Name = "alertsControl";
      alertsControl.Size = new System.Drawing.Size(1112, 42);
      alertsControl.TabIndex = 0;
      // 
      // taskCommentsTabPage
      // 
      taskCommentsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      taskCommentsTabPage.Controls.Add(commentsControl);
      taskCommentsTabPage.ImageIndex = 26;
      taskCommentsTabPage.Location = new System.Drawing.Point(4, 58);
      taskCommentsTabPage.Name = "taskCommentsTabPage";
      taskCommentsTabPage.Size = new System.Drawing.Size(1486, 73);
      taskCommentsTabPage.TabIndex = 9;
      taskCommentsTabPage.Text = "res_tasksControl_Tab_Comments";
      // 
      // commentsControl
      // 
      commentsControl.DisabledLabelText = "";
      commentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      commentsControl.FieldEditable = true;
      commentsControl.IsAddEdit = false;
      commentsControl.ItemId = 0;
      commentsControl.Location = new System.Drawing.Point(0, 0);
      commentsControl.Name = "commentsControl";
      commentsControl.ShowDisabledLabel = false;
      commentsControl.Size = new System.Drawing.Size(1112, 42);
      commentsControl.TabIndex = 2;
      // 
      // masterImageListMedium
      // 
      masterImageListMedium.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("masterImageListMedium.ImageStream")));
      masterImageListMedium.TransparentColor = System.Drawing.Color.Transparent;
      masterImageListMedium.Images.SetKeyName(0, "");
      masterImageListMedium.Images.SetKeyName(1, "");
      masterImageListMedium.Images.SetKeyName(2, "");
      masterImageListMedium.Images.SetKeyName(3, "");
      masterImageListMedium.Images.SetKeyName(4, "");
      masterImageListMedium.Images.SetKeyName(5, "");
      masterImageListMedium.Images.SetKeyName(6, "");
      masterImageListMedium.Images.SetKeyName(7, "");
      masterImageListMedium.Images.SetKeyName(8, "");
      masterImageListMedium.Images.SetKeyName(9, "");
      masterImageListMedium.Images.SetKeyName(10, "");
      masterImageListMedium.Images.SetKeyName(11, "");
      masterImageListMedium.Images.SetKeyName(12, "");
      masterImageListMedium.Images.SetKeyName(13, "");
      masterImageListMedium.Images.SetKeyName(14, "");
      masterImageListMedium.Images.SetKeyName(15, "");
      masterImageListMedium.Images.SetKeyName(16, "");
      masterImageListMedium.Images.SetKeyName(17, "");
      masterImageListMedium.Images.SetKeyName(18, "");
      masterImageListMedium.Images.SetKeyName(19, "");
      masterImageListMedium.Images.SetKeyName(20, "");
      masterImageListMedium.Images.SetKeyName(21, "");
      masterImageListMedium.Images.SetKeyName(22, "");
      masterImageListMedium.Images.SetKeyName(23, "");
      masterImageListMedium.Images.SetKeyName(24, "");
      masterImageListMedium.Images.SetKeyName(25, "");
      masterImageListMedium.Images.SetKeyName(26, "");
      masterImageListMedium.Images.SetKeyName(27, "");
      masterImageListMedium.Images.SetKeyName(28, "");
      masterImageListMedium.Images.SetKeyName(29, "");
      masterImageListMedium.Images.SetKeyName(30, "");
      masterImageListMedium.Images.SetKeyName(31, "");
      masterImageListMedium.Images.SetKeyName(32, "");
      masterImageListMedium.Images.SetKeyName(33, "");
      masterImageListMedium.Images.SetKeyName(34, "");
      masterImageListMedium.Images.SetKeyName(35, "");
      masterImageListMedium.Images.SetKeyName(36, "");
      masterImageListMedium.Images.SetKeyName(37, "");
      masterImageListMedium.Images.SetKeyName(38, "");
      masterImageListMedium.Images.SetKeyName(39, "");
      masterImageListMedium.Images.SetKeyName(40, "");
      masterImageListMedium.Images.SetKeyName(41, "");
      masterImageListMedium.Images.SetKeyName(42, "");
      masterImageListMedium.Images.SetKeyName(43, "");
      masterImageListMedium.Images.SetKeyName(44, "");
      masterImageListMedium.Images.SetKeyName(45, "");
      masterImageListMedium.Images.SetKeyName(46, "");
      masterImageListMedium.Images.SetKeyName(47, "");
      masterImageListMedium.Images.SetKeyName(48, "");
      masterImageListMedium.Images.SetKeyName(49, "");
      masterImageListMedium.Images.SetKeyName(50, "");
      masterImageListMedium.Images.SetKeyName(51, "");
      masterImageListMedium.Images.SetKeyName(52, "");
      masterImageListMedium.Images.SetKeyName(53, "");
      masterImageListMedium.Images.SetKeyName(54, "");
      masterImageListMedium.Images.SetKeyName(55, "");
      masterImageListMedium.Images.SetKeyName(56, "");
      masterImageListMedium.Images.SetKeyName(57, "");
      masterImageListMedium.Images.SetKeyName(58, "");
      masterImageListMedium.Images.SetKeyName(59, "");
      masterImageListMedium.Images.SetKeyName(60, "");
      masterImageListMedium.Images.SetKeyName(61, "");
      masterImageListMedium.Images.SetKeyName(62, "");
      masterImageListMedium.Images.SetKeyName(63, "");
      masterImageListMedium.Images.SetKeyName(64, "");
      masterImageListMedium.Images.SetKeyName(65, "");
      masterImageListMedium.Images.SetKeyName(66, "");
      masterImageListMedium.Images.SetKeyName(67, "clock.png");
      masterImageListMedium.Images.SetKeyName(68, "");
      masterImageListMedium.Images.SetKeyName(69, "");
      masterImageListMedium.Images.SetKeyName(70, "");
      masterImageListMedium.Images.SetKeyName(71, "alarmclock.png");
      // 
      // tasksStatusBar
      // 
      tasksStatusBar.Location = new System.Drawing.Point(0, 642);
      tasksStatusBar.Name = "tasksStatusBar";
      tasksStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
      tasksStatusBarPanel});
      tasksStatusBar.ShowPanels = true;
      tasksStatusBar.Size = new System.Drawing.Size(1500, 22);
      tasksStatusBar.TabIndex = 23;
      // 
      // tasksStatusBarPanel
      // 
      tasksStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      tasksStatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("tasksStatusBarPanel.Icon")));
      tasksStatusBarPanel.Name = "tasksStatusBarPanel";
      tasksStatusBarPanel.Width = 1483;
      // 
      // saveFileDialog
      // 
      saveFileDialog.FileName = "doc1";
      // 
      // tasksToolStrip
      // 
      tasksToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      tasksToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      newToolStripButton,
      viewTaskToolStripButton,
      editToolStripButton,
      editWorkflowToolStripButton,
      deleteToolStripButton,
      toolStripSeparator5,
      workflowToolStripDropDownButton,
      toolStripSeparator7,
      viewsToolStripDropDownButton,
      colorCodingToolStripDropDownButton,
      toolStripSeparator10,
      filtersToolStripDropDownButton,
      toggleFilterToolStripButton,
      toggleArchivedToolStripButton,
      filterCompletedToolStripButton,
      groupToolStripDropDownButton,
      sortToolStripDropDownButton,
      multiEditToolStripDropDownButton,
      toolStripSeparator8,
      printToolStripDropDownButton,
      exportToolStripButton,
      hyperlinksToolStripDropDownButton,
      refreshToolStripSplitButton,
      toolStripSeparator9,
      searchForToolStripLabel,
      searchForToolStripComboBox,
      searchInToolStripLabel,
      searchInToolStripComboBox,
      searchToolStripButton,
      clearSearchToolStripButton,
      toolStripSeparator11,
      columnsToolStripDropDownButton});
      tasksToolStrip.Location = new System.Drawing.Point(0, 0);
      tasksToolStrip.Name = "tasksToolStrip";
      tasksToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      tasksToolStrip.Size = new System.Drawing.Size(1500, 25);
      tasksToolStrip.TabIndex = 25;
      tasksToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(tasksToolStrip_ItemClicked);
      // 
      // newToolStripButton
      // 
      newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      newToolStripButton.Image = Properties.Resources.note_add;
      newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      newToolStripButton.Name = "newToolStripButton";
      newToolStripButton.Size = new System.Drawing.Size(23, 22);
      newToolStripButton.Tag = "AddTask";
      newToolStripButton.ToolTipText = "res_tasksControl_Tip_AddTask";
      // 
      // viewTaskToolStripButton
      // 
      viewTaskToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      viewTaskToolStripButton.Image = Properties.Resources.note_view;
      viewTaskToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      viewTaskToolStripButton.Name = "viewTaskToolStripButton";
      viewTaskToolStripButton.Size = new System.Drawing.Size(23, 22);
      viewTaskToolStripButton.Tag = "View";
      viewTaskToolStripButton.ToolTipText = "res_tasksControl_Tip_View";
      // 
      // editToolStripButton
      // 
      editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      editToolStripButton.Image = Properties.Resources.note_edit;
      editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      editToolStripButton.Name = "editToolStripButton";
      editToolStripButton.Size = new System.Drawing.Size(23, 22);
      editToolStripButton.Tag = "Edit";
      editToolStripButton.ToolTipText = "res_tasksControl_Tip_Edit";
      // 
      // editWorkflowToolStripButton
      // 
      editWorkflowToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      editWorkflowToolStripButton.Image = Properties.Resources.note_edit_gear;
      editWorkflowToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      editWorkflowToolStripButton.Name = "editWorkflowToolStripButton";
      editWorkflowToolStripButton.Size = new System.Drawing.Size(23, 22);
      editWorkflowToolStripButton.Tag = "EditWorkflow";
      editWorkflowToolStripButton.ToolTipText = "res_tasksControl_Tip_EditWorkflow";
      // 
      // deleteToolStripButton
      // 
      deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      deleteToolStripButton.Image = Properties.Resources.note_delete;
      deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      deleteToolStripButton.Name = "deleteToolStripButton";
      deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
      deleteToolStripButton.Tag = "Delete";
      deleteToolStripButton.ToolTipText = "res_tasksControl_Tip_Delete";
      // 
      // toolStripSeparator5
      // 
      toolStripSeparator5.Name = "toolStripSeparator5";
      toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
      // 
      // workflowToolStripDropDownButton
      // 
      workflowToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      workflowToolStripDropDownButton.Image = Properties.Resources.gears;
      workflowToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      workflowToolStripDropDownButton.Name = "workflowToolStripDropDownButton";
      workflowToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      workflowToolStripDropDownButton.ToolTipText = "res_tasksControl_Tip_Workflow";
      // 
      // toolStripSeparator7
      // 
      toolStripSeparator7.Name = "toolStripSeparator7";
      toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
      // 
      // viewsToolStripDropDownButton
      // 
      viewsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      saveViewToolStripMenuItem,
      saveViewToolStripSeparator});
      viewsToolStripDropDownButton.Image = Properties.Resources.telescope;
      viewsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      viewsToolStripDropDownButton.Name = "viewsToolStripDropDownButton";
      viewsToolStripDropDownButton.Size = new System.Drawing.Size(66, 22);
      viewsToolStripDropDownButton.Text = "Views";
      viewsToolStripDropDownButton.ToolTipText = "res_tasksControl_Views";
      // 
      // saveViewToolStripMenuItem
      // 
      saveViewToolStripMenuItem.Name = "saveViewToolStripMenuItem";
      saveViewToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
      saveViewToolStripMenuItem.Text = "res_tasksControl_Views_Save";
      saveViewToolStripMenuItem.Click += new EventHandler(saveViewToolStripMenuItem_Click);
      // 
      // saveViewToolStripSeparator
      // 
      saveViewToolStripSeparator.Name = "saveViewToolStripSeparator";
      saveViewToolStripSeparator.Size = new System.Drawing.Size(221, 6);
      // 
      // colorCodingToolStripDropDownButton
      // 
      colorCodingToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      colorCodingToolStripDropDownButton.Image = Properties.Resources.text_rich_colored;
      colorCodingToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      colorCodingToolStripDropDownButton.Name = "colorCodingToolStripDropDownButton";
      colorCodingToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      colorCodingToolStripDropDownButton.ToolTipText = "res_ColorCoding_Tooltip";
      // 
      // toolStripSeparator10
      // 
      toolStripSeparator10.Name = "toolStripSeparator10";
      toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
      // 
      // filtersToolStripDropDownButton
      // 
      filtersToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      filtersToolStripDropDownButton.Image = Properties.Resources.funnel;
      filtersToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      filtersToolStripDropDownButton.Name = "filtersToolStripDropDownButton";
      filtersToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      filtersToolStripDropDownButton.Tag = "EditFilters";
      filtersToolStripDropDownButton.ToolTipText = "res_tasksControl_Tip_Filter";
      // 
      // toggleFilterToolStripButton
      // 
      toggleFilterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toggleFilterToolStripButton.Image = Properties.Resources.funnel_preferences;
      toggleFilterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      toggleFilterToolStripButton.Name = "toggleFilterToolStripButton";
      toggleFilterToolStripButton.Size = new System.Drawing.Size(23, 22);
      toggleFilterToolStripButton.Tag = "FilterToggle";
      toggleFilterToolStripButton.ToolTipText = "res_tasksControl_Tip_ToggleFilter";
      // 
      // toggleArchivedToolStripButton
      // 
      toggleArchivedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toggleArchivedToolStripButton.Image = Properties.Resources.books_preferences;
      toggleArchivedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      toggleArchivedToolStripButton.Name = "toggleArchivedToolStripButton";
      toggleArchivedToolStripButton.Size = new System.Drawing.Size(23, 22);
      toggleArchivedToolStripButton.Tag = "ArchivedToggle";
      toggleArchivedToolStripButton.ToolTipText = "res_tasksControl_Tip_ToggleArchived";
      // 
      // filterCompletedToolStripButton
      // 
      filterCompletedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      filterCompletedToolStripButton.Image = Properties.Resources.TaskComplete;
      filterCompletedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      filterCompletedToolStripButton.Name = "filterCompletedToolStripButton";
      filterCompletedToolStripButton.Size = new System.Drawing.Size(23, 22);
      filterCompletedToolStripButton.Tag = "FilterCompleted";
      filterCompletedToolStripButton.ToolTipText = "res_tasksControl_Tip_ToggleCompleted";
      // 
      // groupToolStripDropDownButton
      // 
      groupToolStripDropDownButton.Image = Properties.Resources.branch;
      groupToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      groupToolStripDropDownButton.Name = "groupToolStripDropDownButton";
      groupToolStripDropDownButton.Size = new System.Drawing.Size(69, 22);
      groupToolStripDropDownButton.Text = "Group";
      groupToolStripDropDownButton.ToolTipText = "res_tasksControl_Tip_GroupBy";
      // 
      // sortToolStripDropDownButton
      // 
      sortToolStripDropDownButton.Image = Properties.Resources.sort_ascending;
      sortToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      sortToolStripDropDownButton.Name = "sortToolStripDropDownButton";
      sortToolStripDropDownButton.Size = new System.Drawing.Size(57, 22);
      sortToolStripDropDownButton.Text = "Sort";
      sortToolStripDropDownButton.ToolTipText = "res_tasksControl_Tip_Sort";
      // 
      // multiEditToolStripDropDownButton
      // 
      multiEditToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      multiEditToolStripDropDownButton.Image = Properties.Resources.preferences;
      multiEditToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      multiEditToolStripDropDownButton.Name = "multiEditToolStripDropDownButton";
      multiEditToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      multiEditToolStripDropDownButton.Text = "toolStripDropDownButton5";
      // 
      // toolStripSeparator8
      // 
      toolStripSeparator8.Name = "toolStripSeparator8";
      toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
      // 
      // printToolStripDropDownButton
      // 
      printToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      printToolStripDropDownButton.Image = Properties.Resources.note_view;
      printToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      printToolStripDropDownButton.Name = "printToolStripDropDownButton";
      printToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      printToolStripDropDownButton.Tag = "PrintPreview";
      printToolStripDropDownButton.ToolTipText = "res_tasksControl_Tip_Print";
      // 
      // exportToolStripButton
      // 
      exportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      exportToolStripButton.Image = Properties.Resources.export1;
      exportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      exportToolStripButton.Name = "exportToolStripButton";
      exportToolStripButton.Size = new System.Drawing.Size(23, 22);
      exportToolStripButton.Tag = "Export";
      exportToolStripButton.ToolTipText = "res_tasksControl_Tip_Export";
      // 
      // hyperlinksToolStripDropDownButton
      // 
      hyperlinksToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      hyperlinksToolStripDropDownButton.Image = Properties.Resources.console;
      hyperlinksToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      hyperlinksToolStripDropDownButton.Name = "hyperlinksToolStripDropDownButton";
      hyperlinksToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      hyperlinksToolStripDropDownButton.ToolTipText = "res_contextMenu_ExternalLinks";
      // 
      // refreshToolStripSplitButton
      // 
      refreshToolStripSplitButton.Image = Properties.Resources.data_refresh;
      refreshToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      refreshToolStripSplitButton.Name = "refreshToolStripSplitButton";
      refreshToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
      refreshToolStripSplitButton.Tag = "Refresh";
      refreshToolStripSplitButton.ToolTipText = "res_toolStrip_Tip_AutoRefresh";
      refreshToolStripSplitButton.ButtonClick += new EventHandler(refreshToolStripSplitButton_ButtonClick);
      // 
      // toolStripSeparator9
      // 
      toolStripSeparator9.Name = "toolStripSeparator9";
      toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
      // 
      // searchForToolStripLabel
      // 
      searchForToolStripLabel.Name = "searchForToolStripLabel";
      searchForToolStripLabel.Size = new System.Drawing.Size(110, 22);
      searchForToolStripLabel.Text = "res_searchForLiteral";
      // 
      // searchForToolStripComboBox
      // 
      searchForToolStripComboBox.Name = "searchForToolStripComboBox";
      searchForToolStripComboBox.Size = new System.Drawing.Size(121, 25);
      searchForToolStripComboBox.ToolTipText = "res_searchForComboToolTip";
      // 
      // searchInToolStripLabel
      // 
      searchInToolStripLabel.Name = "searchInToolStripLabel";
      searchInToolStripLabel.Size = new System.Drawing.Size(69, 22);
      searchInToolStripLabel.Text = "res_inLiteral";
      // 
      // searchInToolStripComboBox
      // 
      searchInToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      searchInToolStripComboBox.Name = "searchInToolStripComboBox";
      searchInToolStripComboBox.Size = new System.Drawing.Size(121, 25);
      searchInToolStripComboBox.ToolTipText = "res_searchFieldComboToolTip";
      // 
      // searchToolStripButton
      // 
      searchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      searchToolStripButton.Image = Properties.Resources.find;
      searchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      searchToolStripButton.Name = "searchToolStripButton";
      searchToolStripButton.Size = new System.Drawing.Size(23, 22);
      searchToolStripButton.Tag = "Search";
      searchToolStripButton.ToolTipText = "res_tasksControl_Tip_Search";
      // 
      // clearSearchToolStripButton
      // 
      clearSearchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      clearSearchToolStripButton.Image = Properties.Resources.find_clear;
      clearSearchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      clearSearchToolStripButton.Name = "clearSearchToolStripButton";
      clearSearchToolStripButton.Size = new System.Drawing.Size(23, 22);
      clearSearchToolStripButton.Tag = "SearchClear";
      clearSearchToolStripButton.ToolTipText = "res_tasksControl_Tip_ClearSearch";
      // 
      // toolStripSeparator11
      // 
      toolStripSeparator11.Name = "toolStripSeparator11";
      toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
      // 
      // columnsToolStripDropDownButton
      // 
      columnsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      columnsToolStripDropDownButton.Image = Properties.Resources.row_preferences;
      columnsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      columnsToolStripDropDownButton.Name = "columnsToolStripDropDownButton";
      columnsToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      columnsToolStripDropDownButton.Text = "res_toolTipEditColumns";
      // 
      // tasksListView
      // 
      tasksListView.AllowColumnReorder = true;
      tasksListView.CheckBoxes = true;
      tasksListView.ContextMenuStrip = tasksContextMenuStrip;
      tasksListView.Dock = System.Windows.Forms.DockStyle.Fill;
      tasksListView.DoubleClickDoesCheck = false;
      tasksListView.FullRowSelect = true;
      tasksListView.GridLines = true;
      tasksListView.HideSelection = false;
      tasksListView.Location = new System.Drawing.Point(0, 0);
      tasksListView.Name = "tasksListView";
      tasksListView.Size = new System.Drawing.Size(1500, 459);
      tasksListView.TabIndex = 4;
      tasksListView.UseCompatibleStateImageBehavior = false;
      tasksListView.View = System.Windows.Forms.View.Details;
      tasksListView.ItemChecked += new ItemCheckedEventHandler(tasksListView_ItemChecked);
      tasksListView.SelectedIndexChanged += new EventHandler(tasksListView_SelectedIndexChanged);
      tasksListView.KeyDown += new KeyEventHandler(tasksListView_KeyDown);
      // 
      // mainSplitContainer
      // 
      mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      mainSplitContainer.Location = new System.Drawing.Point(0, 25);
      mainSplitContainer.Name = "mainSplitContainer";
      mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      mainSplitContainer.Panel1.Controls.Add(tasksListView);
      // 
      // mainSplitContainer.Panel2
      // 
      mainSplitContainer.Panel2.Controls.Add(taskDetailsGroupBox);
      mainSplitContainer.Size = new System.Drawing.Size(1500, 617);
      mainSplitContainer.SplitterDistance = 459;
      mainSplitContainer.TabIndex = 7;
      // 
      // TasksControl
      // 
      Controls.Add(mainSplitContainer);
      Controls.Add(tasksStatusBar);
      Controls.Add(tasksToolStrip);
      Name = "TasksControl";
      Size = new System.Drawing.Size(1500, 664);
      tasksContextMenuStrip.ResumeLayout(false);
      taskDetailsGroupBox.ResumeLayout(false);
      tasksTabControl.ResumeLayout(false);
      taskDescriptionTabPage.ResumeLayout(false);
      taskNotesTabPage.ResumeLayout(false);
      taskAttachmentsTabPage.ResumeLayout(false);
      tasksNotificationsTabPage.ResumeLayout(false);
      tasksRelatedItemsPage.ResumeLayout(false);
      tasksWorkLogTabPage.ResumeLayout(false);
      taskSCMTabPage.ResumeLayout(false);
      taskEmailTabPage.ResumeLayout(false);
      taskHistoryTabPage.ResumeLayout(false);
      taskAlertsTabPage.ResumeLayout(false);
      taskCommentsTabPage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)tasksStatusBarPanel).EndInit();
      tasksToolStrip.ResumeLayout(false);
      tasksToolStrip.PerformLayout();
      mainSplitContainer.Panel1.ResumeLayout(false);
      mainSplitContainer.Panel2.ResumeLayout(false);
      mainSplitContainer.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();

    }

#endregion

    /// <summary>
    /// Kinds of bulk edit. The integer values are given explicitly, 0 to 9, so each kind keeps its
    /// number regardless of member order.
    /// </summary>
    private enum MultiEditType {
      Project = 0,
      Priority = 1,
      Category = 2,
      AssignedTo = 3,
      ReportedBy = 4,
      Status = 5,
      Visible = 6,
      Archived = 7,
      Completed = 8,
      CustomField = 9,
    }
  }
}
