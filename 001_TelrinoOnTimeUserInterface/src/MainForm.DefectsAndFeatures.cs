/*
 * Builds the main window's menu and toolbar state from the current user's rights and the
 * activation key, and routes project, file, defect and feature commands to the tree and item
 * controls. RefreshMainMenuOnLoad sets entries that do not depend on the selected project.
 * RefreshMainMenu works out the project entries from the selected project and then refreshes each
 * item kind's menu; the selection-changed handlers call it, so the per-item entries follow the
 * selected defect or feature. The defect and feature lists live in cached DataSet fields shared
 * with their controls: RefreshXDataSet fills them for the tree tab in view, ResetXDataSet disposes
 * them, and RefreshXListView decides whether to reload or reuse them. The item edit start and end
 * events switch refreshTimer off during an edit and call SetUpTimer again afterwards.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface {
public sealed partial class MainForm : Form {
	#region Refresh Main Menu
	/// <summary>
	/// Sets the entries that depend only on global rights, not on a project. Several entries copy
	/// another entry's Enabled value, so each source assignment must stay above its copy. For
	/// example, the planning board button takes the value just set on the planning board menu item.
	/// </summary>
	private void RefreshMainMenuOnLoad() {
		managementConsoleToolStripMenuItem.Enabled = _currentUser.Permissions.HasManagementAccess();

		userDashboardToolStripMenuItem.Enabled = userDashboardToolStripButton.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.UserDashboardView);
		planningBoardToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.PlanningBoardView);
		planningBoardToolStripButton.Enabled = planningBoardToolStripMenuItem.Enabled; 

		// Administrator status alone gates security, system options and email account management;
		// the last two copy the security item's value.
		manageSecurityToolStripMenuItem.Enabled = _currentUser.Permissions.IsAdmin();
		manageSecurityToolStripButton.Enabled = manageSecurityToolStripMenuItem.Enabled;
		systemOptionsToolStripMenuItem.Enabled = manageSecurityToolStripMenuItem.Enabled;
		manageEmailAccountsToolStripMenuItem.Enabled = manageSecurityToolStripMenuItem.Enabled;
		manageSystemResourcesToolStripMenuItem.Enabled = _currentUser.Permissions.IsAdmin();
		manageDatabaseToolStripButton.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Database_Manage);
		manageDatabaseToolStripMenuItem.Enabled = manageDatabaseToolStripButton.Enabled;
		manageReleaseTypesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleaseType_Manage);
		manageListTypesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ListType_Manage);
		manageItemRelationTypesToolStripMenuItem.Enabled = manageListTypesToolStripMenuItem.Enabled;
		manageFieldTemplatesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.FieldTemplate_Manage);
		manageUsersToolStripButton.Enabled = _currentUser.Permissions.HasManageUsersAccess();
		manageUsersToolStripMenuItem.Enabled = manageUsersToolStripButton.Enabled;
		manageCustomersToolStripButton.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Contact_Manage);
		customerPortalCustomersToolStripMenuItem.Enabled = manageCustomersToolStripButton.Enabled;
		emailNotificationsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EmailNotificationTemplate_Manage);
		emailNotificationsToolStripButton.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EmailNotificationTemplate_Manage);
		emailTemplatesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EmailNotificationTemplate_Manage);
		manageCustomFieldsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.CustomField_Manage);
		projectCustomFieldsToolStripMenuItem.Enabled = manageCustomFieldsToolStripMenuItem.Enabled;
		projectFieldLayoutToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.FieldTemplate_Manage);
		featuresWorkflowToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemWorkflow_Manage);
		// The defect, task and incident workflow entries share the single workflow-management
		// right that is read for the features entry.
		defectsWorkflowToolStripMenuItem.Enabled = featuresWorkflowToolStripMenuItem.Enabled; 
		tasksWorkflowToolStripMenuItem.Enabled = featuresWorkflowToolStripMenuItem.Enabled; 
		incidentsWorkflowToolStripMenuItem.Enabled = featuresWorkflowToolStripMenuItem.Enabled; 
		incidentsEscalationToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.IncidentEscalation_Manage);
		managePickListsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.PickList_Manage);

		// A SecondaryConsultant key hides the dashboard button, menu item and separator outright.
		// For any other key, the dashboard view right enables the button and the menu item copies
		// it.
		if(_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.SecondaryConsultant) {
			dashboardToolStripButton.Visible = false;
			dashboardToolStripButton.Enabled = false;
			dashboardToolStripMenuItem.Visible = false;
			dashboardSeparator.Visible = false;
		} else {
			dashboardToolStripButton.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.DashboardView);
			dashboardToolStripMenuItem.Enabled = dashboardToolStripButton.Enabled;
		}
	}
	/// <summary>
	/// Must run after projectsTreeControl has its ProjectsData: while that is null, the method
	/// throws ApplicationException before changing any entry. Any change of project or item
	/// selection has to end here for the four item menus to stay in step with it.
	/// </summary>
	private void RefreshMainMenu() {
		int projectId = _currentUser.Settings.UserView.SelectedProjectId;
		Project project = null;
		if(projectsTreeControl.ProjectsData != null) {
			if(projectId > 0) {
				// Only positive ids are looked up. For 0 or -1, project stays null, and every
				// later read of project sits behind a projectId > 0 test, either directly or
				// through parentId.
				project = Project.FromDataRow(projectsTreeControl.ProjectsData.Tables[0].Rows.Find(projectId));
			}
		} else {
			throw new System.ApplicationException();
		}
		// Non-positive ids give parentId -1, which turns the copy entries off. For example, id 0
		// enters the projectId != -1 branch below, but copy stays disabled because parentId is -1
		// and delete stays disabled because the id is not above 0.
		int parentId = projectId <= 0 ? -1 : project.ParentId;

		archiveToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ProjectArchive);

		newProjectToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Project_Add);
		if(projectId != -1) {
			editProjectToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Project_Edit);
			// The Add right is checked on the parent project, not the selected one. A negative
			// parentId short-circuits to false before any permission call is made.
			copyProjectToolStripMenuItem.Enabled = (parentId >= 0) && _currentUser.Permissions.HasProjectFeatureAccess(parentId, SecuredProjectFeatures.Project_Add);
			copyProjectDetailedToolStripMenuItem.Enabled = (parentId >= 0) && _currentUser.Permissions.HasProjectFeatureAccess(parentId, SecuredProjectFeatures.Project_Add);
			// The copy submenu is enabled when either copy variant is. The delete submenu below
			// follows the same rule for its two entries.
			copyProjectToolStripMenu.Enabled = copyProjectToolStripMenuItem.Enabled || copyProjectDetailedToolStripMenuItem.Enabled;
			// Plain delete needs a real project (id above 0) with no child projects. The id test
			// comes first, so HasChildren is not read on a null project.
			deleteProjectToolStripMenuItem.Enabled = projectId > 0 && !project.HasChildren && _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Project_Delete);
			deleteProjectAndContentsToolStripMenuItem.Enabled = UserSecurityCache.HasDeleteProjectAndContentsAccess(_currentUser, projectId);
			deleteProjectToolStripMenu.Enabled = deleteProjectToolStripMenuItem.Enabled || deleteProjectAndContentsToolStripMenuItem.Enabled;
			// SCM management opens for any one of three rights: repositories, source terms or
			// continuous integration.
			manageScmToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ScmRepositories) ||
																															   _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.SourceTerms_Manage) ||
																															   _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ContinuousIntegration_Manage);
		} else {
			// With id -1, every entry tied to a specific project is switched off, parent submenus
			// included. New project and archive keep the values checked above for id -1.
			editProjectToolStripMenuItem.Enabled = false;
			deleteProjectToolStripMenu.Enabled = false;
			deleteProjectToolStripMenuItem.Enabled = false;
			deleteProjectAndContentsToolStripMenuItem.Enabled = false;
			copyProjectToolStripMenuItem.Enabled = false;
			copyProjectDetailedToolStripMenuItem.Enabled = false;
			copyProjectToolStripMenu.Enabled = false;

			manageScmToolStripMenuItem.Enabled = false;
		}

		// Each item menu reads the selected project id and its own current-item field, so the four
		// calls can run in any order after the project entries.
		RefreshDefectMenu();
		RefreshFeatureMenu();
		RefreshTaskMenu();
		RefreshIncidentMenu();
	}
	#endregion
	#region Project Menu
	private void newProjectToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.AddProject();
	}
	private void editProjectToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.EditSelectedProject();
	}
	private void deleteProjectToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.DeleteSelectedProject();
	}
	private void deleteProjectAndContentsToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.DeleteSelectedProjectAndContents();
	}

	private void copyProjectToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.CopySelectedProject();
	}
	private void copyProjectDetailedToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.DetailCopySelectedProject();
	}

	private void projectCustomFieldsToolStripMenuItem_Click(object sender, EventArgs e) {
		ManageCustomFields(CustomRecordTypes.Project);
	}
	private void projectFieldLayoutToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.ManageLayout();
	}

	private void dashboardToolStripMenuItem_Click(object sender, EventArgs e) {
		RunDashboard();
	}
	private void userDashboardToolStripMenuItem_Click(object sender, EventArgs e) {
		RunUserDashboard();
	}
	private void planningBoardToolStripMenuItem_Click(object sender, EventArgs e) {
		RunPlanningBoard();
	}

	private void manageScmToolStripMenuItem_Click(object sender, EventArgs e) {
		projectsTreeControl.ManageScm();
	}
	#endregion
	#region File Menu
	private void refreshToolStripMenuItem_Click(object sender, EventArgs e) {
		HandleF5();
	}

	private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
		Close();
	}

	/// <summary>
	/// Clears remember-me and writes the settings to the config path before the form closes.
	/// RestartForm is set ahead of Close, so it is already in place while the form is closing.
	/// </summary>
	private void logoutToolStripMenuItem_Click(object sender, EventArgs e) {
		_settings.SetRememberMe(false, null);
		_settings.Serialize(Utils.GetConfigPath());

		// Puts the thread culture back to the default from Utils before the restart.
		Thread.CurrentThread.CurrentCulture = Utils.GetDefaultCultureInfo();
		Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
		OnTimeApplication.RestartForm = true;
		Close();
	}
	#endregion
	#region ItemControl Events
	/// <summary>
	/// Runs on every item list refresh: it calls SetUpTimer again and updates the mini dashboard.
	/// </summary>
	private void itemControl_ItemsListRefreshing(object sender, EventArgs e) {
		// during release build, on rare occasion the timer event fights the main thread and does funny things
		// this fixes that with the least effort
		SetUpTimer();
		RefreshDashboardMini();
	}
	/// <summary>
	/// Pairs with itemControl_ItemEditEnd: refreshTimer is off for the whole edit, and SetUpTimer
	/// is called again when the edit ends.
	/// </summary>
	private void itemControl_ItemEditStart(object sender, EventArgs e) {
		// during release build, on rare occasion the timer event fights the main thread and does funny things
		// this fixes that with the least effort
		refreshTimer.Enabled = false;
	}
	private void itemControl_ItemEditEnd(object sender, EventArgs e) {
		// during release build, on rare occasion the timer event fights the main thread and does funny things
		// this fixes that with the least effort
		SetUpTimer();
	}
	#endregion
	#region Defect
	#region Actions
	/// <summary>
	/// Each defect action forwards to defectsControl only when that control exists, so a click
	/// before it is created does nothing.
	/// </summary>
	private void AddDefect() {
		if(defectsControl != null) {
			defectsControl.AddItem();
		}
	}
	private void EditSelectedDefect() {
		if(defectsControl != null) {
			defectsControl.EditSelectedItem();
		}
	}
	private void DeleteSelectedDefect() {
		if(defectsControl != null) {
			defectsControl.DeleteSelectedItem();
		}
	}
	private void CopyDefectToFeature() {
		if(defectsControl != null) {
			defectsControl.CopyDefectToFeature();
		}
	}
	private void CopyDefectToTask() {
		if(defectsControl != null) {
			defectsControl.CopyDefectToTask();
		}
	}
	private void CopyDefectToIncident() {
		if(defectsControl != null) {
			defectsControl.CopyDefectToIncident();
		}
	}
	private void DuplicateDefect() {
		if(defectsControl != null) {
			defectsControl.DuplicateItem();
		}
	}
	/// <summary>
	/// Opens the filter manager modally on the defect filter type. Filters and tabs are reloaded
	/// after it closes, whatever the dialog result.
	/// </summary>
	private void EditDefectFilters() {
		using(ManageFiltersForm manageFiltersForm = new ManageFiltersForm()) {
			manageFiltersForm.SelectedFilterType = FilterTypes.Defect;
			manageFiltersForm.ShowDialog();
		}
		RefreshFilters();
		RefreshTabs();
	}
	private void PrepareDefectGridColumns() {
		if(defectsControl != null) {
			defectsControl.PrepareItemGridColumns();
		}
	}

	/// <summary>
	/// The shorter overloads default to no database hit and no selection; for example,
	/// RefreshDefectListView() becomes RefreshDefectListView(false, 0).
	/// </summary>
	private void RefreshDefectListView() {
		RefreshDefectListView(false);
	}
	private void RefreshDefectListView(bool hitDatabase) {
		RefreshDefectListView(hitDatabase, 0);
	}
	/// <summary>
	/// On the Defects tab, the control reloads when asked to hit the database or when no cached set
	/// exists; otherwise the cache is reused and only the mini dashboard refreshes. On any other
	/// tab, a database refresh just drops the cache. A later call on the Defects tab with
	/// hitDatabase false then finds _defectsDataSet null and still reloads.
	/// </summary>
	private void RefreshDefectListView(bool hitDatabase, int selectedId) {
		if(_currentUser.Settings.SelectedMainTab == MainTabs.Defects) {
			if(hitDatabase || _defectsDataSet == null) {
				defectsControl.RefreshItemListView(hitDatabase, selectedId);
			} else {
				RefreshDashboardMini();
			}
		} else {
			if(hitDatabase) {
				ResetDefectsDataSet();
			}
		}
		// _selectedDefectId is cleared on every path, whether or not a reload took place.
		_selectedDefectId = 0;
	}

	/// <summary>
	/// The control's references are cleared before the sets are disposed, so the control is never
	/// left pointing at disposed DataSets. The null checks let this run again on an already empty
	/// cache.
	/// </summary>
	private void ResetDefectsDataSet() {
		defectsControl.ItemsCountDataSet = null;
		defectsControl.ItemsDataSet = null;
		if(_defectsDataSet != null) {
			_defectsDataSet.Dispose();
			_defectsDataSet = null;
		}
		if(_defectsCountDataSet != null) {
			_defectsCountDataSet.Dispose();
			_defectsCountDataSet = null;
		}
	}

	/// <summary>
	/// Picks the page type from the tree tab in view, loads the count set and the item set into the
	/// shared fields, and then hands both to defectsControl. If no tab case matches, the page type
	/// stays None.
	/// </summary>
	private void RefreshDefectsDataSet(int selectedProjectId, bool includeArchived, bool includeInactiveProjects, bool includeSubprojects) {
		Defects defects = new Defects();
		PageIdType pageId = PageIdType.None;
		switch(_currentUser.Settings.UserView.SelectedTreeViewTab) {
			case UserSettings.TreeViewTabs.Projects: {
					pageId = PageIdType.Project;
				}
				break;
			case UserSettings.TreeViewTabs.Customers: {
					// On the Customers tab, SelectedCustomerId 0 gives Customer and any other id
					// gives CustomerPortal.
					pageId = _currentUser.Settings.UserView.SelectedCustomerId == 0 ?
						PageIdType.Customer :
						PageIdType.CustomerPortal;
				}
				break;
			case UserSettings.TreeViewTabs.Releases: {
					pageId = PageIdType.Release;
				}
				break;
			case UserSettings.TreeViewTabs.Users: {
					pageId = PageIdType.User;
				}
				break;
		}
		// This correction runs before the queries below, which are passed _currentUser and so see
		// the cleared group field.
		if(!_gs.UseVoting && _currentUser.Settings.GroupField == "VoteAverage") {
			// user is grouping by votes, but gs has voting turned off
			_currentUser.Settings.GroupField = string.Empty;
		}
		_defectsCountDataSet = defects.GetTotalItemsCount(pageId, _currentUser);
		_defectsDataSet = defects.GetPage(pageId, 0, 0, _currentUser, false);
		// continue setting up the view
		defectsControl.ItemsCountDataSet = _defectsCountDataSet;
		defectsControl.ItemsDataSet = _defectsDataSet;
	}

	/// <summary>
	/// Import and export follow global rights, and New follows the Add right on the selected
	/// project. The per-item entries check rights on the current defect's own project, which can
	/// differ from the tree selection.
	/// </summary>
	private void RefreshDefectMenu() {
		int projectId = _currentUser.Settings.UserView.SelectedProjectId;

		importDefectsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Defects_Import);
		exportDefectsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Defects_Export);
		defectExportFieldsToolStripMenuItem.Enabled = exportDefectsToolStripMenuItem.Enabled; 


		newDefectToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Defect_Add);
		// The per-item entries need the Defects tab in front and a current defect. _currentDefect
		// is null during an edit, so these entries are disabled while editing.
		if(_currentUser.Settings.SelectedMainTab == MainTabs.Defects && _currentDefect != null) {
			editDefectToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Defect_Edit);
			deleteDefectToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Defect_Delete);
			// Duplicate and each copy entry need the global ItemDuplicate right plus the Add right
			// for the target kind in the defect's project; for example, copy to task needs
			// ItemDuplicate and Task_Add.
			duplicateDefectToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Defect_Add);
			copyDefectToFeatureToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Feature_Add);
			copyDefectToTaskToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Task_Add);
			copyDefectToIncidentToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentDefect.ProjectId, SecuredProjectFeatures.Incident_Add);
		} else {
			editDefectToolStripMenuItem.Enabled = false;
			deleteDefectToolStripMenuItem.Enabled = false;
			duplicateDefectToolStripMenuItem.Enabled = false;
			copyDefectToFeatureToolStripMenuItem.Enabled = false;
			copyDefectToTaskToolStripMenuItem.Enabled = false;
			copyDefectToIncidentToolStripMenuItem.Enabled = false;
		}
		// Visibility follows the global tab settings, separately from Enabled. A copy target whose
		// tab is hidden disappears even when the user has the right to use it.
		copyDefectToFeatureToolStripMenuItem.Visible = _gs.MainTabSettings.ShowFeaturesTab;
		copyDefectToTaskToolStripMenuItem.Visible = _gs.MainTabSettings.ShowTasksTab;
		copyDefectToIncidentToolStripMenuItem.Visible = _gs.MainTabSettings.ShowIncidentsTab;
	}
	#endregion
	#region ItemListView Events
	/// <summary>
	/// While defectsControl is in edit mode, the current defect is cleared instead of read from the
	/// control. RefreshMainMenu then rebuilds every menu, not only the defect one.
	/// </summary>
	private void defectsControl_SelectedDefectChanged(object sender, EventArgs e) {
		if(_currentUser == null) { return; } // in case this is fired from setup 
		if(!defectsControl.EditItemMode) {
			_currentDefect = defectsControl.CurrentDefect;
		} else {
			_currentDefect = null;
		}

		RefreshMainMenu();
	}
	#endregion
	#region ItemControl Events
	/// <summary>
	/// Each copy handler receives the target item and passes it to the matching SwitchTo method.
	/// </summary>
	private void defectsControl_DefectCopiedToFeature(Feature feature) {
		SwitchToFeature(feature);
	}
	private void defectsControl_DefectCopiedToTask(Task task) {
		SwitchToTask(task);
	}
	private void defectsControl_DefectCopiedToIncident(Incident incident) {
		SwitchToIncident(incident);
	}
	#endregion
	#region Defect Menu
	// New Defect
	private void newDefectToolStripMenuItem_Click(object sender, EventArgs e) {
		AddDefect();
	}

	// Edit Defect
	private void editDefectToolStripMenuItem_Click(object sender, EventArgs e) {
		EditSelectedDefect();
	}

	// Delete Defect
	private void deleteDefectToolStripMenuItem_Click(object sender, EventArgs e) {
		DeleteSelectedDefect();
	}

	// Duplicate Defect
	private void duplicateDefectToolStripMenuItem_Click(object sender, EventArgs e) {
		DuplicateDefect();
	}

	// Copy Defect to Feature
	private void copyDefectToFeatureToolStripMenuItem_Click(object sender, EventArgs e) {
		CopyDefectToFeature();
	}

	// Copy Defect to Task
	private void copyDefectToTaskToolStripMenuItem_Click(object sender, EventArgs e) {
		CopyDefectToTask();
	}

	// Copy Defect to Incident
	private void copyDefectToIncidentToolStripMenuItem_Click(object sender, EventArgs e) {
		CopyDefectToIncident();
	}

	// Export Fields
	private void defectExportFieldsToolStripMenuItem_Click(object sender, EventArgs e) {
		if(defectsControl == null) {
			return;
		}
		// make a gridsettings object from the export datastring from _currentUser.settings
		DefectExportSettings DefectExportSettings = new DefectExportSettings();
		DefectExportSettings.SetSettings(_currentUser.Settings.DefectsExportSettings);

		// edit the settings
		using(EditGridSettingsForm editGridSettingsForm = new EditGridSettingsForm()) {
			editGridSettingsForm.FormTitle = "res_gridSettings_ExportTitle";
			editGridSettingsForm.GroupTitle = "res_gridSettings_SelectExportColumns";

			editGridSettingsForm.Settings = DefectExportSettings;
			if(editGridSettingsForm.ShowDialog() == DialogResult.OK) {
				// put the resulting gridsettings back into the _currentUser.settings export datastring
				_currentUser.Settings.DefectsExportSettings = editGridSettingsForm.Settings.GetSettings();
			}
		}
	}

	// Export Defects
	private void exportDefectsToolStripMenuItem_Click(object sender, EventArgs e) {
		if(defectsControl != null) {
			defectsControl.ExportDefects();
		}
	}

	// Import Defects
	private void importDefectsToolStripMenuItem_Click(object sender, EventArgs e) {
		Import(TemplateTypes.Defect);

	}

	// Manage Defects Filters
	private void defectFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
		EditDefectFilters();
	}

	// Manage Defect Workflow
	private void defectsWorkflowToolStripMenuItem_Click(object sender, EventArgs e) {
		ManageWorkflow(ItemTypes.Defect);
	}

	// Manage Defect Views
	private void manageDefectsViewsToolStripMenuItem_Click(object sender, EventArgs e) {
		ShowManageViewsForm(ItemTypes.Defect);
	}

	// Refresh Defects
	private void refreshDefectsToolStripMenuItem_Click(object sender, EventArgs e) {
		// Clears all data-layer caches through Cache.ResetAll, then forces a database reload of
		// the defect list.
		Telrino.OnTime.DataLayer.Cache.ResetAll();
		RefreshDefectListView(true);
	}
	#endregion
	#endregion
	#region Feature
	#region Actions
	/// <summary>
	/// The feature actions forward to featuresControl only when it exists, matching the defect
	/// actions.
	/// </summary>
	private void AddFeature() {
		if(featuresControl != null) {
			featuresControl.AddItem();
		}
	}
	private void EditSelectedFeature() {
		if(featuresControl != null) {
			featuresControl.EditSelectedItem();
		}
	}
	private void DeleteSelectedFeature() {
		if(featuresControl != null) {
			featuresControl.DeleteSelectedItem();
		}
	}
	private void CopyFeatureToDefect() {
		if(featuresControl != null) {
			featuresControl.CopyFeatureToDefect(false);
		}
	}
	private void CopyFeatureToTask() {
		if(featuresControl != null) {
			featuresControl.CopyFeatureToTask();
		}
	}
	private void CopyFeatureToIncident() {
		if(featuresControl != null) {
			featuresControl.CopyFeatureToIncident();
		}
	}
	private void DuplicateFeature() {
		if(featuresControl != null) {
			featuresControl.DuplicateItem();
		}
	}
	/// <summary>
	/// Uses the feature filter type; filters and tabs reload once the dialog closes, however it was
	/// closed.
	/// </summary>
	private void EditFeatureFilters() {
		using(ManageFiltersForm manageFiltersForm = new ManageFiltersForm()) {
			manageFiltersForm.SelectedFilterType = FilterTypes.Feature;
			manageFiltersForm.ShowDialog();
		}
		RefreshFilters();
		RefreshTabs();
	}

	private void PrepareFeatureGridColumns() {
		if(featuresControl != null) {
			featuresControl.PrepareItemGridColumns();
		}
	}
	private void RefreshFeatureListView() {
		RefreshFeatureListView(false);
	}
	private void RefreshFeatureListView(bool hitDatabase) {
		RefreshFeatureListView(hitDatabase, 0);
	}
	/// <summary>
	/// Follows the same reuse rule as the defect list: reload on the Features tab when asked or
	/// when the cache is empty, and drop the cache on a database refresh from any other tab.
	/// </summary>
	private void RefreshFeatureListView(bool hitDatabase, int selectedId) {
		if(_currentUser.Settings.SelectedMainTab == MainTabs.Features) {
			if(hitDatabase || _featuresDataSet == null) {
				featuresControl.RefreshItemListView(hitDatabase, selectedId);
			} else {
				RefreshDashboardMini();
			}
		} else {
			if(hitDatabase) {
				ResetFeaturesDataSet();
			}
		}
		_selectedFeatureId = 0;
	}

	/// <summary>
	/// Detaches the control before disposing, in the same order as ResetDefectsDataSet.
	/// </summary>
	private void ResetFeaturesDataSet() {
		featuresControl.ItemsCountDataSet = null;
		featuresControl.ItemsDataSet = null;
		if(_featuresDataSet != null) {
			_featuresDataSet.Dispose();
			_featuresDataSet = null;
		}
		if(_featuresCountDataSet != null) {
			_featuresCountDataSet.Dispose();
			_featuresCountDataSet = null;
		}
	}

	/// <summary>
	/// Fills the shared feature fields with the same page-type choice and vote-group correction as
	/// the defect version, and then hands them to featuresControl.
	/// </summary>
	private void RefreshFeaturesDataSet(int selectedProjectId, bool includeArchived, bool includeInactiveProjects, bool includeSubprojects) {
		Features features = new Features();
		PageIdType pageId = PageIdType.None;
		switch(_currentUser.Settings.UserView.SelectedTreeViewTab) {
			case UserSettings.TreeViewTabs.Projects: {
					pageId = PageIdType.Project;
				}
				break;
			case UserSettings.TreeViewTabs.Customers: {
					// SelectedCustomerId 0 gives Customer; any other id gives CustomerPortal.
					pageId = _currentUser.Settings.UserView.SelectedCustomerId == 0 ?
						PageIdType.Customer :
						PageIdType.CustomerPortal;
				}
				break;
			case UserSettings.TreeViewTabs.Releases: {
					pageId = PageIdType.Release;
				}
				break;
			case UserSettings.TreeViewTabs.Users: {
					pageId = PageIdType.User;
				}
				break;
		}
		// Must stay above the two queries, since they are passed _currentUser.
		if(!_gs.UseVoting && _currentUser.Settings.GroupField == "VoteAverage") {
			// user is grouping by votes, but gs has voting turned off
			_currentUser.Settings.GroupField = string.Empty;
		}
		_featuresCountDataSet = features.GetTotalItemsCount(pageId, _currentUser);
		_featuresDataSet = features.GetPage(pageId, 0, 0, _currentUser, false);
		featuresControl.ItemsCountDataSet = _featuresCountDataSet;
		featuresControl.ItemsDataSet = _featuresDataSet;
	}

	private void RefreshFeatureMenu() {
		int projectId = _currentUser.Settings.UserView.SelectedProjectId;

		// The feature import entry is gated by the Import right, which every kind shares, and the
		// export entry by the features' own export right, as the features tab's export button is.
		importFeaturesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Defects_Import);
		exportFeaturesToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_ExportGrid);
		featureExportFieldsToolStripMenuItem.Enabled = exportFeaturesToolStripMenuItem.Enabled;

		// New is checked against the selected tree project. The edit, delete, duplicate and copy
		// entries are checked against the current feature's own project.
		newFeatureToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.Feature_Add);
		// Per-item entries need the Features tab in front and a current feature. They are disabled
		// while a feature is being edited, because _currentFeature is null then.
		if(_currentUser.Settings.SelectedMainTab == MainTabs.Features && _currentFeature != null) {
			editFeatureToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Feature_Edit);
			deleteFeatureToolStripMenuItem.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Feature_Delete);
			duplicateFeatureToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Feature_Add);
			// Copy to defect needs the global ItemDuplicate right and Defect_Add in the feature's
			// project. The task and incident copies swap in Task_Add and Incident_Add.
			copyFeatureToDefectToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Defect_Add);
			copyFeatureToTaskToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Task_Add);
			copyFeatureToIncidentToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemDuplicate) && _currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Incident_Add);
		} else {
			editFeatureToolStripMenuItem.Enabled = false;
			deleteFeatureToolStripMenuItem.Enabled = false;
			duplicateFeatureToolStripMenuItem.Enabled = false;
			copyFeatureToDefectToolStripMenuItem.Enabled = false;
			copyFeatureToTaskToolStripMenuItem.Enabled = false;
			copyFeatureToIncidentToolStripMenuItem.Enabled = false;
		}
		// The copy targets are shown or hidden by the global defect, task and incident tab
		// settings, separately from their Enabled state.
		copyFeatureToDefectToolStripMenuItem.Visible = _gs.MainTabSettings.ShowDefectsTab;
		copyFeatureToTaskToolStripMenuItem.Visible = _gs.MainTabSettings.ShowTasksTab;
		copyFeatureToIncidentToolStripMenuItem.Visible = _gs.MainTabSettings.ShowIncidentsTab;
	}
	#endregion
	#region ItemListView Events
	/// <summary>
	/// Skipped while _currentUser is still null. During an edit it stores null, so the rebuilt menu
	/// disables the per-feature entries.
	/// </summary>
	private void featuresControl_SelectedFeatureChanged(object sender, EventArgs e) {
		if(_currentUser == null) { return; } // in case this is fired from setup 
		if(!featuresControl.EditItemMode) {
			_currentFeature = featuresControl.CurrentFeature;
		} else {
			_currentFeature = null;
		}

		RefreshMainMenu();
	}
	#endregion
	#region ItemControl Events
	/// <summary>
	/// Passes the target item to the matching SwitchTo method.
	/// </summary>
	private void featuresControl_FeatureCopiedToDefect(Defect defect) {
		SwitchToDefect(defect);
	}
	private void featuresControl_FeatureCopiedToTask(Task task) {
		SwitchToTask(task);
	}
	#endregion
	#endregion
}
}
