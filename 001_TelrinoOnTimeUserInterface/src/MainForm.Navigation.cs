/*
 * Routes the main window's navigation to the per-tab list controls, using the user's stored
 * selected tab as the switch key: shortcuts, tab switching, go-to-item, the mini dashboard, the
 * auto-refresh timer and the dashboard and planning-board windows. Most helpers read
 * _currentUser.Settings.SelectedMainTab, which axoTabStrip_SelectingTabPage writes, and forward
 * the call to the matching control. VisibleMainTabs is kept in step with the tab strip's visible
 * pages and their order, and every SwitchTo method checks it before selecting a tab. The email
 * tab's datasets are owned and disposed here, then handed to emailsControl.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Dashboard;
using Telrino.OnTime.PlanningBoard;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;

namespace Telrino.OnTime.UserInterface
{
  public sealed partial class MainForm : Form
  {
    /// <summary>
    /// Returns false only when an item tab's control reports LockFailedValidation after a forced
    /// VerifyItemTabLeave(true), so the caller can cancel leaving that tab. The Projects tab is
    /// verified but can never block, and any other tab, or a control not yet created, returns true.
    /// </summary>
    private bool VerifyLeave(MainTabs currentTab)
    {
      switch(currentTab)
      {
        case MainTabs.Defects:
          if (defectsControl != null)
          {
            defectsControl.VerifyItemTabLeave(true);
            if (defectsControl.LockFailedValidation)
              return false;
          }
          break;
        case MainTabs.Features:
          if (featuresControl != null)
          {
            featuresControl.VerifyItemTabLeave(true);
            if (featuresControl.LockFailedValidation)
              return false;
          }
          break;
        case MainTabs.Incidents:
          if (incidentsControl != null)
          {
            incidentsControl.VerifyItemTabLeave(true);
            if (incidentsControl.LockFailedValidation)
              return false;
          }
          break;
        case MainTabs.Projects:
          if (projectsControl != null)
            projectsControl.VerifyItemLeave();
          break;
        case MainTabs.Tasks:
          if (this.tasksControl != null)
          {
            tasksControl.VerifyItemTabLeave(true);
            if (tasksControl.LockFailedValidation)
              return false;
          }
          break;
      }
      return true;
    }

    /// <summary>
    /// The Enabled state of each New menu item gates the shortcut, so Ctrl+N never adds an item the
    /// menu would not allow. Tabs without a New item, such as Projects, ignore it.
    /// </summary>
    private void NewItem()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          if (newDefectToolStripMenuItem.Enabled)
            AddDefect();
          break;

        case MainTabs.Features:
          if (newFeatureToolStripMenuItem.Enabled)
            AddFeature();
          break;

        case MainTabs.Tasks:
          if (newTaskToolStripMenuItem.Enabled)
            AddTask();
          break;

        case MainTabs.Incidents:
          if (newIncidentToolStripMenuItem.Enabled)
            AddIncident();
          break;
      }
    }
    /// <summary>
    /// Like ToggleFilter, JumpToFilter and JumpToWorkflowStep, this forwards only for the four item
    /// tabs and does nothing on any other tab.
    /// </summary>
    private void JumpToSearchBox()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          defectsControl.JumpToSearchBox();
          break;
        case MainTabs.Features:
          featuresControl.JumpToSearchBox();
          break;
        case MainTabs.Tasks:
          tasksControl.JumpToSearchBox();
          break;
        case MainTabs.Incidents:
          incidentsControl.JumpToSearchBox();
          break;
      }
    }

    private void ToggleFilter()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          defectsControl.ToggleFilter();
          break;
        case MainTabs.Features:
          featuresControl.ToggleFilter();
          break;
        case MainTabs.Tasks:
          tasksControl.ToggleFilter();
          break;
        case MainTabs.Incidents:
          incidentsControl.ToggleFilter();
          break;
      }
    }
    private void JumpToFilter()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          defectsControl.JumpToFilter();
          break;
        case MainTabs.Features:
          featuresControl.JumpToFilter();
          break;
        case MainTabs.Tasks:
          tasksControl.JumpToFilter();
          break;
        case MainTabs.Incidents:
          incidentsControl.JumpToFilter();
          break;
      }
    }
    private void GotoSpecificItem()
    {
      // The early return means the switch below always assigns theControl, so the dereference
      // after it cannot meet null.
      if (_currentUser.Settings.SelectedMainTab != MainTabs.Defects &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Features &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Incidents &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Tasks)
        return;

      BaseItemControl theControl = null;
      string firstColumn = string.Empty;
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          theControl = defectsControl;
          firstColumn = "DefectId";
          break;
        case MainTabs.Features:
          theControl = featuresControl;
          firstColumn = "FeatureId";
          break;
        case MainTabs.Incidents:
          theControl = incidentsControl;
          firstColumn = "IncidentNumber";
          break;
        case MainTabs.Tasks:
          theControl = tasksControl;
          firstColumn = "TaskId";
          break;
      }
      
      // Finds the display label of the id column in the control's field metadata. For the Defects
      // tab it selects rows where TableFieldName='DefectId' and takes FieldLabel from the first
      // match, or an empty label if none match.
      var fieldRows = theControl.FieldsDS.Tables[0].Select(string.Format("TableFieldName='{0}'", firstColumn));
      var itemIdLabel = (fieldRows.Length > 0) ? fieldRows[0]["FieldLabel"].ToString() : string.Empty;
      string itemId;
      // The label is put into the localized prompt through the {ITEMIDLABEL} placeholder. Cancel
      // ends the command quietly, while an id that SelectItemById cannot find shows the error box.
      if (UIUtils.InputBox(_rm.GetString("gotoItem_Title"), String.Empty, _rm.GetString("gotoItem_Label").Replace("{ITEMIDLABEL}", itemIdLabel), String.Empty, out itemId, "res_ok_Button", "res_cancel_Button", 0) == DialogResult.Cancel)
        return;
      if(!theControl.SelectItemById(itemId, firstColumn))
      {
        MessageBox.Show(_rm.GetString("gotoItem_ErrorMessage"), _rm.GetString("gotoItem_ErrorHeader"), MessageBoxButtons.OK);
      }
    }
    private void JumpToWorkflowStep()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.Defects:
          defectsControl.ShowWorkflowDropDown();
          break;
        case MainTabs.Features:
          featuresControl.ShowWorkflowDropDown();
          break;
        case MainTabs.Tasks:
          tasksControl.ShowWorkflowDropDown();
          break;
        case MainTabs.Incidents:
          incidentsControl.ShowWorkflowDropDown();
          break;
      }
    }

    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
      // Keystrokes are left alone while a text-entry control has focus, so typing a capital D in a
      // text box does not fire the Shift+D tab switch.
      Control focusedControl = UIUtils.GetFocusedControl(Controls);
      if (focusedControl != null)
      {
        if (focusedControl is ComboBox || focusedControl is TextBox || focusedControl is ListBox || focusedControl is AxoPlainTextBox)
          return;
      }

      // Ctrl+Shift is tested before Ctrl alone, and each branch returns even on an unmatched key.
      // So Ctrl+Shift+N does nothing instead of reaching NewItem, and the Shift shortcuts run only
      // without Ctrl. Alt is never examined.
      if (e.Control && e.Shift)
      {
        switch (e.KeyCode)
        {
          case Keys.T:
            ToggleFilter();
            return;
          case Keys.F:
            JumpToFilter();
            return;
          case Keys.W:
            JumpToWorkflowStep();
            return;
        }
        return;
      }

      if (e.Control)
      {
        switch (e.KeyCode)
        {
          case Keys.N:
            NewItem();
            return;
          case Keys.S:
            JumpToSearchBox();
            return;
          case Keys.G:
            GotoSpecificItem();
            return;
        }
        return;
      }

      if (e.Shift)
      {
        switch (e.KeyCode)
        {
          case Keys.D:
            SwitchToDefect();
            return;
          case Keys.F:
            SwitchToFeature();
            return;
          case Keys.I:
            SwitchToIncident();
            return;
          case Keys.P:
            SwitchToProject();
            return;
          case Keys.A:
            SwitchToAuditTrail();
            return;
          case Keys.E:
            SwitchToEmail();
            return;
          case Keys.T:
            SwitchToTask();
            return;
          case Keys.W:
            SwitchToWorklog();
            return;
        }

        return;
      }
    }
    /// <summary>
    /// The feature permission check comes first. A form that is still created and not disposed is
    /// reused and brought forward, so repeated calls keep one window.
    /// </summary>
    private void RunUserDashboard()
    {
      if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.UserDashboard))
        return;
      if (_userDashboardForm != null && _userDashboardForm.Created && !_userDashboardForm.Disposing && !_userDashboardForm.IsDisposed)
      {
        _userDashboardForm.BringToFront();
        return;
      }
      _userDashboardForm = new UserDashboardForm();
      _userDashboardForm.CurrentUser = _currentUser;
      _userDashboardForm.Show();
    }
    private void RunDashboard()
    {
      // Search-only activation keys are refused before any window is created or reused.
      if (_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.SearchOnly)
      {
        MessageBox.Show(_rm.GetString("permissionDeniedMessage"), _rm.GetString("permissionDenied"));
        return;
      }

      // A live dashboard is only brought forward. The selected project is passed only when the
      // form is created, so a reused form keeps the project it opened with.
      if (_dashboardForm != null && _dashboardForm.Created && !_dashboardForm.Disposing && !_dashboardForm.IsDisposed)
      {
        _dashboardForm.BringToFront();
        return;
      }
      _dashboardForm                = new DashboardForm();
      _dashboardForm.CurrentUser    = _currentUser;
      _dashboardForm.CurrentProject = _currentUser.Settings.UserView.SelectedProjectId;
      _dashboardForm.Show();
    }

    private void RefreshDashboardMini()
    {
      try
      {
        // The panel is hidden when there is no user or _gs, when the setting is off, or on the
        // Projects, AuditTrail, Worklogs and Emails tabs. The refresh calls from those tabs
        // therefore only hide it.
        if (_currentUser == null || _gs == null || !_currentUser.Settings.MiniDashboardVisible || _currentUser.Settings.SelectedMainTab == MainTabs.Projects || _currentUser.Settings.SelectedMainTab == MainTabs.AuditTrail || _currentUser.Settings.SelectedMainTab == MainTabs.Worklogs || _currentUser.Settings.SelectedMainTab == MainTabs.Emails)
        {
          this.dashboardMiniPanel.Visible = false;
        }
        else
        {
          this.dashboardMiniControl.Height       = _currentUser.Settings.WindowSettings.MainWindow.MiniDashboardHeight;
          this.dashboardMiniPanel.Visible        = true;
          this.dashboardMiniControl.RefreshDashboard();
        }
      }
      finally
      {
        // Runs in finally so the splitter always matches the panel's visibility, even if
        // RefreshDashboard throws after the panel was made visible.
        this.dashboardMiniSplitter.Visible = this.dashboardMiniPanel.Visible;
      }
    }

    private void ToggleDashboardMini()
    {
      // The setting is flipped first, then the toolbar check is synced to it, and only then is the
      // panel refreshed. Both the button and the control's own close event go through this toggle.
      _currentUser.Settings.MiniDashboardVisible = !_currentUser.Settings.MiniDashboardVisible;
      this.dashboardMiniToolStripButton.Checked       = _currentUser.Settings.MiniDashboardVisible;
      this.RefreshDashboardMini();
    }

    private void dashboardMiniControl_DashboardMiniControlClosing(object sender, EventArgs e)
    {
      this.ToggleDashboardMini();
    }

    /// <summary>
    /// Unlike VerifyLeave, this calls VerifyItemTabLeave without the forced flag and ignores
    /// LockFailedValidation, so it never aborts. It skips controls that were never created.
    /// </summary>
    private void VerifyLeaveAll()
    {
      if (defectsControl != null)
        defectsControl.VerifyItemTabLeave();

      if (featuresControl != null)
        featuresControl.VerifyItemTabLeave();

      if (tasksControl != null)
        tasksControl.VerifyItemTabLeave();

      if (incidentsControl != null)
        incidentsControl.VerifyItemTabLeave();

      if (projectsControl != null)
        projectsControl.VerifyItemLeave();
    }
    private void RefreshAll()
    {
      // Refreshes the tabs with true before rebuilding the main menu, so the menu is built after
      // the tabs are refreshed.
      this.RefreshTabs(true);
      this.RefreshMainMenu();
    }
    private void VerifyLeaveAndRefreshAll()
    {
      VerifyLeaveAll();
      RefreshAll();
    }

    private void ResetAllDatasets()
    {
      ResetDefectsDataSet();
      ResetFeaturesDataSet();
      ResetTasksDataSet();
      ResetIncidentsDataSet();
    }
    /// <summary>
    /// The timer is stopped first, so a non-positive AutoRefresh leaves it off. Otherwise the
    /// elapsed-time baseline is reset to now before the timer is restarted.
    /// </summary>
    private void SetUpTimer()
    {
      refreshTimer.Enabled = false;
      if(_currentUser.Settings.WindowSettings.AutoRefresh <= 0)
        return;

      _lastRefreshTick = System.Environment.TickCount;
      refreshTimer.Enabled = true;
    }

    /// <summary>
    /// When the auto-refresh setting changes, each tab's refresh menu is reset and the timer is
    /// restarted with a fresh baseline.
    /// </summary>
    private void mainTabControl_AutoRefresh_Changed(object sender, EventArgs e)
    {
      defectsControl.ResetRefreshToolStripMenu();
      featuresControl.ResetRefreshToolStripMenu();
      tasksControl.ResetRefreshToolStripMenu();
      incidentsControl.ResetRefreshToolStripMenu();
      workLogsControl.ResetRefreshToolStripMenu();
      emailsControl.ResetRefreshToolStripMenu();
      SetUpTimer();
    }
    private void refreshTimer_Tick(object sender, EventArgs e)
    {
      // The timer is disabled while the tick runs, so a slow refresh cannot let ticks overlap. It
      // is re-enabled at the end unless auto-refresh is zero.
      refreshTimer.Enabled = false;

      if(_currentUser.Settings.WindowSettings.AutoRefresh == 0) 
        return;

      // Elapsed milliseconds are converted to whole minutes, rounded up. For example, 61000 ms
      // gives 1.0167, which rounds to 2, so with AutoRefresh set to 2 the refresh fires after just
      // over one minute. The precision also depends on the timer's interval.
      int elapsedTime = (int) Math.Ceiling( (System.Environment.TickCount - _lastRefreshTick)/60000.0f ) ;

      if(elapsedTime >= _currentUser.Settings.WindowSettings.AutoRefresh)
      {
        AutoRefreshSelectedTab();
        // The baseline is reset only after a refresh, so shorter ticks keep adding up towards the
        // threshold.
        _lastRefreshTick = System.Environment.TickCount;
      }

      refreshTimer.Enabled = true;
    }
 
    /// <summary>
    /// Only the four item tabs are auto-refreshed. Projects, worklogs, emails and the audit trail
    /// are skipped even though GetSelectedTabControl can return their controls.
    /// </summary>
    private void AutoRefreshSelectedTab()
    {
      if (_currentUser.Settings.SelectedMainTab != MainTabs.Defects &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Features &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Incidents &&
          _currentUser.Settings.SelectedMainTab != MainTabs.Tasks)
        return;

      var control = GetSelectedTabControl();
      if (control == null)
        return;

      control.ToolStripRefresh();
    }

    private void PlanningBoardWindow_Closing(object sender, CancelEventArgs e)
    {
      // Unhooking the handler and nulling the field makes the next RunPlanningBoard build a new
      // window instead of activating the closed one.
      _planningBoardWindow.Closing -= planningBoardWindowCloseHandler;
      _planningBoardWindow          = null;

      // Collects, waits for pending finalizers, then collects again, so objects released by those
      // finalizers are also reclaimed.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    private void RunPlanningBoard()
    {
      if (_planningBoardWindow == null)
      {
        _planningBoardWindow        = new PlanningBoardWindow();
          // A saved size of zero means nothing was stored, so the window falls back to 980 by 600.
          _planningBoardWindow.Width  = (_currentUser.Settings.PlanningBoardSettings.SizeWidth == 0) ? 980 : _currentUser.Settings.PlanningBoardSettings.SizeWidth;
        _planningBoardWindow.Height = (_currentUser.Settings.PlanningBoardSettings.SizeHeight == 0) ? 600 : _currentUser.Settings.PlanningBoardSettings.SizeHeight;
          _planningBoardWindow.WindowState  = _currentUser.Settings.PlanningBoardSettings.IsMaximized ? System.Windows.WindowState.Maximized : System.Windows.WindowState.Normal;

        var location    = new Point(_currentUser.Settings.PlanningBoardSettings.LocationX, _currentUser.Settings.PlanningBoardSettings.LocationY);
        var foundScreen = Screen.FromPoint(location);
        // The saved position is used only if it lies on an actual screen and is not the 0,0
        // default. Otherwise the window is centred on screen.
        if ((foundScreen != null) && foundScreen.Bounds.Contains(location) && ((location.X != 0) || (location.Y != 0)))
        {
          _planningBoardWindow.Left = _currentUser.Settings.PlanningBoardSettings.LocationX;
          _planningBoardWindow.Top  = _currentUser.Settings.PlanningBoardSettings.LocationY;
          _planningBoardWindow.WindowStartupLocation = WindowStartupLocation.Manual;
        }
        else
          _planningBoardWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

        _planningBoardWindow.Closing += planningBoardWindowCloseHandler;
        // Lets the WPF window receive keyboard input correctly while it runs modeless beside the
        // Windows Forms message loop. This is also set again before reactivating an existing
        // window.
        ElementHost.EnableModelessKeyboardInterop(_planningBoardWindow);
        _planningBoardWindow.Show();
      }
      else
      {
        ElementHost.EnableModelessKeyboardInterop(_planningBoardWindow);
        _planningBoardWindow.Activate();
      }
    }

    private void axoTabStrip_SelectedTabPageChanged(object sender, AxoCustomTabEventArgs e)
    {
      // Tab changes made while the tabs are being rebuilt or the form is loading are ignored, so
      // they do not trigger a nested refresh of tabs and menu.
      if (_tabsRefreshing || _formLoading)
        return;

      RefreshTabs();
      RefreshMainMenu();
    }

    private void axoTabStrip_SelectingTabPage(object sender, AxoCustomTabEventArgs e)
    {
      // Each tab page's Tag holds its MainTabs value. Storing it here gives every dispatcher in
      // this class the tab being selected.
      _currentUser.Settings.SelectedMainTab = (MainTabs) e.TabPage.Tag;
    }

    private void axoTabStrip_TabPageVisibleChanged(object sender, AxoCustomTabEventArgs e)
    {
      // Showing a tab adds it to VisibleMainTabs only once and resets an item tab's dataset, so
      // its data is fetched fresh. Hiding it removes it from the list.
      var tag = (MainTabs) e.TabPage.Tag;
      if (e.TabPage.IsVisible)
      {
        if (!_currentUser.Settings.VisibleMainTabs.Contains(tag))
          _currentUser.Settings.VisibleMainTabs.Add(tag);

        switch (tag)
        {
          case MainTabs.Defects:
            this.ResetDefectsDataSet();
            break;
          case MainTabs.Features:
            this.ResetFeaturesDataSet();
            break;
          case MainTabs.Incidents:
            this.ResetIncidentsDataSet();
            break;
          case MainTabs.Tasks:
            this.ResetTasksDataSet();
            break;
        }
      }
      else
        _currentUser.Settings.VisibleMainTabs.Remove(tag);
    }

    private void axoTabStrip_TabPageMoved(object sender, TabPageMovedEventArgs e)
    {
      // VisibleMainTabs mirrors the tab order, so the entry is moved by value. Moving index 0 to 2
      // in [Defects, Features, Tasks] removes Defects, giving [Features, Tasks], then inserts it
      // at 2, giving [Features, Tasks, Defects].
      var oldItem = _currentUser.Settings.VisibleMainTabs[e.OldIndex];
      _currentUser.Settings.VisibleMainTabs.Remove(oldItem);
      _currentUser.Settings.VisibleMainTabs.Insert(e.NewIndex, oldItem);
    }

    private void SelectTabByTag(MainTabs mainTab)
    {
      // The tab strip looks tabs up by integer tag, so the enum is cast to match the Tag values.
      axoTabStrip.SelectedTabPageTag = (int) mainTab;
    }

    private void SwitchToDefect()
    {
      this.SwitchToDefect(null);
    }
    /// <summary>
    /// A hidden tab is never selected. When an item is given, its dataset is reset and its id is
    /// stored in _selectedDefectId before switching, and the parameterless overload only switches.
    /// The Feature, Task and Incident overloads follow the same pattern.
    /// </summary>
    private void SwitchToDefect(Defect defect)
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Defects))
        return;

      if (defect != null)
      {
        ResetDefectsDataSet();
        _selectedDefectId = defect.DefectId;
      }
      this.SelectTabByTag(MainTabs.Defects);
    }

    private void SwitchToFeature()
    {
      this.SwitchToFeature(null);
    }
    private void SwitchToFeature(Feature feature)
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Features))
        return;

      if (feature != null)
      {
        ResetFeaturesDataSet();
        _selectedFeatureId = feature.FeatureId;
      }
      this.SelectTabByTag(MainTabs.Features);
    }

    private void SwitchToTask()
    {
      this.SwitchToTask(null);
    }
    private void SwitchToTask(Task task)
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Tasks))
        return;
      if (task != null)
      {
        ResetTasksDataSet();
        _selectedTaskId = task.TaskId;
      }
      this.SelectTabByTag(MainTabs.Tasks);
    }

    private void SwitchToIncident()
    {
      this.SwitchToIncident(null);
    }
    private void SwitchToIncident(Incident incident)
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Incidents))
        return;

      if (incident != null)
      {
        ResetIncidentsDataSet();
        _selectedIncidentId = incident.IncidentId;
      }
      this.SelectTabByTag(MainTabs.Incidents);
    }

    private void SwitchToProject()
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Projects))
        return;
      this.SelectTabByTag(MainTabs.Projects);
    }
    private void SwitchToWorklog()
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Worklogs))
        return;
      this.SelectTabByTag(MainTabs.Worklogs);
    }
    private void SwitchToAuditTrail()
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.AuditTrail))
        return;
      this.SelectTabByTag(MainTabs.AuditTrail);
    }

    private void SwitchToEmail()
    {
      if (!_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Emails))
        return;
      this.SelectTabByTag(MainTabs.Emails);
    }

    /// <summary>
    /// Maps the selected tab to its control, returning null for any value outside the listed tabs.
    /// </summary>
    private Telrino.OnTime.UserInterface.OnTimeUtils.MainTabControl GetSelectedTabControl()
    {
      switch (_currentUser.Settings.SelectedMainTab)
      {
        case MainTabs.AuditTrail :
          return mainAuditTrailControl;

        case MainTabs.Defects :
          return defectsControl;

        case MainTabs.Emails :
          return emailsControl;

        case MainTabs.Features :
          return featuresControl;

        case MainTabs.Incidents :
          return incidentsControl;

        case MainTabs.Projects:
          return projectsControl;

        case MainTabs.Tasks :
          return tasksControl;

        case MainTabs.Worklogs :
          return workLogsControl;

        default:
          return null;
      }
    }

    /// <summary>
    /// Refreshes only when the Projects tab exists and is visible. The mini dashboard refresh
    /// happens only when Projects is selected, where it hides the panel.
    /// </summary>
    private void RefreshProjectsTab(bool hitDatabase)
    {
      if (projectsControl != null && _currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Projects))
      {
        projectsControl.RefreshControl(hitDatabase);
        if (_currentUser.Settings.SelectedMainTab == MainTabs.Projects)
        {
          this.RefreshDashboardMini();
        }
      }
    }
    private void RefreshWorkLogsTab()
    {
      if (workLogsControl != null && _currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Worklogs))
      {
        // A visible but unselected worklog tab is not reloaded, so its list is refreshed only
        // while it is showing.
        if (_currentUser.Settings.SelectedMainTab != MainTabs.Worklogs)
          return;

        workLogsControl.RefreshWorkLogsList();
        RefreshDashboardMini();
      }
    }

    private void RefreshEmailListView()
    {
      this.RefreshEmailListView(false);
    }

    private void RefreshEmailListView(bool hitDatabase)
    {
      if (_currentUser.Settings.SelectedMainTab == MainTabs.Emails)
      {
        // Without hitDatabase, an already loaded email list is not refetched, and only the mini
        // dashboard is refreshed, which hides it on this tab.
        if (hitDatabase || (_emailsDataSet == null))
          this.emailsControl.RefreshEmailsList(hitDatabase);
        RefreshDashboardMini();
      }
      else
      {
        //This is needed to invalidate the datasets when the user changes projects
        //When hitDatabase is not true, the refresh is called when the view changes
        //In this case we should refetch when the user actually swithces TO the email page
        if (hitDatabase)
          this.ResetEmailsDataSet();
      }
    }

    private void ResetEmailsDataSet()
    {
      // The control's references are cleared before the datasets are disposed, so it does not keep
      // disposed objects. Each field is nulled, so RefreshEmailListView sees the need to reload.
      this.emailsControl.EmailsCountDataSet = null;
      this.emailsControl.EmailsDataSet      = null;

      if (this._emailsDataSet != null)
      {
        this._emailsDataSet.Dispose();
        this._emailsDataSet = null;
      }
      if (this._emailsCountDataSet != null)
      {
        this._emailsCountDataSet.Dispose();
        this._emailsCountDataSet = null;
      }

      if (this.emailsControl != null)
      {
        // Refreshes the email toolbar with true after the datasets are cleared.
        emailsControl.RefreshToolbar(true);
      }
    }

    private void RefreshEmailsDataSet()
    {
      PageIdType pageIdType = PageIdType.Unknown;
      // The folder view chooses the email page type. A public folder with customer id 0 maps to
      // project folders, any other customer id maps to customer folders, and an unmatched view
      // stays Unknown.
      switch (_currentUser.Settings.UserView.SelectedTreeViewTab)
      {
        case UserSettings.TreeViewTabs.CustomViews:
          pageIdType = PageIdType.MyEmails;
          break;

        case UserSettings.TreeViewTabs.PublicFolders:
          pageIdType = (_currentUser.Settings.UserView.SelectedCustomerId == 0) ?
            PageIdType.PublicProjectFolders : PageIdType.PublicCustomerFolders;
          break;

        case UserSettings.TreeViewTabs.PrivateFolders:
          pageIdType = PageIdType.PrivateFolders;
          break;
      }

      // The previous datasets are disposed before being replaced, and the count and the page are
      // both fetched for the same page type.
      if (_emailsDataSet != null)
        _emailsDataSet.Dispose();
      if (_emailsCountDataSet != null)
        _emailsCountDataSet.Dispose();

      var tempEmailMessages = new EmailMessages();
      _emailsCountDataSet = tempEmailMessages.GetTotalEmailMessagesCount(pageIdType, _currentUser);
      _emailsDataSet = tempEmailMessages.GetPage(pageIdType, 0, 0, _currentUser);

      // Passes the new count and page to emailsControl. These fields keep ownership, so
      // ResetEmailsDataSet and this method dispose them.
      this.emailsControl.EmailsCountDataSet = _emailsCountDataSet;
      this.emailsControl.EmailsDataSet      = _emailsDataSet;
    }
  }
}
