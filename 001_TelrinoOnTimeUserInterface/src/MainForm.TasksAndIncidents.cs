/*
 * Connects the main window's feature, task and incident menus and item-control events to the
 * embedded item controls (featuresControl, tasksControl, incidentsControl), and applies saved
 * views to the tree panels. Most menu clicks go through a thin wrapper that does nothing when the
 * matching control has not been created. For tasks and incidents, the form owns a page data set
 * and a count data set in fields; it loads them, hands them to the control, and detaches and
 * disposes them on reset. Selection-change events store the current item, and the Refresh…Menu
 * methods use it with the user's permissions to enable or disable the item-specific commands.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;
using WindowsForms = System.Windows.Forms;
using Telrino.Plugins;
using Exception = System.Exception;
using WPFWindow = System.Windows.Window;

namespace Telrino.OnTime.UserInterface
{
    public sealed partial class MainForm : Form
    {
        #region Feature Methods

        /// <summary>
        /// Hands the incident that featuresControl just created from a feature to SwitchToIncident,
        /// so the main window moves to the new item.
        /// </summary>
        private void featuresControl_FeatureCopiedToIncident(Incident incident)
        {
            SwitchToIncident(incident);
        }

        #region Context Menu

        /// <summary>
        /// The feature context-menu handlers only forward to the feature wrapper methods, so menu
        /// behaviour and any other caller of those wrappers stay in step.
        /// </summary>
        private void newFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddFeature();
        }

        private void editFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSelectedFeature();
        }

        private void deleteFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedFeature();
        }

        private void duplicateFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateFeature();
        }

        private void copyFeatureToDefectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyFeatureToDefect();
        }

        private void copyFeatureToTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyFeatureToTask();
        }

        private void copyFeatureToIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyFeatureToIncident();
        }

        /// <summary>
        /// Lets the user choose which feature columns are exported and saves the choice in the
        /// user's settings.
        /// </summary>
        private void featureExportFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leaves the stored export settings unchanged when the features tab control does not
            // exist.
            if (featuresControl == null)
                return;

            // Fills a settings object from the user's stored string so the dialog opens with the
            // current column choice checked.
            var settings = new FeatureExportSettings();
            settings.SetSettings(_currentUser.Settings.FeaturesExportSettings);
            using (var f = new EditGridSettingsForm())
            {
                f.FormTitle = Localizer.PreferencesForm.GetString("gridSettings_ExportTitle");
                f.GroupTitle = Localizer.PreferencesForm.GetString("gridSettings_SelectExportColumns");
                f.Settings = settings;
                // Writes the settings back only on OK; closing or cancelling the dialog keeps the
                // previous export columns.
                if (f.ShowDialog() == DialogResult.OK)
                    _currentUser.Settings.FeaturesExportSettings = f.Settings.GetSettings();
            }
        }

        private void exportFeaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (featuresControl != null)
                featuresControl.ExportFeatures();
        }

        private void importFeaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import(TemplateTypes.FeaturesList);
        }

        private void featureFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditFeatureFilters();
        }

        private void featuresWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManageWorkflow(ItemTypes.Feature);
        }

        private void manageFeaturesViewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowManageViewsForm(ItemTypes.Feature);
        }

        /// <summary>
        /// Clears the shared Cache and then forces a reload from the database; without true the
        /// list would only be redrawn from the data already loaded.
        /// </summary>
        private void refreshFeaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cache.ResetAll();
            RefreshFeatureListView(true);
        }
        #endregion

        #endregion

        #region Task Methods

        /// <summary>
        /// Each task wrapper below checks tasksControl for null first, so a menu command does
        /// nothing, and throws nothing, when the tasks control has not been built.
        /// </summary>
        private void AddTask()
        {
            if (tasksControl != null)
                tasksControl.AddItem();
        }

        private void EditSelectedTask()
        {
            if (tasksControl != null)
                tasksControl.EditSelectedItem();
        }

        private void DeleteSelectedTask()
        {
            if (tasksControl != null)
                tasksControl.DeleteSelectedItem();
        }

        private void DuplicateTask()
        {
            if (tasksControl != null)
                tasksControl.DuplicateItem();
        }

        private void CopyTaskToDefect()
        {
            if (tasksControl != null)
                tasksControl.CopyTaskToDefect();
        }

        private void CopyTaskToFeature()
        {
            if (tasksControl != null)
                tasksControl.CopyTaskToFeature();
        }

        private void CopyTaskToIncident()
        {
            if (tasksControl != null)
                tasksControl.CopyTaskToIncident();
        }

        /// <summary>
        /// Shows the filter manager opened on task filters as a modal dialog, then reloads the
        /// filter list and redraws the task list.
        /// </summary>
        private void EditTaskFilters()
        {
            using (var f = new ManageFiltersForm())
            {
                f.SelectedFilterType = FilterTypes.Tasks;
                f.ShowDialog();
            }

            // Runs whatever the dialog result was, because filters may have been added, changed or
            // deleted before the dialog was closed; the list refresh does not hit the database.
            RefreshFilters();
            RefreshTaskListView();
        }

        private void PrepareTaskGridColumns()
        {
            if (tasksControl != null)
                tasksControl.PrepareItemGridColumns();
        }

        /// <summary>
        /// The overload chain defaults to no database hit and no item to reselect (id 0).
        /// </summary>
        private void RefreshTaskListView()
        {
            RefreshTaskListView(false);
        }

        private void RefreshTaskListView(bool hitDatabase)
        {
            RefreshTaskListView(hitDatabase, 0);
        }

        /// <summary>
        /// Reloads the task list only when the Tasks tab is the selected main tab; otherwise, on a
        /// database refresh, it throws away the loaded sets so that a later refresh made while the
        /// tab is active finds _tasksDataSet null and reloads through the control.
        /// </summary>
        private void RefreshTaskListView(bool hitDatabase, int selectedId)
        {
            if (_currentUser.Settings.SelectedMainTab == MainTabs.Task)
            {
                // A null data set also forces the control path, so the first refresh after a reset
                // reloads even when hitDatabase is false; with data already loaded, only the mini
                // dashboard is refreshed.
                if (hitDatabase || _tasksDataSet == null)
                    tasksControl.RefreshItemListView(hitDatabase, selectedId);
                else
                    RefreshDashboardMini();
            }
            else
            {
                if (hitDatabase)
                    ResetTasksDataSet();
            }

            // Cleared on every path, including when the Tasks tab is not active.
            _selectedTaskId = 0;
        }

        /// <summary>
        /// Detaches both task data sets from tasksControl, disposes them and nulls the fields; safe
        /// to call again when they are already null.
        /// </summary>
        private void ResetTasksDataSet()
        {
            // The control is detached before the sets are disposed so that it never keeps a
            // reference to a disposed data set.
            tasksControl.ItemsCountDataSet = null;
            tasksControl.ItemsDataSet = null;
            if (_tasksDataSet != null)
            {
                _tasksDataSet.Dispose();
                _tasksDataSet = null;
            }
            if (_tasksCountDataSet != null)
            {
                _tasksCountDataSet.Dispose();
                _tasksCountDataSet = null;
            }
        }

        /// <summary>
        /// Loads the item count and one page of tasks for the page type that matches the selected
        /// tree tab, stores both in fields and gives them to tasksControl.
        /// </summary>
        private void RefreshTasksDataSet(int selectedProjectId, bool includeCompleted, bool includeArchived,
                                         bool includeInactiveProjects, bool includeSubprojects)
        {
            var tasks = new Tasks();
            // Project is the default and is kept for the Projects tab and for any tab the switch
            // does not list.
            var pageId = PageIdType.Project;
            switch (_currentUser.Settings.UserView.SelectedTreeViewTab)
            {
                case UserSettings.TreeViewTabs.Customers:
                    // On the Customers tab a selected customer id of 0 gives NoCustomer; for
                    // example, id 0 gives NoCustomer and id 12 gives Customer.
                    pageId = _currentUser.Settings.UserView.SelectedCustomerId == 0
                                 ? PageIdType.NoCustomer
                                 : PageIdType.Customer;
                    break;
                case UserSettings.TreeViewTabs.Users:
                    pageId = PageIdType.User;
                    break;
                case UserSettings.TreeViewTabs.Releases:
                    pageId = PageIdType.Release;
                    break;
            }

            // When voting is turned off globally, a grouping on VoteAverage is cleared from the
            // user's settings before _currentUser is passed to the queries below.
            if (!_gs.UseVoting && _currentUser.Settings.GroupField == "VoteAverage")
                _currentUser.Settings.GroupField = string.Empty;

            // Both results are kept in fields, which lets ResetTasksDataSet dispose them later;
            // the count is loaded before the page.
            _tasksCountDataSet = tasks.GetTotalItemsCount(pageId, _currentUser);
            _tasksDataSet = tasks.GetPage(pageId, 0, 0, _currentUser, false);
            
            // The count set is assigned to the control before the page set, as ResetTasksDataSet
            // also does when clearing them.
            tasksControl.ItemsCountDataSet = _tasksCountDataSet;
            tasksControl.ItemsDataSet = _tasksDataSet;
        }

        /// <summary>
        /// Sets the enabled state and visibility of the task menu items from the user's global and
        /// per-project permissions, and from the current task.
        /// </summary>
        private void RefreshTaskMenu()
        {
            int currentProjectId = _currentUser.Settings.UserView.SelectedProjectId;

            // Import and export are global permissions; the export-fields item follows the export
            // item, so column choice is offered only to users who may export.
            importTasksToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.TaskImport);
            exportTasksToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.TaskExport);
            taskExportFieldsToolStripMenuItem.Enabled = exportTasksToolStripMenuItem.Enabled;

            // Creating a task is checked against the project selected in the tree, not against the
            // project of the current task.
            newTaskToolStripMenuItem.Enabled =
                _currentUser.Permissions.HasProjectFeatureAccess(currentProjectId, SecuredProjectFeatures.CreateTask);

            // Item commands need both the Tasks tab to be active and a current task; in edit mode
            // the selection handler sets _currentTask to null, which disables them all.
            if (_currentUser.Settings.SelectedMainTab == MainTabs.Task &&
                _currentTask != null)
            {
                // Edit and delete are checked against the project the selected task belongs to,
                // which can differ from the project selected in the tree.
                editTaskToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                     SecuredProjectFeatures.ModifyTask);
                deleteTaskToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                     SecuredProjectFeatures.DeleteTask);

                // Duplicate and the copy commands need the global ItemShortcuts right and also the
                // right to create the target item type in the task's project; for example, copying
                // to a defect needs CreateDefect.
                duplicateTaskToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId, SecuredProjectFeatures.CreateTask);
                copyTaskToDefectToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                     SecuredProjectFeatures.CreateDefect);
                copyTaskToFeatureToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                     SecuredProjectFeatures.CreateFeature);
                copyTaskToIncidentToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentTask.ProjectId,
                                                                     SecuredProjectFeatures.CreateIncident);
            }
            else
            {
                // With no usable selection every item-specific command is disabled, whatever the
                // permissions.
                editTaskToolStripMenuItem.Enabled = false;
                deleteTaskToolStripMenuItem.Enabled = false;
                duplicateTaskToolStripMenuItem.Enabled = false;
                copyTaskToDefectToolStripMenuItem.Enabled = false;
                copyTaskToFeatureToolStripMenuItem.Enabled = false;
                copyTaskToIncidentToolStripMenuItem.Enabled = false;
            }

            // Visibility follows the global tab settings and is set apart from Enabled, so a copy
            // target whose main tab is hidden gets no menu item even when the user could create
            // it.
            copyTaskToDefectToolStripMenuItem.Visible = _gs.MainTabSettings.ShowDefectsTab;
            copyTaskToFeatureToolStripMenuItem.Visible = _gs.MainTabSettings.ShowFeaturesTab;
            copyTaskToIncidentToolStripMenuItem.Visible = _gs.MainTabSettings.ShowIncidentsTab;
        }

        /// <summary>
        /// Keeps _currentTask in step with the control's selection and then refreshes the main
        /// menu.
        /// </summary>
        private void tasksControl_SelectedTaskChanged(object sender, EventArgs e)
        {
            // Ignored while no user is set, since the menu refresh reads _currentUser.
            if (_currentUser == null)
                return;

            // While the control is editing an item the current task is treated as none, so item
            // commands cannot act on a record that is being edited.
            if (!tasksControl.EditItemMode)
                _currentTask = tasksControl.CurrentTask;
            else
                _currentTask = null;

            RefreshMainMenu();
        }

        /// <summary>
        /// The three handlers below pass the item created from a task to the matching SwitchTo
        /// method, so the window moves to the new item.
        /// </summary>
        private void tasksControl_TaskCopiedToDefect(Defect defect)
        {
            SwitchToDefect(defect);
        }

        private void tasksControl_TaskCopiedToFeature(Feature feature)
        {
            SwitchToFeature(feature);
        }

        private void tasksControl_TaskCopiedToIncident(Incident incident)
        {
            SwitchToIncident(incident);
        }

        #region Context Menu

        private void newTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTask();
        }

        private void editTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSelectedTask();
        }

        private void deleteTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedTask();
        }

        private void duplicateTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateTask();
        }

        private void copyTaskToDefectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyTaskToDefect();
        }

        private void copyTaskToFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyTaskToFeature();
        }

        private void copyTaskToIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyTaskToIncident();
        }

        /// <summary>
        /// Same flow as the feature export-fields handler, reading and writing TasksExportSettings;
        /// the stored value changes only on OK.
        /// </summary>
        private void taskExportFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tasksControl == null)
                return;

            var settings = new TaskExportSettings();
            settings.SetSettings(_currentUser.Settings.TasksExportSettings);
            using (var f = new EditGridSettingsForm())
            {
                f.FormTitle = Localizer.PreferencesForm.GetString("gridSettings_ExportTitle");
                f.GroupTitle = Localizer.PreferencesForm.GetString("gridSettings_SelectExportColumns");
                f.Settings = settings;
                if (f.ShowDialog() == DialogResult.OK)
                    _currentUser.Settings.TasksExportSettings = f.Settings.GetSettings();
            }
        }

        private void exportTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tasksControl != null)
                tasksControl.ExportTasks();
        }

        private void importTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import(TemplateTypes.TasksList);
        }

        private void taskFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditTaskFilters();
        }

        private void tasksWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManageWorkflow(ItemTypes.Task);
        }

        private void manageTasksViewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowManageViewsForm(ItemTypes.Task);
        }

        /// <summary>
        /// Clears the Cache and forces a database reload of the task list, or a reset of its data
        /// sets if the Tasks tab is not active.
        /// </summary>
        private void refreshTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cache.ResetAll();
            RefreshTaskListView(true);
        }
        #endregion

        #endregion

        #region Incident Methods

        /// <summary>
        /// The incident wrappers check incidentsControl for null in the same way as the task
        /// wrappers.
        /// </summary>
        private void AddIncident()
        {
            if (incidentsControl != null)
                incidentsControl.AddItem();
        }

        private void EditSelectedIncident()
        {
            if (incidentsControl != null)
                incidentsControl.EditSelectedItem();
        }

        private void DeleteSelectedIncident()
        {
            if (incidentsControl != null)
                incidentsControl.DeleteSelectedItem();
        }

        private void DuplicateIncident()
        {
            if (incidentsControl != null)
                incidentsControl.DuplicateItem();
        }

        private void CopyIncidentToDefect()
        {
            if (incidentsControl != null)
                incidentsControl.CopyIncidentToDefect(false);
        }

        private void CopyIncidentToFeature()
        {
            if (incidentsControl != null)
                incidentsControl.CopyIncidentToFeature();
        }

        private void CopyIncidentToTask()
        {
            if (incidentsControl != null)
                incidentsControl.CopyIncidentToTask();
        }

        /// <summary>
        /// Opens the filter manager on incident filters, then always reloads filters and redraws
        /// the incident list without a database hit.
        /// </summary>
        private void EditIncidentFilters()
        {
            using (var f = new ManageFiltersForm())
            {
                f.SelectedFilterType = FilterTypes.Incidents;
                f.ShowDialog();
            }

            RefreshFilters();
            RefreshIncidentListView();
        }

        private void PrepareIncidentGridColumns()
        {
            if (incidentsControl != null)
                incidentsControl.PrepareItemGridColumns();
        }

        private void RefreshIncidentListView()
        {
            RefreshIncidentListView(false);
        }

        private void RefreshIncidentListView(bool hitDatabase)
        {
            RefreshIncidentListView(hitDatabase, 0);
        }

        /// <summary>
        /// Same rules as RefreshTaskListView: reload through the control only when the Incidents
        /// tab is active and a reload is asked for or no data is loaded; otherwise a database
        /// refresh only resets the sets.
        /// </summary>
        private void RefreshIncidentListView(bool hitDatabase, int selectedId)
        {
            if (_currentUser.Settings.SelectedMainTab == MainTabs.Incident)
            {
                if (hitDatabase || _incidentsDataSet == null)
                    incidentsControl.RefreshItemListView(hitDatabase, selectedId);
                else
                    RefreshDashboardMini();
            }
            else
            {
                if (hitDatabase)
                    ResetIncidentsDataSet();
            }

            _selectedIncidentId = 0;
        }

        /// <summary>
        /// Detaches the incident data sets from the control before disposing them, then nulls the
        /// fields so the next refresh on the Incidents tab reloads them.
        /// </summary>
        private void ResetIncidentsDataSet()
        {
            incidentsControl.ItemsCountDataSet = null;
            incidentsControl.ItemsDataSet = null;
            if (_incidentsDataSet != null)
            {
                _incidentsDataSet.Dispose();
                _incidentsDataSet = null;
            }
            if (_incidentsCountDataSet != null)
            {
                _incidentsCountDataSet.Dispose();
                _incidentsCountDataSet = null;
            }
        }

        /// <summary>
        /// Picks the page type from the selected tree tab exactly as RefreshTasksDataSet does,
        /// clears a VoteAverage grouping when voting is off, then loads the count and the page and
        /// gives both to incidentsControl.
        /// </summary>
        private void RefreshIncidentsDataSet(int selectedProjectId, bool includeArchived, bool includeInactiveProjects,
                                             bool includeSubprojects)
        {
            var incidents = new Incidents();
            var pageId = PageIdType.Project;
            switch (_currentUser.Settings.UserView.SelectedTreeViewTab)
            {
                case UserSettings.TreeViewTabs.Customers:
                    pageId = _currentUser.Settings.UserView.SelectedCustomerId == 0
                                 ? PageIdType.NoCustomer
                                 : PageIdType.Customer;
                    break;
                case UserSettings.TreeViewTabs.Users:
                    pageId = PageIdType.User;
                    break;
                case UserSettings.TreeViewTabs.Releases:
                    pageId = PageIdType.Release;
                    break;
            }

            if (!_gs.UseVoting && _currentUser.Settings.GroupField == "VoteAverage")
                _currentUser.Settings.GroupField = string.Empty;

            _incidentsCountDataSet = incidents.GetTotalItemsCount(pageId, _currentUser);
            _incidentsDataSet = incidents.GetPage(pageId, 0, 0, _currentUser, false);

            incidentsControl.ItemsCountDataSet = _incidentsCountDataSet;
            incidentsControl.ItemsDataSet = _incidentsDataSet;
        }

        /// <summary>
        /// Builds the incident menu state in the same way as RefreshTaskMenu, using incident
        /// permissions and _currentIncident.
        /// </summary>
        private void RefreshIncidentMenu()
        {
            int currentProjectId = _currentUser.Settings.UserView.SelectedProjectId;

            // Import is tied to the general Import right here, while export is tied to the
            // incidents grid export right; export fields again follows export.
            importIncidentsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Import);
            exportIncidentsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Incidents_ExportGrid);
            incidentExportFieldsToolStripMenuItem.Enabled = exportIncidentsToolStripMenuItem.Enabled;

            newIncidentToolStripMenuItem.Enabled =
                _currentUser.Permissions.HasProjectFeatureAccess(currentProjectId, SecuredProjectFeatures.CreateIncident);

            // Item commands are enabled only when the Incidents tab is active and an incident is
            // selected outside edit mode.
            if (_currentUser.Settings.SelectedMainTab == MainTabs.Incident &&
                _currentIncident != null)
            {
                editIncidentToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.ModifyIncident);
                deleteIncidentToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.DeleteIncident);

                // Duplicate and copy commands need ItemShortcuts plus the right to create the
                // target type in the incident's own project.
                duplicateIncidentToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.CreateIncident);
                copyIncidentToDefectToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.CreateDefect);
                copyIncidentToFeatureToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.CreateFeature);
                copyIncidentToTaskToolStripMenuItem.Enabled =
                    _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ItemShortcuts) &&
                    _currentUser.Permissions.HasProjectFeatureAccess(_currentIncident.ProjectId,
                                                                     SecuredProjectFeatures.CreateTask);
            }
            else
            {
                editIncidentToolStripMenuItem.Enabled = false;
                deleteIncidentToolStripMenuItem.Enabled = false;
                duplicateIncidentToolStripMenuItem.Enabled = false;
                copyIncidentToDefectToolStripMenuItem.Enabled = false;
                copyIncidentToFeatureToolStripMenuItem.Enabled = false;
                copyIncidentToTaskToolStripMenuItem.Enabled = false;
            }

            // Copy targets are shown only for main tabs enabled in the global tab settings.
            copyIncidentToDefectToolStripMenuItem.Visible = _gs.MainTabSettings.ShowDefectsTab;
            copyIncidentToFeatureToolStripMenuItem.Visible = _gs.MainTabSettings.ShowFeaturesTab;
            copyIncidentToTaskToolStripMenuItem.Visible = _gs.MainTabSettings.ShowTasksTab;
        }

        /// <summary>
        /// Stores the control's current incident, or null while it is in edit mode, then refreshes
        /// the main menu; ignored while no user is set.
        /// </summary>
        private void incidentsControl_SelectedIncidentChanged(object sender, EventArgs e)
        {
            if (_currentUser == null)
                return;

            if (!incidentsControl.EditItemMode)
                _currentIncident = incidentsControl.CurrentIncident;
            else
                _currentIncident = null;

            RefreshMainMenu();
        }

        /// <summary>
        /// Each copied-item handler passes the new defect, feature or task to the matching SwitchTo
        /// method.
        /// </summary>
        private void incidentsControl_IncidentCopiedToDefect(Defect defect)
        {
            SwitchToDefect(defect);
        }

        private void incidentsControl_IncidentCopiedToFeature(Feature feature)
        {
            SwitchToFeature(feature);
        }

        private void incidentsControl_IncidentCopiedToTask(Task task)
        {
            SwitchToTask(task);
        }
        #region Context Menu

        private void newIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddIncident();
        }

        private void editIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSelectedIncident();
        }

        private void deleteIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedIncident();
        }

        private void duplicateIncidentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateIncident();
        }

        private void copyIncidentToDefectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyIncidentToDefect();
        }

        private void copyIncidentToFeatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyIncidentToFeature();
        }

        private void copyIncidentToTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyIncidentToTask();
        }

        /// <summary>
        /// Builds the incident export settings inside the dialog's using block and stores the
        /// result in IncidentsExportSettings only when the user confirms with OK.
        /// </summary>
        private void incidentExportFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (incidentsControl == null)
                return;

            using (var f = new EditGridSettingsForm())
            {
                f.FormTitle = Localizer.PreferencesForm.GetString("gridSettings_ExportTitle");
                f.GroupTitle = Localizer.PreferencesForm.GetString("gridSettings_SelectExportColumns");
                var settings = new IncidentExportSettings();
                settings.SetSettings(_currentUser.Settings.IncidentsExportSettings);
                f.Settings = settings;
                if (f.ShowDialog() == DialogResult.OK)
                    _currentUser.Settings.IncidentsExportSettings = f.Settings.GetSettings();
            }
        }

        private void exportIncidentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (incidentsControl != null)
                incidentsControl.ExportIncidents();
        }

        private void importIncidentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import(TemplateTypes.IncidentsList);
        }

        private void incidentFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditIncidentFilters();
        }

        private void incidentsWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManageWorkflow(ItemTypes.Incident);
        }

        /// <summary>
        /// Shows the escalation manager modally; nothing on this form is refreshed after it closes.
        /// </summary>
        private void incidentsEscalationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var f = new ManageEscalationsForm())
                f.ShowDialog();
        }

        private void manageIncidentsViewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowManageViewsForm(ItemTypes.Incident);
        }

        /// <summary>
        /// Clears the Cache and forces a database reload of the incident list.
        /// </summary>
        private void refreshIncidentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cache.ResetAll();
            RefreshIncidentListView(true);
        }
        #endregion

        #endregion

        #region ViewAPI

        /// <summary>
        /// After the modal views manager closes, refreshes the views menu on every item control
        /// that exists, not only on the one for itemType.
        /// </summary>
        private void ShowManageViewsForm(ItemTypes itemType)
        {
            using (var f = new ManageViewsForm(itemType))
                f.ShowDialog();

            // Each control is checked because a tab's control may not have been created yet.
            if (defectsControl != null)
                defectsControl.RefreshViewsMenu();
            if (featuresControl != null)
                featuresControl.RefreshViewsMenu();
            if (tasksControl != null)
                tasksControl.RefreshViewsMenu();
            if (incidentsControl != null)
                incidentsControl.RefreshViewsMenu();
        }

        /// <summary>
        /// Applies a saved view to the tree panels: the tree tab first, then the project, customer,
        /// user and release selections, each only when the view uses it and that tab is visible in
        /// the view.
        /// </summary>
        private void ViewApplied(object sender, ViewAppliedEventArgs ea)
        {
            // apply tree view data first if it is visible
            if (ea.View.UseTreeViewSelection)
            {
                // Tabs are reloaded before one is selected, so the selection below applies to the
                // tab set of the new view.
                LoadTreeViewTabs();

                // The selected tab is changed only when the view's tab differs from the one in the
                // previous view data.
                if (ea.View.UserData.SelectedTreeViewTab != ea.OldViewData.UserData.SelectedTreeViewTab)
                {
                    // Falls back to Projects when the user lacks the tree-view right for the tab
                    // the view asks for; for example, a view on Users without TreeViewUsers opens
                    // Projects.
                    UserSettings.TreeViewTabs selectedTab = UserSettings.TreeViewTabs.Projects;
                    switch (ea.View.UserData.SelectedTreeViewTab)
                    {
                        case UserSettings.TreeViewTabs.Customers:
                            if (_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.TreeViewCustomers))
                                selectedTab = ea.View.UserData.SelectedTreeViewTab;
                            break;
                        case UserSettings.TreeViewTabs.Users:
                            if (_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.TreeViewUsers))
                                selectedTab = ea.View.UserData.SelectedTreeViewTab;
                            break;
                        case UserSettings.TreeViewTabs.Releases:
                            if (_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.TreeViewReleases))
                                selectedTab = ea.View.UserData.SelectedTreeViewTab;
                            break;
                    }
                    // The tab strip identifies pages by an int tag, so the enum value is cast.
                    treeViewAxoTabStrip.SelectedTabPageTag = (int) selectedTab;

                }
            }

            // set projects selection 
            if (ea.View.UseProjectSelection && ea.View.UserData.VisibleTreeViewTabs.Contains(UserSettings.TreeViewTabs.Projects))
            {
                // Only a project tree that has already loaded is refreshed.
                if (projectsTreeControl.Loaded)
                    projectsTreeControl.RefreshData();
                // When the view selects a different project, the customer and user trees are told
                // their selected project is no longer valid, so they do not keep showing the old
                // one.
                if (ea.View.UserData.SelectedProjectId != ea.OldViewData.UserData.SelectedProjectId)
                {
                    if (customersTreeControl.Loaded)
                        customersTreeControl.InvalidateSelectedProject();
                    if (usersTreeControl.Loaded)
                        usersTreeControl.InvalidateSelectedProject();
                }
            }

            // set customer selection
            if (ea.View.UseCustomerSelection && customersTreeControl.Loaded && ea.View.UserData.VisibleTreeViewTabs.Contains(UserSettings.TreeViewTabs.Customers))
            {
                // Customer and user trees first read the new selection from user settings and then
                // reload, so they show the view's choice.
                customersTreeControl.InitFromUserSettings();
                customersTreeControl.RefreshData();
            }

            // set user selection
            if (ea.View.UseUserSelection && usersTreeControl.Loaded && ea.View.UserData.VisibleTreeViewTabs.Contains(UserSettings.TreeViewTabs.Users))
            {
                usersTreeControl.InitFromUserSettings();
                usersTreeControl.RefreshData();
            }

            // set release selection
            if (ea.View.UseReleasesSelection && releasesTreeControl.Loaded && ea.View.UserData.VisibleTreeViewTabs.Contains(UserSettings.TreeViewTabs.Releases))
            {
                // The releases tree is only reloaded here, with no settings step before it.
                releasesTreeControl.RefreshData();
            }
        }

        #endregion
    }
}
