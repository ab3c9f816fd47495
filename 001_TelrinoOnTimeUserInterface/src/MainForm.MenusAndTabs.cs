/*
 * Implements the main window's entry points for management tools, the building and refreshing of
 * the main and tree-view tab strips, the report menus, and the menu and toolbar click handlers.
 * Tab building and refreshing read the same shared state: the current user's settings and
 * permissions, the global tab settings in _gs, the resource strings in _rm, and the
 * _tabsRefreshing flag. LoadTabs fills the user's VisibleMainTabs list, and each Refresh*Tab
 * method skips any tab missing from that list. Report menus are rebuilt from one query of the
 * user's report shortcuts. Each resulting menu item carries its shortcut id in Tag, which
 * printReportMenu_Click reads back to run the report.
 */
#region Using Statements
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Reports.Designer;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using Microsoft.Win32;
#endregion

namespace Telrino.OnTime.UserInterface
{
	public sealed partial class MainForm : Form
	{
		#region Management Console

		/// <summary>
		/// Passes the activation key _ak, which the other console calls here do not need.
		/// </summary>
		private void ManageEmailTemplates()
		{
			ManagementConsole.ManageEmailTemplates(_ak);
		}

		private void ManageResponseTemplates()
		{
			ManagementConsole.ManageResponseTemplates();
		}

		private void ManageSystemOptions()
		{
			ManagementConsole.ManageSystemOptions();
		}

		private void ArchiveData()
		{
			ManagementConsole.ArchiveData();
		}

		private void Import(TemplateTypes importType)
		{
			ManagementConsole.Import(importType);
		}

		/// <summary>
		/// Keeps a single reports-management window: an existing live one is restored from
		/// minimized and brought forward, otherwise a new one is created and wired up. Does nothing
		/// until a user is logged in.
		/// </summary>
		private void ManageReports()
		{
			if(_currentUser == null)
				return;

			// A non-null reference whose form is not created, is disposing or is already disposed
			// cannot be reused, so that case falls through to building a new window.
			if(_manageReports != null && _manageReports.Created && !_manageReports.Disposing && !_manageReports.IsDisposed)
			{
				if(_manageReports.WindowState == FormWindowState.Minimized)
				{
					_manageReports.WindowState = FormWindowState.Normal;
				}
				_manageReports.BringToFront();
			}
			else
			{
				_manageReports = new ManageReports();
				// Both handlers below capture this same ReportShortcuts instance.
				var reportShortcuts = new ReportShortcuts();
				// After any report edit, the shortcut cache is reset and the reports menus and
				// main menu are rebuilt, so new or renamed reports show up without reopening the
				// window.
				_manageReports.ReportsChanged +=
					delegate
					{
						reportShortcuts.ResetCache();
						RefreshReportsMenu();
						RefreshMainMenuOnLoad();
					};
				// Clearing the field on close makes the next ManageReports call create a fresh
				// window instead of touching a closed one. The menus are then rebuilt once more.
				_manageReports.Closed +=
					delegate
					{
						_manageReports = null;
						reportShortcuts.ResetCache();
						RefreshReportsMenu();
						RefreshMainMenuOnLoad();
					};
				_manageReports.Show();
			}
		}

	    /// <summary>
	    /// Switches the application to another database. A permission check comes first. Settings
	    /// are saved before the dialog, because the form later closes with _saveSettingsOnClose
	    /// false and will not save them again.
	    /// </summary>
	    private void ManageDatabase()
		{
			if(!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Feature_ChangeDatabase))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			SaveUserSettings();

			var oldConString = _settings.ConString;
			string configPath = Utils.GetConfigPath();
			var db = new OnTimeDatabase(_settings.ConString);
			var lockManager = new LockManager();

			using(var dbController = new DatabaseConnectionForm())
			{
				dbController.SettingsPath = configPath;
				dbController.AskToCreateUser = false;
				// Cancel leaves the connection, lock and caches untouched. Any other dialog result
				// goes on to the switch.
				if(dbController.ShowDialog() == DialogResult.Cancel)
					return;

				// Publishes the dialog's settings in the current AppDomain under the key
				// "AppSettings" while the dialog is still undisposed.
				AppDomain.CurrentDomain.SetData("AppSettings", dbController.Settings);
			}

			// Releases this user's session lock before the caches are reset and the form closes.
			lockManager.ReleaseLock(_currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId);

			// All caches, global settings and audit-trail datasets are cleared, so no data loaded
			// from the previous database survives the switch.
			Cache.ResetAll();
			GlobalSettings.ResetCache();
			ResetAuditTrailsDataSet();
			db.ConnectionString = _settings.ConString;

			// The restart flag is set before Close so that the closing form can be told apart from
			// a normal exit.
			OnTimeApplication.RestartForm = true;
			_saveSettingsOnClose = false;
			Close();
		}

		/// <summary>
		/// The audit trail control may not exist, so the reset is skipped when it is null.
		/// </summary>
		private void ResetAuditTrailsDataSet()
		{
			if(mainAuditTrailControl != null)
			{
				mainAuditTrailControl.ResetDatasets();
			}
		}

		#endregion

		#region Refresh

		/// <summary>
		/// The project filters are cleared whenever the audit trails tab is visible. The list
		/// itself is reloaded, along with the mini dashboard, only when that tab is the selected
		/// one.
		/// </summary>
		private void RefreshAuditTrailsTab()
		{
			if(mainAuditTrailControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.AuditTrails))
				return;

			AuditTrailsControl.DefectProjectFilter = string.Empty;
			AuditTrailsControl.FeatureProjectFilter = string.Empty;
			AuditTrailsControl.TaskProjectFilter = string.Empty;
			AuditTrailsControl.IncidentProjectFilter = string.Empty;

			if(_currentUser.Settings.SelectedMainTab != MainTabs.AuditTrails)
				return;

			mainAuditTrailControl.RefreshAuditTrailsList();
			RefreshDashboardMini();
		}

		/// <summary>
		/// Refreshes the source-control link tab on each item control that exists. Controls that
		/// are null are skipped.
		/// </summary>
		private void RefreshScmControls()
		{
			if(defectsControl != null)
				defectsControl.RefreshItemSCMLinkTab();
			if(featuresControl != null)
				featuresControl.RefreshItemSCMLinkTab();
			if(tasksControl != null)
				tasksControl.RefreshItemSCMLinkTab();
		}

		/// <summary>
		/// The parameterless overload refreshes from what is already loaded, without forcing a
		/// database round trip.
		/// </summary>
		private void RefreshTabs()
		{
			RefreshTabs(false);
		}

		/// <summary>
		/// hitDatabase reaches only the item and project tabs; the work log and audit trail
		/// refreshes take no flag. The wait cursor is reset in finally, so an exception in any tab
		/// refresh still restores the default cursor.
		/// </summary>
		private void RefreshTabs(bool hitDatabase)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				RefreshMenu();
				RefreshProjectsTab(hitDatabase);
				RefreshDefectsTab(hitDatabase);
				RefreshFeaturesTab(hitDatabase);
				RefreshTasksTab(hitDatabase);
				RefreshIncidentsTab(hitDatabase);
				RefreshEmailsTab(hitDatabase);
				RefreshWorkLogsTab();
				RefreshAuditTrailsTab();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Refreshes only the tree control behind the selected tree tab. There is no case for the
		/// projects tree, so selecting it refreshes nothing here.
		/// </summary>
		private void RefreshTreeData()
		{
			switch((UserSettings.TreeViewTabs)treeViewAxoTabStrip.SelectedTabPageTag)
			{
				case UserSettings.TreeViewTabs.Customers:
					customersTreeControl.RefreshData();
					break;
				case UserSettings.TreeViewTabs.Users:
					usersTreeControl.RefreshData();
					break;
				case UserSettings.TreeViewTabs.Releases:
					releasesTreeControl.RefreshData();
					break;
			}
		}

		#endregion

		#region Load

		/// <summary>
		/// Rebuilds the main tab strip in three passes: the user's visible tabs in their saved
		/// order, a default set if that pass yields none, and then every remaining tab as hidden.
		/// _tabsRefreshing is raised for the rebuild and cleared in finally.
		/// </summary>
		private void LoadTabs()
		{
			_tabsRefreshing = true;

			SuspendLayout();
			try
			{
				// AddTabsToCollection looks controls up as c[(int)tab], so each control's position
				// in this array must equal its MainTabs numeric value.
				var tabControls = new Control[]
				{
					defectsControl,
					featuresControl,
					tasksControl,
					workLogsControl,
					mainAuditTrailControl,
					incidentsControl,
					projectsControl,
					emailsControl
				};

				foreach(Control control in tabControls)
				{
					control.Visible = false;
				}

				axoTabStrip.ClearTabPages();

				var tabs = new Dictionary<MainTabs, AxoCustomTab>();

				AddTabsToCollection(_currentUser.Settings.VisibleMainTabs, tabControls, tabs, true);

				// A count of zero means the saved list was empty or every entry was filtered out
				// by settings, permission or license. The default tabs that pass the filters are
				// written back into VisibleMainTabs, so later refreshes treat them as visible.
				if(tabs.Count == 0)
				{
					var actualList = new[]
					                 	{MainTabs.Projects, MainTabs.Defects, MainTabs.Features, MainTabs.Tasks, MainTabs.Incidents, MainTabs.Emails, MainTabs.Worklogs};

					AddTabsToCollection(actualList, tabControls, tabs, true);

					foreach(var key in tabs.Keys)
					{
						_currentUser.Settings.VisibleMainTabs.Add(key);
					}
				}

				// Passing every enum value adds the remaining permitted tabs as hidden. Tabs
				// already in the dictionary are skipped, so the visible flag set above is kept.
				AddTabsToCollection((MainTabs[])Enum.GetValues(typeof(MainTabs)), tabControls, tabs, false);

				axoTabStrip.AddTabPagesRange(tabs.Values);
			}
			finally
			{
				ResumeLayout();
				_tabsRefreshing = false;
			}
			// This runs outside the try, so _tabsRefreshing is already false and layout has
			// resumed when the saved selection is applied.
			axoTabStrip.SelectedTabPageTag = (int)_currentUser.Settings.SelectedMainTab;
		}

		/// <summary>
		/// Skips Dashboard and PlanningBoard, tabs hidden by global settings, tabs the user cannot
		/// access, and audit trails on an evaluation license. A tab listed twice is added only
		/// once. The title comes from the resource "MainTabs.&lt;name&gt;" with item-type
		/// replacement strings applied.
		/// </summary>
		private void AddTabsToCollection(IEnumerable<MainTabs> tabList, Control[] c, Dictionary<MainTabs,AxoCustomTab> tabs, bool visible)
		{
			foreach(var tab in tabList)
			{
				if (tab == MainTabs.Dashboard || tab == MainTabs.PlanningBoard)
					continue;

			    if(!_gs.MainTabSettings.ShowTab(tab) || !_currentUser.Permissions.HasMainTabAccess(tab))
					continue;

				if (tab == MainTabs.AuditTrails && _ak.ActivationKeyLicenseType == ActivationKey.LicenseType.Evaluation)
					continue;

				var index = (int)tab;
				if(!tabs.ContainsKey(tab))
					tabs.Add(tab, new AxoCustomTab(index, Utils.GetResourceString(_rm, string.Format("MainTabs.{0}", tab), _gs.ItemTypeReplacementStrings), c[index], visible, index));
			}
		}

		/// <summary>
		/// Builds the tree-view tabs. The user's saved tabs that the user may access are added
		/// first, as visible. A second pass over all enum values adds the rest as hidden, but if
		/// the first pass added nothing, the first permitted tab is added as visible and recorded
		/// in the user's settings. Both titles and tabControls are indexed by (int)tab, so their
		/// order must follow the TreeViewTabs values.
		/// </summary>
		private void LoadTreeViewTabs()
		{
			_tabsRefreshing = true;

			var tabControls = new Control[]
			                  	{
			                  		projectsTreeControl, customersTreeControl, usersTreeControl, releasesTreeControl
			                  	};
			var titles = new[] { _rm.GetString("treeViewTabProjects"), _rm.GetString("treeViewTabCustomers"), _rm.GetString("treeViewTabUsers"), _rm.GetString("treeViewTabReleases") };

			treeViewAxoTabStrip.ClearTabPages();
			foreach(Control c in tabControls)
				c.Visible = false;

			//ADDING ORDERED TABS
			bool visible = false;
			foreach(UserSettings.TreeViewTabs tab in _currentUser.Settings.UserView.VisibleTreeViewTabs)
			{
				if(_currentUser.Permissions.HasTreeViewTabAccess(tab))
				{
					var index = (int)tab;
					treeViewAxoTabStrip.AddTabPage(new AxoCustomTab(index, titles[index], tabControls[index], true, 0));
					visible = true;
				}
			}

			//ADDING OTHER UNORDERED TABS			
			foreach(UserSettings.TreeViewTabs tab in Enum.GetValues(typeof(UserSettings.TreeViewTabs)))
			{
				if(_currentUser.Permissions.HasTreeViewTabAccess(tab))
				{
					var index = (int)tab;

					// While visible is still false, this adds the tab even if the strip already
					// contains it. That branch only runs until one tab has been added.
					if(!treeViewAxoTabStrip.ContainsTabPage(index) || !visible)
					{
						treeViewAxoTabStrip.AddTabPage(new AxoCustomTab(index, titles[index], tabControls[index], !visible, 0));
						if(!visible)
							_currentUser.Settings.UserView.VisibleTreeViewTabs.Add(tab);
						visible = true;
					}
				}
			}

			// The saved tree selection is restored before the data refresh, so RefreshTreeData
			// loads the tab the user last had open.
			treeViewAxoTabStrip.SelectedTabPageTag = (int)_currentUser.Settings.UserView.SelectedTreeViewTab;

			RefreshTreeData();
			_tabsRefreshing = false;
		}

		/// <summary>
		/// A menu item shows only when both the user's permission and the global tab setting allow
		/// its tab.
		/// </summary>
		private void RefreshMenu()
		{
			defectsToolStripMenuItem.Visible = _currentUser.Permissions.HasMainTabAccess(MainTabs.Defects) && _gs.MainTabSettings.ShowTab(MainTabs.Defects);
			featuresToolStripMenuItem.Visible = _currentUser.Permissions.HasMainTabAccess(MainTabs.Features) && _gs.MainTabSettings.ShowTab(MainTabs.Features);
			tasksToolStripMenuItem.Visible = _currentUser.Permissions.HasMainTabAccess(MainTabs.Tasks) && _gs.MainTabSettings.ShowTab(MainTabs.Tasks);
			incidentsToolStripMenuItem.Visible = _currentUser.Permissions.HasMainTabAccess(MainTabs.Incidents) && _gs.MainTabSettings.ShowTab(MainTabs.Incidents);
		}
		/// <summary>
		/// Returns early when the control is missing or the tab is not among the user's visible
		/// tabs. Otherwise it passes along the last selected defect id. The features, tasks and
		/// incidents methods below follow the same pattern.
		/// </summary>
		private void RefreshDefectsTab(bool hitDatabase)
		{
			if(defectsControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Defects))
				return;

			RefreshDefectListView(hitDatabase, _selectedDefectId);
		}

		private void RefreshFeaturesTab(bool hitDatabase)
		{
			if(featuresControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Features))
				return;

			RefreshFeatureListView(hitDatabase, _selectedFeatureId);
		}

		private void RefreshTasksTab(bool hitDatabase)
		{
			if(tasksControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Tasks))
				return;

			RefreshTaskListView(hitDatabase, _selectedTaskId);
		}

		private void RefreshIncidentsTab(bool hitDatabase)
		{
			if(incidentsControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Incidents))
				return;

			RefreshIncidentListView(hitDatabase, _selectedIncidentId);
		}

		private void RefreshEmailsTab(bool hitDatabase)
		{
			if(emailsControl == null || !_currentUser.Settings.VisibleMainTabs.Contains(MainTabs.Emails))
				return;

			RefreshEmailListView(hitDatabase);
		}

		private void RefreshFilters()
		{
			defectsControl.RefreshItemFiltersMenu();
			featuresControl.RefreshItemFiltersMenu();
			tasksControl.RefreshItemFiltersMenu();
			incidentsControl.RefreshItemFiltersMenu();
		}

		/// <summary>
		/// Runs one query for the user's report shortcuts and shares the DataSet with every menu
		/// and control, disposing it afterwards. Items is given null, so that menu is always
		/// cleared and hidden. The toolbar drop-down lists Project reports.
		/// </summary>
		private void RefreshReportsMenu()
		{
			if(_currentUser == null)
				return;

			DataSet ds;
			var reportShortcuts = new ReportShortcuts();
			using(ds = reportShortcuts.GetWithReportsByUserId(_currentUser.UserId))
			{
				if(ds != null && ds.Tables != null && ds.Tables.Count > 0)
				{
					//Defects
					RefreshReportsMenuByType(Report.ReportTypes.Defect, ds, defectReportsToolStripMenuItem, _gs.MainTabSettings.ShowDefectsTab);
					//Features
					RefreshReportsMenuByType(Report.ReportTypes.Feature, ds, featureReportsToolStripMenuItem, _gs.MainTabSettings.ShowFeaturesTab);
					//Tasks
					RefreshReportsMenuByType(Report.ReportTypes.Task, ds, taskReportsToolStripMenuItem, _gs.MainTabSettings.ShowTasksTab);
					//Incidents
					RefreshReportsMenuByType(Report.ReportTypes.Incident, ds, incidentReportsToolStripMenuItem, _gs.MainTabSettings.ShowIncidentsTab);
					//Items
					RefreshReportsMenuByType(Report.ReportTypes.Items, null, itemsReportsToolStripMenuItem, true);
					//Projects
					RefreshReportsMenuByType(Report.ReportTypes.Project, ds, projectReportsToolStripMenuItem, true);
					//Work Logs
					RefreshReportsMenuByType(Report.ReportTypes.WorkLog, ds, workLogReportsToolStripMenuItem, _gs.MainTabSettings.ShowWorklogsTab);
					//Other
					RefreshReportsMenuByType(Report.ReportTypes.Other, ds, otherReportsToolStripMenuItem, true);

					RefreshReportsToolbarByType(Report.ReportTypes.Project, ds, reportsToolStripDropDownButton);
				
					//Refresh control menus
					if(defectsControl != null)
						defectsControl.RefreshDefectsReportsMenu(ds);
					if(featuresControl != null)
						featuresControl.RefreshFeaturesReportsMenu(ds);
					if(tasksControl != null)
						tasksControl.RefreshTasksReportsMenu(ds);
					if(incidentsControl != null)
						incidentsControl.RefreshIncidentsReportsMenu(ds);
				}
			}

			// When the drop-down ended up with no reports and is not available, its name is passed
			// to SetState as a control to hide, together with the buttons the user chose to hide.
			string[] controlsToHide = null;
			if(!reportsToolStripDropDownButton.Available)
			{
				controlsToHide = new[] { "reportsToolStripDropDownButton" };
			}

			mainToolStrip.SetState(_rm, _currentUser.Settings.WindowSettings.MainWindow.ToolbarHiddenButtons, controlsToHide);
		}

		/// <summary>
		/// Clears and hides the menu first, so a stale list never remains when the data is missing
		/// or the type is disabled. Rows are filtered with "ReportType = n And IsActive = 1" and
		/// sorted by Name. A type-wide privilege shows every row; otherwise each report needs its
		/// own access. The parent appears only once at least one item is added.
		/// </summary>
		private void RefreshReportsMenuByType(Report.ReportTypes reportType, DataSet ds, ToolStripMenuItem menuItem, bool typeEnabled)
		{
			Utils.ClearToolStripItemCollection(menuItem.DropDownItems);
			menuItem.Visible = false;

			if(ds == null || !typeEnabled) return;

			var drs = ds.Tables[0].Select("ReportType = " + ((int)reportType) + " And IsActive = 1", "Name");
			if(drs == null || drs.Length == 0) return;

			var showAllReports = _currentUser.Permissions.HasFeatureAccess(DataLayer.Reports.PrivilegeFromReportType(reportType));

			foreach(DataRow dr in drs)
			{
				if(showAllReports || _currentUser.Permissions.HasReportAccess((int)dr["ReportId"]))
				{
					// Tag holds ReportShortcutId, which printReportMenu_Click casts back to int to
					// run the report.
					var tsi = new ToolStripMenuItem(dr["Name"].ToString()) {Tag = (int)dr["ReportShortcutId"]};
					tsi.Click += printReportMenu_Click;

					menuItem.DropDownItems.Add(tsi);
					//Show MainMenu Parent
					menuItem.Visible = true;
				}
			}
		}

		/// <summary>
		/// Toolbar counterpart of the menu builder, using the same filter, permission rule and Tag
		/// convention for a drop-down button.
		/// </summary>
		private void RefreshReportsToolbarByType(Report.ReportTypes reportType, DataSet ds, ToolStripDropDownButton menuItem)
		{
			Utils.ClearToolStripItemCollection(menuItem.DropDownItems);
			menuItem.Visible = false;

			var drs = ds.Tables[0].Select("ReportType = " + ((int)reportType) + " And IsActive = 1", "Name");
			if(drs == null || drs.Length == 0) return;

			var showAllReports = _currentUser.Permissions.HasFeatureAccess(DataLayer.Reports.PrivilegeFromReportType(reportType));

			foreach(DataRow dr in drs)
			{
				if(showAllReports || _currentUser.Permissions.HasReportAccess((int)dr["ReportId"]))
				{
					var tsi = new ToolStripMenuItem(dr["Name"].ToString()) { Tag = (int)dr["ReportShortcutId"] };
					tsi.Click += printReportMenu_Click;

					menuItem.DropDownItems.Add(tsi);
					//Show MainMenu Parent
					menuItem.Visible = true;
				}
			}
		}

		/// <summary>
		/// Only items whose Tag carries a shortcut id are handled. When GetReportParameters returns
		/// null, no viewer is opened. The wait cursor is reset in finally, even if showing the
		/// report throws.
		/// </summary>
		private void printReportMenu_Click(object sender, EventArgs e)
		{
			var item = sender as ToolStripMenuItem;

			if(item == null || item.Tag == null)
				return;

			var reportParameters = ReportViewer.GetReportParameters((int)item.Tag);
			if(reportParameters == null) return;

			Cursor = Cursors.WaitCursor;
			try
			{
				new ReportViewer {CurrentUser = _currentUser, ParametersSql = reportParameters}.ShowReportShortcut((int)item.Tag);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		#endregion

		#region Menu Handlers

		private void manageReportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageReports();
		}

		private void managementConsoleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowManagementConsole();
		}

		private void manageSystemResourcesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowManageSystemResourcesForm();
		}

		private void emailNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageEmailNotifications();
		}

		private void manageEmailAccountsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageEmailAccounts();
		}

		private void manageUsersToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageUsers();
		}

		private void manageSecurityToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageSecurityRoles();
		}

		private void manageReleaseTypesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageReleaseTypes();
		}

		private void manageListTypesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageListTypes();
		}

		private void manageItemRelationTypesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageItemRelationTypes();
		}

		private void managePickListsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManagePickLists();
		}

		private void manageFieldTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageFieldTemplates();
		}

		/// <summary>
		/// Customers is the fallback record type when the selected main tab cannot be converted and
		/// Conversion throws ArgumentException.
		/// </summary>
		private void manageCustomFieldsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CustomRecordTypes customRecordType = CustomRecordTypes.Customers;
			try
			{
				customRecordType = Conversion.ToCustomRecordType(_currentUser.Settings.SelectedMainTab);
			}
			catch(ArgumentException)
			{
			}

			ManageCustomFields(customRecordType);
		}

		private void emailTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageEmailTemplates();
		}

		private void responseTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageResponseTemplates();
		}

		private void customerPortalCustomersToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageCustomers();
		}

		private void customerPortalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManagePortalSettings();
		}

		private void customerPortalInfoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens an external web page in the system's default handler.
			Process.Start("http://www.vendor.example/ontime/addons");
		}

		private void manageDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageDatabase();
		}

		private void archiveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ArchiveData();
		}

		private void userOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ManageUserPreferences();
		}

		/// <summary>
		/// Only administrators may open the system options; others get the permission-denied
		/// message.
		/// </summary>
		private void systemOptionsToolStripMenuItem_click(object sender, EventArgs e)
		{
			if(!_currentUser.Permissions.IsAdmin())
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			ManageSystemOptions();
		}

		private void hostedDashboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start("https://store.vendor.example/HostedDashboard/HostedAccountDashboard.aspx");
		}

		/// <summary>
		/// Swaps which toolbar menu item is shown. When a user is loaded, the choice is also stored
		/// in their window settings.
		/// </summary>
		private void hideToolbarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mainToolStrip.Visible = false;
			// Mono moves the content up only when the container lays out.
			toolStripContainer.PerformLayout();
			hideToolbarToolStripMenuItem.Visible = false;
			showToolbarToolStripMenuItem.Visible = true;

			if(_currentUser != null)
				_currentUser.Settings.WindowSettings.MainWindow.IsMainToolbarVisible = false;
		}

		/// <summary>
		/// Mirrors the hide handler, restoring the toolbar, the menu items and the stored setting.
		/// </summary>
		private void showToolbarToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			mainToolStrip.Visible = true;
			// Mono moves the content below a toolbar shown again only when the container lays out,
			// and draws the panel that was empty at start (toolbar hidden) only once it is shown anew.
			toolStripContainer.PerformLayout();
			toolStripContainer.TopToolStripPanel.Visible = false;
			toolStripContainer.TopToolStripPanel.Visible = true;
			hideToolbarToolStripMenuItem.Visible = true;
			showToolbarToolStripMenuItem.Visible = false;

			if(_currentUser != null)
				_currentUser.Settings.WindowSettings.MainWindow.IsMainToolbarVisible = true;
		}

		/// <summary>
		/// Any failure to launch the resource URL is swallowed, so the menu click never raises an
		/// error.
		/// </summary>
		private void newUserVideosToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(_rm.GetString("url_NewUserVideos"));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the help file from the application folder only if it exists; launch errors are
		/// swallowed.
		/// </summary>
		private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if(File.Exists(Utils.GetWinAppPath() + "OnTime_for_Windows_User's_Guide.chm"))
					Process.Start(Utils.GetWinAppPath() + "OnTime_for_Windows_User's_Guide.chm");
			}
			catch
			{
			}
		}

		private void adminGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if(File.Exists(Utils.GetWinAppPath() + "OnTime_Administrator's_Guide.chm"))
					Process.Start(Utils.GetWinAppPath() + "OnTime_Administrator's_Guide.chm");
			}
			catch
			{
			}
		}

		private void shortcutsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new ShortcutsHelpForm().Show();
		}

		private void supportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start(_rm.GetString("url_DocumentCenter"));
		}

		private void userResourcesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowWelcomeScreen();
		}

		private void exceptionViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(var form = new ExceptionViewerForm())
			{
				form.CurrentUser = _currentUser;
				form.ShowDialog();
			}
		}

		private void lockManagerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(var form = new LockManagerForm())
			{
				form.CurrentUser = _currentUser;
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Starts the metrics tool from the application folder, if it is present, with arguments
		/// built from the current connection string. Example: server S and database D give "/server
		/// S /database "D" " followed by either the integrated-security switch or "/uid" with the
		/// user name; no password is passed. Launch errors are swallowed, and the cursor is reset
		/// in finally.
		/// </summary>
		private void metricsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(!File.Exists(Utils.GetWinAppPath() + "OnTimeMetrics.exe"))
				return;

			Cursor = Cursors.WaitCursor;
			try
			{
				try
				{
					var scb = new System.Data.SqlClient.SqlConnectionStringBuilder(DataTools.GetConnectionString());
					var args = string.Format("/server {0} /database \"{1}\" ", scb.DataSource, scb.InitialCatalog);
					if(scb.IntegratedSecurity)
						args += string.Format("/IntegratedSecurity {0}", scb.IntegratedSecurity ? "yes" : "no");
					else
						args += string.Format("/uid {0}", scb.UserID);

					Process.Start(Utils.GetWinAppPath() + "OnTimeMetrics.exe", args);
				}
				catch
				{
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Only an OK result from activation sets the restart flag and closes the main form. Any
		/// other result leaves it open.
		/// </summary>
		private void activateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(var form = new ProductActivationForm(true))
			{
				form.Settings = _settings;
				if(form.ShowDialog() != DialogResult.OK)
					return;
			}

			OnTimeApplication.RestartForm = true;
			Close();
		}

		/// <summary>
		/// The static ResourceManager and Url are set before Instance is read, so the upgrade
		/// dialog uses the current resources and server.
		/// </summary>
		private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AvailableUpgrades.ResourceManager = _rm;
			AvailableUpgrades.Url = _settings.UpdateServerUrl;
			var au = AvailableUpgrades.Instance;
			au.ShowDialog();
		}

		private void feedbackToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start(_rm.GetString("url_Forums"));
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(var about = new About())
			{
				about.ShowDialog();
			}
		}

		private void restoreToolbarMenuButtonItem_Activate(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Toolbar buttons are dispatched by their string Tag. An empty Tag, a non-string Tag, or
		/// an unknown Tag does nothing.
		/// </summary>
		private void mainToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var senderTag = e.ClickedItem.Tag as string;
			if(string.IsNullOrEmpty(senderTag))
				return;

			switch(senderTag)
			{
				case "ManageUsers":
					ManageUsers();
					break;
				case "ManageCustomers":
					ManageCustomers();
					break;
				case "ManageDatabase":
					ManageDatabase();
					break;
				case "Refresh":
					HandleF5();
					break;
				case "ManageRoles":
					ManageSecurityRoles();
					break;
				case "UserPreferences":
					ManageUserPreferences();
					break;
				case "ManageNotifications":
					ManageEmailNotifications();
					break;
				case "PlanningBoard":
					RunPlanningBoard();
					break;
				case "Dashboard":
					RunDashboard();
					break;
				case "DashboardMini":
					ToggleDashboardMini();
					break;
				case "UserDashboard":
					RunUserDashboard();
					break;
			}
		}

		#endregion
	}
}
