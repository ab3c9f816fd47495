/*
 * Builds and runs the application's main window: it restores the saved layout, shows menus
 * according to the user's permissions and the activation key, and keeps focus on the right child
 * control across dialogs. OnLoad runs the startup sequence: localize, apply preferences, build
 * tabs and menus, raise FormLoadedEvent, show startup dialogs, then open any pending item. When
 * closing, it checks the selected tab through VerifyLeave, closes secondary windows, saves
 * settings, releases the user's lock and clears caches. HandleF5, the user options dialog and the
 * management console handler each repeat parts of the load sequence. Restarts work by setting
 * OnTimeApplication.RestartForm and then calling Close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;
using System.Globalization;
using Microsoft.ConsultingServices.HtmlEditor;

namespace Telrino.OnTime.UserInterface
{
	public sealed partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised from OnLoad after the tabs, menus and the optional user dashboard are set up, but
		/// before the management console or welcome screen is shown.
		/// </summary>
		public event EventHandler FormLoadedEvent;

		private void OnFormLoadedEvent()
		{
			// Checks for subscribers first, so raising the event with no handler attached does not
			// throw a NullReferenceException.
			if (FormLoadedEvent != null)
			{
				FormLoadedEvent(this, EventArgs.Empty);
			}
		}

		#region MainForm Event Handlers

		/// <summary>
		/// Gives focus back to the control that was remembered at the last Deactivate. An
		/// HtmlEditorControl2 gets Focus called through that type rather than through Control.
		/// </summary>
		private void MainForm_Activated(Object sender, EventArgs e)
		{
			if (lastFocusedControl != null)
			{
				HtmlEditorControl2 ctrl = lastFocusedControl as HtmlEditorControl2;
				if(ctrl != null)
				{
					ctrl.Focus();
				}
				else
				{
					lastFocusedControl.Focus();
				}
			}
		}

		private void MainForm_Deactivate(Object sender, EventArgs e)
		{
			// Stores the focused child found by UIUtils.GetFocusedControl, so that Activated, or
			// re-enabling the form, can give it back.
			lastFocusedControl = UIUtils.GetFocusedControl(Controls);
		}	

		// Mono disables the window while a dialog is shown; with no window manager it raises no
		// Activated when the dialog closes, and no control would have the keys again.
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Enabling replays the Activated logic and disabling replays Deactivate, so focus is
			// stored before a dialog opens and restored after it closes.
			if (Enabled)
				MainForm_Activated(this, e);
			else
				MainForm_Deactivate(this, e);
		}

		[STAThread]
		protected override void OnLoad(System.EventArgs e)
		{			
			// _formLoading stays true from here until the startup forms have been shown and the
			// loading sequence is done.
			_formLoading = true;

			base.OnLoad(e);

			// Stops right after base.OnLoad in the designer, or when _rm is not set, because every
			// later step reads resource strings or the current user.
			if (DesignMode || _rm == null)
				return;
			
			// The key loaded into _ak drives the menu checks below, the trial-key conversion and
			// the management console.
			_ak = ActivationKey.Deserialize();

			// The help entries appear only when their .chm file is in the folder from
			// Utils.GetWinAppPath. The path is joined by plain concatenation, so that folder path
			// must end with a separator.
			adminGuideToolStripMenuItem.Visible = File.Exists(Utils.GetWinAppPath() + "OnTime_Administrator's_Guide.chm");
			userGuideToolStripMenuItem.Visible = File.Exists(Utils.GetWinAppPath() + "OnTime_for_Windows_User's_Guide.chm");

			hostedDashboardToolStripMenuItem.Visible = _currentUser.Permissions.IsAdmin() && _gs.IsHosted;

			var showActivationKey = _ak.IsBuiltInKey() && _currentUser.Permissions.IsAdmin();
			// The separator shows when the activation-key item applies (built-in key and admin
			// user) or whenever DataTools.UseWebService is false.
			activationKeyToolStripSeparator.Visible = showActivationKey || !DataTools.UseWebService();

			var isAdmin = _currentUser.Permissions.IsAdmin();

			exceptionViewerToolStripMenuItem.Visible = isAdmin;
			// Metrics needs all three: an admin user, UseWebService false, and OnTimeMetrics.exe
			// present in the application folder.
			metricsToolStripMenuItem.Visible = isAdmin && !DataTools.UseWebService() && File.Exists(Utils.GetWinAppPath() + "OnTimeMetrics.exe");
			toolStripSeparator23.Visible = isAdmin;

			// Lets the project tree ask for project custom field management without knowing about
			// the management console; it calls back into ManageProjectCustomFields.
			projectsTreeControl.ManageCustomFieldsDelegate = new MethodInvoker(ManageProjectCustomFields);

			// Localization runs before the preferences and tabs are set up, so the title built in
			// GetUserName and the menu text are translated before ShowStartupForms makes the
			// window visible.
			Localize();

			SetUserPreferences();

			CheckCustomerPortalMenu();

			// HandleF5 and the system-options handler repeat this reports, tabs and menus sequence
			// when data or settings change.
			RefreshReportsMenu();
			LoadTabs();
			LoadTreeViewTabs();
			RefreshTabs(true);
			RefreshMainMenuOnLoad();
			RefreshMainMenu();

            if(_currentUser.Settings.UserDashboardSettings.ShowOnStartup)
    			RunUserDashboard();		

			OnFormLoadedEvent();
			
			ShowStartupForms();
			
			_formLoading = false;

			// _showItem, _itemType and _itemId describe an item to open at startup. It is opened
			// only after the window is visible and loading has finished.
			if (_showItem)
				ShowItem(_itemType, _itemId);

			SetUpTimer();
		}

		private void ShowItem(ItemTypes itemType, int itemId)
		{
			// The item is looked up for the current user as a standard user. Nothing is shown when
			// the lookup returns null or the user lacks view permission for that item type in its
			// project, so an unknown or forbidden id is ignored without a message.
			var onTimeItem = OnTimeItems.GetOnTimeItems(itemType).GetByItemId(itemId, _currentUser.UserId, UserTypes.Standard);
			if (onTimeItem != null)
			{
				if (!_currentUser.Permissions.HasProjectFeatureAccess(onTimeItem.ProjectId, UserSecurityCache.ViewPermission(onTimeItem.ItemType)))
					return;
				using (ViewItemForm viewItemForm = new ViewItemForm())
				{
					viewItemForm.ItemType = onTimeItem.ItemType;
					viewItemForm.OnTimeItem = onTimeItem;
					viewItemForm.ShowDialog();
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			// OnTimeApplication.WM_ONTIME_OPEN_ITEM carries the item type in WParam and the item
			// id in LParam. This message is handled here and not passed to base.WndProc; all other
			// messages are.
			if (m.Msg == OnTimeApplication.WM_ONTIME_OPEN_ITEM)
			{
				var itemType = (ItemTypes)(int)m.WParam;
				// LParam is converted through IntPtr to int, so the id must fit in an int.
				var itemId = (int)(IntPtr)m.LParam;
				ShowItem(itemType, itemId);
			}
			else
			{
				base.WndProc(ref m);		
			}
		}

		private void ShowStartupForms()
		{
			// Makes the window visible and brings it to the front, and Application.DoEvents
			// processes pending messages so it can paint before a modal dialog takes over.
			Visible = true;
			BringToFront();
			Application.DoEvents();
			// The management console takes priority: the welcome screen is checked only when the
			// console is not opened at startup.
			if (_currentUser.Settings.ShowManagementConsoleOnStartup && _currentUser.Permissions.HasManagementAccess())
				ShowManagementConsole();
			else
			{
				if (WelcomeScreen.ShowWelcomeScreen)
					ShowWelcomeScreen();
			} 
		}
		
		#endregion

		
		#region Functions
		
		private void convertKeyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The question text depends on the key's license type, Pro or Express. Any answer
			// other than OK leaves the key unchanged.
			if (MessageBox.Show(_rm.GetString(_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.Pro ? "convertTrialKey_Pro_Message" : "convertTrialKey_Express_Message"), _rm.GetString("convertTrialKey_Header"), MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;

			_ak.SwitchBuiltInTrialKey();

			// RestartForm followed by Close is the same pair used after a culture change and after
			// system-option changes. Close still goes through OnClosing, so VerifyLeave can cancel
			// it.
			OnTimeApplication.RestartForm = true;

			Close();
		}

		private void CheckCustomerPortalMenu()
		{
			// Only users who can configure the portal or manage portal accounts change these
			// items; for everyone else they keep their designer state.
			if (_currentUser != null && (_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Administration_CustomerPortal_ConfigurePortal) || _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Administration_CustomerPortal_ManageAccounts)))
			{
				ActivationKey ak = ActivationKey.Deserialize();
				// A freshly deserialized key is read here instead of _ak. With the portal licensed
				// and at least one portal user, the info item is hidden and settings are enabled
				// only for users with the configure right. Otherwise the info item is shown and
				// the settings item is hidden.
				if (ak != null && ak.HasCustomerPortal && ak.CustomerPortalUsers > 0)
				{
					customerPortalInfoToolStripMenuItem.Visible = false;
					customerPortalSettingsToolStripMenuItem.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Administration_CustomerPortal_ConfigurePortal);
				}
				else
				{
					customerPortalInfoToolStripMenuItem.Visible = true;
					customerPortalSettingsToolStripMenuItem.Visible = false;
				}
			}
		}

		#endregion

		#region Events

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Closing is cancelled when VerifyLeave refuses to leave the selected main tab. In
			// that case base.OnClosing is skipped as well, so Closing handlers do not run.
			e.Cancel = !VerifyLeave((MainTabs)axoTabStrip.SelectedTabPageTag);

			if (e.Cancel)
				return;
			
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Secondary windows are closed only if they were created and are not being disposed.
			// _planningBoardWindow is closed whenever it is not null.
			if (_dashboardForm != null && _dashboardForm.Created && !_dashboardForm.Disposing && !_dashboardForm.IsDisposed)
				_dashboardForm.Close();
			if (_userDashboardForm != null && _userDashboardForm.Created && !_userDashboardForm.Disposing && !_userDashboardForm.IsDisposed)
				_userDashboardForm.Close();
			if (_planningBoardWindow != null)
				_planningBoardWindow.Close();
			if (_manageReports != null && _manageReports.Created && !_manageReports.Disposing && !_manageReports.IsDisposed)
				_manageReports.Close();
			
			// Settings are saved and the user's lock released only when _saveSettingsOnClose is
			// set. The cache reset and the unsubscription below run in every case.
			if (_saveSettingsOnClose)
			{
				SaveUserSettings();

				LockManager lockMgr = new LockManager();
				lockMgr.ReleaseLock(_currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId);
			}

			Cache.ResetAll();

			// ManagementActionSuccess is a static event. Removing the handler stops it from
			// holding on to this form and calling it after close.
			ManagementConsole.ManagementActionSuccess -= new EventHandler<ManagementConsoleEventArgs>(ManagementConsole_ManagementActionSuccess);

			base.OnClosed(e);
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Sizes are skipped while minimized, because Size then does not reflect the usable
			// window.
			if (this.WindowState == FormWindowState.Minimized)
				return;

			// Only the control of the selected main tab is adjusted, and only when its grid has
			// collapsed to zero or less. The group area then takes half the window height, e.g.
			// 400 for an 800-pixel-high window.
			if (_currentUser.Settings.SelectedMainTab == MainTabs.Defects && defectsControl != null && defectsControl.GridHeight <= 0)
				defectsControl.GroupHeight = this.Size.Height / 2;
			
			if (_currentUser.Settings.SelectedMainTab == MainTabs.Features && featuresControl != null && featuresControl.GridHeight <= 0)
				featuresControl.GroupHeight = this.Size.Height / 2;
			if (_currentUser.Settings.SelectedMainTab == MainTabs.Tasks && tasksControl != null && tasksControl.GridHeight <= 0)
				tasksControl.GroupHeight = this.Size.Height / 2;
			
			if (_currentUser.Settings.SelectedMainTab == MainTabs.Incidents && incidentsControl != null && incidentsControl.GridHeight <= 0)
				incidentsControl.GroupHeight = this.Size.Height / 2;

			if (_currentUser.Settings.SelectedMainTab == MainTabs.Emails && emailsControl != null && emailsControl.GridHeight <= 0)
				emailsControl.GroupHeight = this.Size.Height / 2;
		}
 
		#endregion
		#region Common control events

		public void HandleF5()
		{
			try
			{
				// Caches and datasets are cleared before anything is reloaded, so the trees, tabs,
				// filters, reports and menus read fresh data. The finally block restores the
				// cursor even if a step throws.
				this.Cursor = Cursors.WaitCursor;

				Cache.ResetAll();

				GlobalSettings.ResetCache();
				ResetAllDatasets();
				ResetAuditTrailsDataSet();
				ResetEmailsDataSet();

				projectsTreeControl.RefreshData();
				RefreshTreeData();
				RefreshTabs(true);

				RefreshFilters();

				RefreshReportsMenu();

				RefreshMainMenuOnLoad();
				RefreshMainMenu();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion
		#region Initialization Procedures

		private void GetUserName()
		{
			// With first name "A" and last name "B" the name is "A B"; an empty last name leaves
			// just "A". The name is then placed into the main_Title resource format.
			string formattedUserName = _currentUser.FirstName;
			if(_currentUser.LastName.Length > 0)
				formattedUserName += " " + _currentUser.LastName;

			Text = String.Format(_rm.GetString("main_Title"), formattedUserName);

			// With ShowDatabaseInformation on, " - " and the database name read through the
			// connection string are appended, but only when that name is not empty.
			if (!_gs.ShowDatabaseInformation)
				return;

			var db = new OnTimeDatabase(_settings.ConString);
			var databaseName = db.GetDatabaseName();

			if (!String.IsNullOrEmpty(databaseName))
				Text = string.Format("{0} - {1}", Text, databaseName);
		}
 
		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);

			GetUserName();

			OnTimeApplication.LocalizeMenuItems(mainMenuStrip.Items);
			OnTimeApplication.LocalizeMenuItems(mainToolStrip.Items);
			OnTimeApplication.LocalizeMenuItems(mainTabContextMenuStrip.Items);
		}

		void SetUserPreferences()
		{
			var settings = _currentUser.Settings.WindowSettings;
			Size = new Size(settings.MainWindow.SizeWidth, settings.MainWindow.SizeHeight);
			
			var position = new Point(settings.MainWindow.LocationX, settings.MainWindow.LocationY);
			// Screen.FromPoint returns the nearest screen even for a point outside every screen,
			// so the Contains test decides. A position saved on a screen that is no longer
			// attached leads to centering instead.
			var screen = Screen.FromPoint(position);

			if ((screen != null) && screen.Bounds.Contains(position))
				Location = position;
			else
				CenterToScreen();
			
			projectPanel.Width = settings.MainWindow.TreeViewWidth;
			dashboardMiniToolStripButton.Checked = _currentUser.Settings.MiniDashboardVisible;
			dashboardMiniPanel.Height = settings.MainWindow.MiniDashboardHeight;
			activateToolStripMenuItem.Visible = !DataTools.UseWebService();

			SetFontSelections();

			// Maximizing comes after size and location are set, so restoring the window returns it
			// to the saved bounds.
			if (settings.MainWindow.IsMaximized)
				WindowState = FormWindowState.Maximized;

			// The toolbar is taken off the top panel and added to the panel for the saved docking.
			// Any value other than Bottom, Left or Right puts it back on top.
			toolStripContainer.TopToolStripPanel.Controls.Remove(mainToolStrip);

			switch(settings.MainWindow.MainToolbarDocking)
			{
				case DockStyle.Bottom:
					toolStripContainer.BottomToolStripPanel.Controls.Add(mainToolStrip);
					break;
				case DockStyle.Left:
					toolStripContainer.LeftToolStripPanel.Controls.Add(mainToolStrip);
					break;
				case DockStyle.Right:
					toolStripContainer.RightToolStripPanel.Controls.Add(mainToolStrip);
					break;
				default:
					toolStripContainer.TopToolStripPanel.Controls.Add(mainToolStrip);
					break;
			}
			
			mainToolStrip.Visible = settings.MainWindow.IsMainToolbarVisible;

			// Exactly one of the hide and show toolbar items is visible, depending on the saved
			// state.
			hideToolbarToolStripMenuItem.Visible = settings.MainWindow.IsMainToolbarVisible;
			showToolbarToolStripMenuItem.Visible = !settings.MainWindow.IsMainToolbarVisible;

			axoTabStrip.ShowTabIcons = _currentUser.Settings.ShowMainTabsIcon;
			axoTabStrip.ShowTabText = _currentUser.Settings.ShowMainTabsText;

			if (projectsControl != null)
				projectsControl.SetUserPreferences();
		}

		private void SetFontSelections()
		{
			// StringToFont turns stored font strings into fonts. The tree control is always set;
			// list controls are skipped while null. The emails and audit-trail lists get no font
			// here.
			projectsTreeControl.TreeFont = _currentUser.Settings.AppearanceSettings.ProjectTreeFont.StringToFont();
			if (defectsControl != null)
				defectsControl.ListFont = _currentUser.Settings.AppearanceSettings.DefectListFont.StringToFont();
			if (featuresControl != null)
				featuresControl.ListFont = _currentUser.Settings.AppearanceSettings.FeatureListFont.StringToFont();				
			if (tasksControl != null)
				tasksControl.ListFont = _currentUser.Settings.AppearanceSettings.TaskListFont.StringToFont();
			if (incidentsControl != null)
				incidentsControl.ListFont = _currentUser.Settings.AppearanceSettings.IncidentListFont.StringToFont();
		}

		private void SaveUserSettings()
		{
			UserSettings settings = _currentUser.Settings;
			
			WindowSettings windowSettings = settings.WindowSettings;
			// Bounds are stored only when the top-left is not negative. This keeps, for example, a
			// minimized window's off-screen position from overwriting the last normal position.
			// The maximized flag is stored in every case.
			if (Location.X >= 0 && Location.Y >= 0)
			{
				windowSettings.MainWindow.LocationX = Location.X;
				windowSettings.MainWindow.LocationY = Location.Y;
				windowSettings.MainWindow.SizeHeight = Size.Height;
				windowSettings.MainWindow.SizeWidth = Size.Width;
			}
			windowSettings.MainWindow.IsMaximized = (WindowState == FormWindowState.Maximized);

			// The selected tab tags are cast back to the enums used when the tabs were built.
			settings.UserView.SelectedTreeViewTab = (UserSettings.TreeViewTabs)treeViewAxoTabStrip.SelectedTabPageTag;
			settings.SelectedMainTab = (MainTabs)axoTabStrip.SelectedTabPageTag;

			settings.ShowMainTabsIcon = axoTabStrip.ShowTabIcons;
			settings.ShowMainTabsText = axoTabStrip.ShowTabText;

			windowSettings.MainWindow.TreeViewWidth = projectPanel.Width;
			windowSettings.MainWindow.MiniDashboardHeight = dashboardMiniPanel.Height;

			// The docking is taken from the panel that now holds the toolbar. If none of the four
			// panels matches, the stored value is left as it was.
			if (mainToolStrip.Parent == toolStripContainer.TopToolStripPanel)
				windowSettings.MainWindow.MainToolbarDocking = DockStyle.Top;
			else if (mainToolStrip.Parent == toolStripContainer.BottomToolStripPanel)
				windowSettings.MainWindow.MainToolbarDocking = DockStyle.Bottom;
			else if (mainToolStrip.Parent == toolStripContainer.LeftToolStripPanel)
				windowSettings.MainWindow.MainToolbarDocking = DockStyle.Left;
			else if (mainToolStrip.Parent == toolStripContainer.RightToolStripPanel)
				windowSettings.MainWindow.MainToolbarDocking = DockStyle.Right;

			var state = mainToolStrip.GetState();
			// A null toolbar state leaves the previously saved hidden-buttons list untouched.
			if (state != null)
				windowSettings.MainWindow.ToolbarHiddenButtons = state;

			// Search strings are kept only when the user chose to save search settings on exit.
			if (!settings.SaveSearchSettingsOnExit)
			{
				settings.DefectsView.SearchString = string.Empty;
				settings.FeaturesView.SearchString = string.Empty;
				settings.TasksView.SearchString = string.Empty;
				settings.IncidentsView.SearchString = string.Empty;
				settings.EmailsSearchString = string.Empty;
			}

			// Each child control that exists copies its own state into _currentUser.Settings
			// before anything is written to the database.
			if (projectsControl != null)
				projectsControl.SaveUserSettings();

			if (defectsControl != null)
				defectsControl.SaveUserSettings();

			if (featuresControl != null)
				featuresControl.SaveUserSettings();

			if (tasksControl != null)
				tasksControl.SaveUserSettings();

			if (incidentsControl != null)
				incidentsControl.SaveUserSettings();

			if (emailsControl != null)
				emailsControl.SaveUserSettings();

			if(mainAuditTrailControl != null)
				mainAuditTrailControl.SaveUserSettings();
			
			var usersDb = new Users();
			// The user's settings are written first, then the read-messages state.
			usersDb.UpdateUserSettings(_currentUser);

			usersDb.UpdateReadMessages(_currentUser);
		}
		#endregion

		#region User Preferences

		void ManageUserPreferences()
		{
			// The old values are captured before the dialog because UserOptionsForm writes
			// straight into _currentUser.Settings; afterwards they are compared with the new
			// values. Cancel returns without any refresh.
			string oldCultureInfo = _currentUser.Settings.CultureInfo;
			bool oldInactiveProjectsVisible = _currentUser.Settings.InactiveProjectsVisible;
			bool oldSubprojectItemsVisible = _currentUser.Settings.SubprojectItemsVisible;
			bool oldInactiveReleasesVisible = _currentUser.Settings.InactiveReleasesVisible;
			bool oldSubreleaseItemsVisible = _currentUser.Settings.SubreleaseItemsVisible;
			
			using (UserOptionsForm userOptionsForm = new UserOptionsForm())
			{
				userOptionsForm.SplitterSettingsReset += new UserOptionsForm.SplitterSettingsResetDelegate(userOptionsForm_SplitterSettingsReset);

				if (userOptionsForm.ShowDialog() != DialogResult.OK)
					return;

				bool changeCulture = oldCultureInfo != _currentUser.Settings.CultureInfo;
				
				// A culture change is applied only when the user agrees to restart. Declining
				// falls through to the ordinary refresh, and the new culture takes effect at the
				// next start.
				if (changeCulture && MessageBox.Show(_rm.GetString("main_Question_RestartAppMessage_CultureChanged"), _rm.GetString("main_Question_RestartApp"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					SaveUserSettings();
					Telrino.OnTime.DataLayer.GlobalSettings.ResetCache();

					if (_currentUser.Settings.CultureInfo.Length > 0)
					{
						try
						{
							// An invalid culture name raises ArgumentException. It is published,
							// the setting is cleared and stored, and the empty-culture branch
							// below then applies the defaults.
							Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(_currentUser.Settings.CultureInfo);
							Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
						}
						catch (ArgumentException ae)
						{
							ExceptionManager.Publish(ae);
							_currentUser.Settings.CultureInfo = string.Empty;
							new Users().UpdateUserSettings(_currentUser);
						}
					}
					if (_currentUser.Settings.CultureInfo.Length == 0)
					{
						Thread.CurrentThread.CurrentCulture = Utils.GetDefaultCultureInfo();
						Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
					}

					OnTimeApplication.RestartForm = true;

					Close();
				}
				else
				{	
					// This is true when the Projects tree tab is selected and a project visibility
					// option changed, or the Releases tab is selected and a release option
					// changed. For example, on the Releases tab, toggling InactiveProjectsVisible
					// gives false, yet the projects tree is still refreshed below.
					bool refreshControls = (((_currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.Projects) &&
						((oldInactiveProjectsVisible != _currentUser.Settings.InactiveProjectsVisible) ||
						(oldSubprojectItemsVisible != _currentUser.Settings.SubprojectItemsVisible)))
						||
						((_currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.Releases) &&
						((oldInactiveReleasesVisible != _currentUser.Settings.InactiveReleasesVisible) ||
						(oldSubreleaseItemsVisible != _currentUser.Settings.SubreleaseItemsVisible))));
				
					if (refreshControls)
						ResetAllDatasets();

					SetFontSelections();

					if (oldInactiveProjectsVisible != _currentUser.Settings.InactiveProjectsVisible)
						projectsTreeControl.RefreshData();
					if (oldInactiveReleasesVisible != _currentUser.Settings.InactiveReleasesVisible)
						releasesTreeControl.RefreshData();
					
					if (refreshControls)
						VerifyLeaveAndRefreshAll();
					
					// Tasks get a full control refresh; the other item controls rebuild only their
					// edit menus.
					if (tasksControl != null)
					{
						tasksControl.RefreshControl();
						tasksControl.FillEditMenu();
					}
					if (defectsControl != null)
						defectsControl.FillEditMenu();
					if (featuresControl != null)
						featuresControl.FillEditMenu();
					if (incidentsControl != null)
						incidentsControl.FillEditMenu();
				}
			}
		}

		/// <summary>
		/// Called by the options dialog when splitter settings are reset, so each existing tab
		/// control recomputes its group box size.
		/// </summary>
		void userOptionsForm_SplitterSettingsReset()
		{
			if (defectsControl != null)
				defectsControl.UpdateGroupBoxSize();
			if (featuresControl != null)
				featuresControl.UpdateGroupBoxSize();
			if(tasksControl != null)
				tasksControl.UpdateGroupBoxSize();
			if (incidentsControl != null)
				incidentsControl.UpdateGroupBoxSize();
			if (emailsControl != null)
				emailsControl.UpdateGroupBoxSize();
			if (mainAuditTrailControl != null)
				mainAuditTrailControl.UpdateGroupBoxSize();
		}
    
		private void ShowWelcomeScreen()
		{
			using (WelcomeScreen welcomeScreen = new WelcomeScreen())
			{
				welcomeScreen.ShowDialog();
			}
		}

		private void ManagementConsole_ManagementActionSuccess(object sender, ManagementConsoleEventArgs eventArgs)
		{
			bool refreshMenus = false;
			// Results is read as a bool array whose meaning depends on the action. For system
			// options, index 0 asks for a general restart and index 1 for a restart because the
			// HTML editor changed. For imports, indexes 0 to 3 mark refreshed defects, features,
			// tasks and incidents. Null Results skips these checks.
			switch (eventArgs.ManagementAction)
			{
				case ManagementConsole.ManagementActions.ManageUsers:
					{
						GetUserName();
						refreshMenus = true;
						break;
					}
				case ManagementConsole.ManagementActions.ManageListTypes:
					{
						if (tasksControl != null)
							tasksControl.RefreshControl();
						refreshMenus = true;
						break;
					}
				case ManagementConsole.ManagementActions.ManageCustomFields:
					{
						ProcessCustomFieldChanges();
						break;
					}
				case ManagementConsole.ManagementActions.ManageWorkflow:
					{
						if (defectsControl != null)
							defectsControl.RefreshItemsWorkflowMenu();
						if (featuresControl != null)
							featuresControl.RefreshItemsWorkflowMenu();
						if (tasksControl != null)
							tasksControl.RefreshItemsWorkflowMenu();
						if (incidentsControl != null)
							incidentsControl.RefreshItemsWorkflowMenu();

						break;
					}
				case ManagementConsole.ManagementActions.ManageSystemOptions:
					{
						// Settings are saved first, so the tabs rebuilt below start from the
						// current state. The global cache is cleared after the menu reload and
						// before the title and child controls reload.
						SaveUserSettings();
						LoadTabs();
						RefreshTabs(true);
						RefreshReportsMenu();
						RefreshMainMenuOnLoad();
						GlobalSettings.ResetCache();
						GetUserName();

						if (projectsControl != null)
							projectsControl.RefreshControl(false);
						if (defectsControl != null)
							defectsControl.LoadControl(false);
						if (featuresControl != null)
							featuresControl.LoadControl(false);
						if (tasksControl != null)
							tasksControl.LoadControl(false);
						if (incidentsControl != null)
							incidentsControl.LoadControl(false);

						// With ||, the HTML-editor question is asked only when the first restart
						// question was not shown or was answered No. Either Yes leads to a
						// restart.
						if (eventArgs.Results != null && ((eventArgs.Results[0] && MessageBox.Show(_rm.GetString("main_Question_RestartAppMessage"), _rm.GetString("main_Question_RestartApp"), MessageBoxButtons.YesNo) == DialogResult.Yes) ||
							(eventArgs.Results[1] && MessageBox.Show(_rm.GetString("main_Question_RestartAppMessage_HTMLEditorChanged"), _rm.GetString("main_Question_RestartApp"), MessageBoxButtons.YesNo) == DialogResult.Yes)))
						{
							OnTimeApplication.RestartForm = true;
							Close();
						}
						break;
					}
				case ManagementConsole.ManagementActions.ArchiveData:
					{
						// After archiving, the caches, audit trail data, project tree and tabs are
						// reloaded.
						Cache.ResetAll();
						ResetAuditTrailsDataSet();
						projectsTreeControl.RefreshData();
						RefreshTabs(true);

						break;
					}
				case ManagementConsole.ManagementActions.ImportData:
					{
						if (eventArgs.Results != null)
						{
							if (eventArgs.Results[0])
								RefreshDefectListView(true);
							if(eventArgs.Results[1])
								RefreshFeatureListView(true);
							if (eventArgs.Results[2])
								RefreshTaskListView(true);
							if(eventArgs.Results[3])
								RefreshIncidentListView(true);
						}

						break;
					}
				case ManagementConsole.ManagementActions.ManageFieldTemplates:
					{
						break;
					}
			}
			// Only user and list type changes set refreshMenus; each item control that exists then
			// rebuilds its edit menu.
			if (refreshMenus)
			{
				if (defectsControl != null)
					defectsControl.FillEditMenu();
				if (featuresControl != null)
					featuresControl.FillEditMenu();
				if (tasksControl != null)
					tasksControl.FillEditMenu();
				if (incidentsControl != null)
					incidentsControl.FillEditMenu();
			}
		
		}
		#endregion

		#region Management Consoles

		private void ShowManagementConsole()
		{
			// Each item grid's current layout is copied into the user settings before the console
			// opens, so console work starts from what is on screen.
			defectsControl.SaveCurrentGridSettings(_currentUser.Settings);
			featuresControl.SaveCurrentGridSettings(_currentUser.Settings);
			tasksControl.SaveCurrentGridSettings(_currentUser.Settings);
			incidentsControl.SaveCurrentGridSettings(_currentUser.Settings);

			using (ManagementConsole managementConsoleForm = new ManagementConsole(_ak))
			{
				managementConsoleForm.ShowDialog();
			}
		}

 		private void ShowManageSystemResourcesForm()
		{
			// Non-admins get nothing: the method returns without showing a message.
			if (!_currentUser.Permissions.IsAdmin())
				return;

			using (ManageSystemResourcesForm msrForm = new ManageSystemResourcesForm())
			{
				msrForm.ShowDialog();
			}
		}  

		private void ManageSecurityRoles()
		{
			// These wrappers forward to static ManagementConsole methods without first saving grid
			// settings, unlike ShowManagementConsole and ManageCustomFields.
			ManagementConsole.ManageSecurityRoles();
		}

		private void ManageUsers()
		{
            ManagementConsole.ManageUsers();
		}

        private void ManagePortalSettings()
        {
            ManagementConsole.ManagePortalSettings();
        }

        private void ManageCustomers()
        {
            ManagementConsole.ManageCustomers();
        }


        private void ManageReleaseTypes()
		{
			ManagementConsole.ManageReleaseTypes();
		}

		private void ManageListTypes()
		{
			ManagementConsole.ManageListTypes();
		}		

		private void ManageCustomFields(CustomRecordTypes recordType)
		{
			// Grid layouts are saved before custom fields are managed; ProcessCustomFieldChanges
			// later replaces them with new default grid settings.
			defectsControl.SaveCurrentGridSettings(_currentUser.Settings);
			featuresControl.SaveCurrentGridSettings(_currentUser.Settings);
			tasksControl.SaveCurrentGridSettings(_currentUser.Settings);
			incidentsControl.SaveCurrentGridSettings(_currentUser.Settings);

			ManagementConsole.ManageCustomFields(recordType);
		}

		private void ManageProjectCustomFields()
		{
			// Passed to projectsTreeControl as a MethodInvoker in OnLoad.
			ManageCustomFields(CustomRecordTypes.ProjectField);
		}

		private void ProcessCustomFieldChanges()
		{
			// Each item control gets fresh default grid settings, and the global cache and
			// datasets are cleared, so the column preparation below works from the current field
			// definitions.
			defectsControl.GridSettings = new DefectGridSettings();
			featuresControl.GridSettings = new FeatureGridSettings();
			tasksControl.GridSettings = new TaskGridSettings();
			incidentsControl.GridSettings = new IncidentGridSettings();
			
			GlobalSettings.ResetCache();
			ResetAllDatasets();

			// These items must be reset before the detail tabs are rebuilt.  UI Lists are built off of GridSettings.
			PrepareDefectGridColumns();
			PrepareFeatureGridColumns();
			PrepareTaskGridColumns();
			PrepareIncidentGridColumns();
			
			// Detail tabs are rebuilt after the columns are prepared, and the list views reload
			// last.
			defectsControl.RefreshDetailTabs();
			featuresControl.RefreshDetailTabs();
			tasksControl.RefreshDetailTabs();
			incidentsControl.RefreshDetailTabs();

			RefreshDefectListView(true);
			RefreshFeatureListView(true);
			RefreshTaskListView(true);
			RefreshIncidentListView(true);
		}

		private void ManagePickLists()
		{
			ManagementConsole.ManagePickLists();
		}

		private void ManageFieldTemplates()
		{
			ManagementConsole.ManageFieldTemplates();
		}

		private void ManageItemRelationTypes()
		{
			ManagementConsole.ManageItemRelationTypes();
		}

		private void ManageWorkflow(ItemTypes itemType)
		{
			ManagementConsole.ManageWorkflow(itemType);
		}

		private void ManageEmailNotifications()
		{
			// Unlike the other wrappers, the email notification and email account screens receive
			// the activation key held in _ak.
			ManagementConsole.ManageEmailNotifications(_ak);
		}

		private void ManageEmailAccounts()
		{
			ManagementConsole.ManageEmailAccounts(_ak);
		}

		#endregion
	}
}
