/*
 * Handles events from the tree-view tab strip and from the project, customer, user and release
 * trees. It keeps the current user's saved view settings and the dependent controls in step with
 * those events. Tab selection, visibility and order are written into
 * _currentUser.Settings.UserView. A new projects dataset is pushed to each detail control that
 * exists. Most selection and filter changes end in VerifyLeaveAndRefreshAll, while SCM settings
 * and release data changes trigger narrower refreshes.
 */
using System;
using System.Windows.Forms;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.OnTime.Dashboard;
using Telrino.OnTime.DataLayer;
using TreeViewTabs = Telrino.OnTime.DataLayer.UserSettings.TreeViewTabs;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	public sealed partial class MainForm : Form
	{
		#region Event Subscriptions

		void treeViewAxoTabStrip_SelectedTabPageChanged(object sender, AxoCustomTabEventArgs e)
		{
			// Selection changes raised while tabs are being rebuilt or the form is loading are
			// ignored, so they neither overwrite the saved tab nor start a refresh.
			if((_tabsRefreshing) || (_formLoading))
			{
				return;
			}

			VerifyLeaveAll();

			var newTreeViewState = (TreeViewTabs)treeViewAxoTabStrip.SelectedTabPageTag;
			// The old tab is read before it is overwritten below, so reset is true only when the
			// Users tab is entered or left. Projects to Users sets it, and Projects to Customers
			// does not.
			bool reset = (_currentUser.Settings.UserView.SelectedTreeViewTab == TreeViewTabs.Users) || (newTreeViewState == TreeViewTabs.Users);

			_currentUser.Settings.UserView.SelectedTreeViewTab = newTreeViewState;

			if(reset)
			{
				if(workLogsControl != null)
				{
					workLogsControl.RestoreUsersMenuSettings();
				}
				if(mainAuditTrailControl != null)
				{
					mainAuditTrailControl.RestoreUsersMenuSettings();
				}
			}

			RefreshTreeData();
			RefreshTabs(true);
		}

		void treeViewAxoTabStrip_TabPageVisibleChanged(object sender, AxoCustomTabEventArgs e)
		{
			var treeViewState = (TreeViewTabs)e.TabPage.Tag;
			if(e.TabPage.IsVisible)
			{
				// The Contains check keeps the visible list free of duplicates if a tab reports
				// visible twice.
				if(!_currentUser.Settings.UserView.VisibleTreeViewTabs.Contains(treeViewState))
				{
					_currentUser.Settings.UserView.VisibleTreeViewTabs.Add(treeViewState);
				}
			}
			else
			{
				_currentUser.Settings.UserView.VisibleTreeViewTabs.Remove(treeViewState);
			}
		}

		void treeViewAxoTabStrip_TabPageMoved(object sender, TabPageMovedEventArgs e)
		{
			// OldIndex and NewIndex are treated as positions in VisibleTreeViewTabs, so that
			// list's order must match the strip's visible tabs. For example, moving 0 to 2 in
			// [A,B,C] gives [B,C], then [B,C,A].
			TreeViewTabs tab = _currentUser.Settings.UserView.VisibleTreeViewTabs[e.OldIndex];
			_currentUser.Settings.UserView.VisibleTreeViewTabs.Remove(tab);
			_currentUser.Settings.UserView.VisibleTreeViewTabs.Insert(e.NewIndex, tab);
		}

		void projectsTreeControl_ProjectsDataChanged(object sender, EventArgs ea)
		{
			// Detail controls may not have been created yet, so each one is null-checked before
			// receiving the projects tree's data.
			if(customersTreeControl != null)
			{
				customersTreeControl.ProjectsData = projectsTreeControl.ProjectsData;
			}
			if(usersTreeControl != null)
			{
				usersTreeControl.ProjectsData = projectsTreeControl.ProjectsData;
			}
			if(releasesTreeControl != null)
			{
				releasesTreeControl.ProjectsData = projectsTreeControl.ProjectsData;
			}
			if(projectsControl != null)
			{
				projectsControl.ProjectsDataSet = projectsTreeControl.ProjectsData;
			}
			if(defectsControl != null)
			{
				defectsControl.ProjectsDataSet = projectsTreeControl.ProjectsData;
			}
			if(featuresControl != null)
			{
				featuresControl.ProjectsDataSet = projectsTreeControl.ProjectsData;
			}
			if(tasksControl != null)
			{
				tasksControl.ProjectsDataSet = projectsTreeControl.ProjectsData;
			}
			if(incidentsControl != null)
			{
				incidentsControl.ProjectsDataSet = projectsTreeControl.ProjectsData;
			}
		}

		void SelectedProjectChanged(object sender, EventArgs ea)
		{
			// The tree that raised the change keeps its selection, and only the other trees
			// invalidate theirs.
			if(sender != projectsTreeControl)
			{
				projectsTreeControl.InvalidateSelectedProject();
			}
			if(sender != customersTreeControl)
			{
				customersTreeControl.InvalidateSelectedProject();
			}
			if(sender != usersTreeControl)
			{
				usersTreeControl.InvalidateSelectedProject();
			}
			VerifyLeaveAndRefreshAll();
		}

		void projectsTreeControl_ScmSettingsChanged(object sender, EventArgs ea)
		{
			RefreshScmControls();
		}

		void usersTreeControl_FilterByProjectChanged(object sender, EventArgs ea)
		{
			VerifyLeaveAndRefreshAll();
		}

		void usersTreeControl_UsersTreeFilterChanged(object sender, EventArgs ea)
		{
			VerifyLeaveAndRefreshAll();
		}

		void usersTreeControl_SelectedUserChanged(object sender, EventArgs ea)
		{
			VerifyLeaveAndRefreshAll();
		}

		void customersTreeControl_SelectedCustomerChanged(object sender, EventArgs e)
		{
			VerifyLeaveAndRefreshAll();
		}

		void customersTreeControl_FilterByProjectChanged(object sender, EventArgs e)
		{
			VerifyLeaveAndRefreshAll();
		}

		void releasesTreeControl_SelectedReleaseChanged(object sender, EventArgs e)
		{
			VerifyLeaveAndRefreshAll();
		}

		void releasesTreeControl_ReleasesDataChanged(object sender, EventArgs e)
		{
			RefreshDashboardMini();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		#endregion
	}
}
