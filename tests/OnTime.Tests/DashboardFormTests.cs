/*
 * Tests the project dashboard, the per-user dashboard and the mini dashboard control against one
 * shared seed. Counts reads a named chart as series of value=count pairs, so one string shows a
 * chart's data. The two forms get their user and project through properties. The mini control
 * takes its project from the current user's settings in the app-domain slot, which is cleared in
 * finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Windows;
using Telrino.OnTime.Dashboard;
using Telrino.OnTime.DataLayer;
using Xunit;

namespace OnTime.Tests
{
	public class DashboardFormTests
	{
		/// <summary>
		/// Projects Web > Shop and Payroll; users Ann (2) and Bob (3); items of every type with
		/// statuses (1 Not Started, 2 In Progress, 3 Completed), priorities (1 Low .. 4 Critical)
		/// and assignees, one defect without any, and an archived one.
		/// </summary>
		private static void Seed( TestDatabase db )
		{
			// Defect d3 has status, priority and assignee 0 and counts as None in every chart; d5
			// is archived.
			db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Shop', '|1|2|'), (3, 0, 'Payroll', '|3|');" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (2, 1, 'Ann', 'Lee'), (3, 1, 'Bob', 'Web');" +
				"INSERT INTO Defects (ProjectId, Name, StatusTypeId, PriorityTypeId, AssignedToId, Archived) VALUES (1, 'd1', 1, 3, 2, 0), (2, 'd2', 2, 3, 3, 0), (2, 'd3', 0, 0, 0, 0), (3, 'd4', 1, 1, 2, 0), (1, 'd5', 1, 1, 2, 1);" +
				"INSERT INTO Features (ProjectId, Name, StatusTypeId, PriorityTypeId, AssignedToId) VALUES (2, 'f1', 2, 2, 2);" +
				"INSERT INTO Tasks (ProjectId, Name, StatusTypeId, PriorityTypeId, AssignedToId) VALUES (1, 't1', 3, 4, 3), (3, 't2', 2, 1, 2); SELECT 1" );
		}

		/// <summary>
		/// The chart's data: each series by name with the count of each value.
		/// </summary>
		private static string[] Counts( Control owner, string chartName )
		{
			// Points are read by index, each X value joined with its first Y value.
			SharpGraph chart = FormDriver.Field<SharpGraph>( owner, chartName );
			return Enumerable.Range( 0, chart.Series.Count ).Select( i => chart.Series[i] )
				.Select( s => s.Name + ": " + string.Join( ", ", Enumerable.Range( 0, s.Points.Count ).Select( j => s.Points[j].XValue + "=" + s.Points[j].YValues[0] ) ) ).ToArray();
		}

		[Fact]
		public void ProjectDashboardChartsTheItemsOfTheProjectAndItsSubprojects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				Seed( db );
				using( DashboardForm form = new DashboardForm() )
				{
					form.CurrentUser = new Users().GetByUserId( 2, false );
					// Project 1 is Web, so Shop (2) below it is counted and Payroll (3) is not.
					form.CurrentProject = 1;
					form.Show();
					Application.DoEvents();
					Assert.Equal( "Web", FormDriver.Field<Label>( form, "projectLabel" ).Text );
					// Values in the list's order, items without one last; archived items and other projects left out.
					Assert.Equal( new[] { "Defects: Not Started=1, In Progress=1, Completed=0, None=1", "Features: Not Started=0, In Progress=1, Completed=0, None=0", "Tasks: Not Started=0, In Progress=0, Completed=1, None=0" },
						Counts( form, "statusChart" ) );
					// Low has no point in any series, as its only items are in Payroll or
					// archived, which fits values being listed only when some counted item has
					// them.
					Assert.Equal( new[] { "Defects: Medium=0, High=2, Critical=0, None=1", "Features: Medium=1, High=0, Critical=0, None=0", "Tasks: Medium=0, High=0, Critical=1, None=0" },
						Counts( form, "priorityChart" ) );
					Assert.Equal( new[] { "Defects: Ann Lee=1, Bob Web=1, None=1", "Features: Ann Lee=1, Bob Web=0, None=0", "Tasks: Ann Lee=0, Bob Web=1, None=0" },
						Counts( form, "assigneeChart" ) );
				}
			}
		}

		[Fact]
		public void UserDashboardChartsTheUsersItemsOfEveryProjectByStatus()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				Seed( db );
				// User 2 has d1 and d4 not started in Web and Payroll, and f1 and t2 in progress;
				// archived d5 is also theirs.
				User user = new Users().GetByUserId( 2, false );
				using( UserDashboardForm form = new UserDashboardForm() )
				{
					form.CurrentUser = user;
					form.Show();
					Application.DoEvents();
					Assert.Equal( "Items assigned to Ann Lee", form.Text );
					// Only statuses the user's items have appear here, so there is neither
					// Completed nor None.
					Assert.Equal( new[] { "Defects: Not Started=2, In Progress=0", "Features: Not Started=0, In Progress=1", "Tasks: Not Started=0, In Progress=1" }, Counts( form, "statusChart" ) );
				}

				// Archived items count when the user's lists show them.
				user.Settings.IncludeArchived = true;
				// A new form picks up the changed setting, and archived d5, also not started,
				// raises defects to 3.
				using( UserDashboardForm form = new UserDashboardForm() )
				{
					form.CurrentUser = user;
					form.Show();
					Application.DoEvents();
					Assert.Equal( "Defects: Not Started=3, In Progress=0", Counts( form, "statusChart" )[0] );
				}
			}
		}

		[Fact]
		public void MiniDashboardChartsTheSelectedProjectAndClosesThroughItsButton()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					Seed( db );
					User user = new Users().GetByUserId( 2, false );
					// The mini control takes its project from this setting, here Shop.
					user.Settings.UserView.SelectedProjectId = 2;
					AppDomain.CurrentDomain.SetData( "CurrentUser", user );
					using( Form host = new Form() )
					{
						DashboardMiniControl control = new DashboardMiniControl { Dock = DockStyle.Fill };
						int closing = 0;
						control.DashboardMiniControlClosing += delegate { closing++; };
						host.Controls.Add( control );
						host.Show();
						control.RefreshDashboard();
						Application.DoEvents();
						Assert.Equal( "Shop", FormDriver.Field<Label>( control, "projectLabel" ).Text );
						// Only statuses found in Shop appear: d2 and f1 in progress, and d3 with
						// none.
						Assert.Equal( new[] { "Defects: In Progress=1, None=1", "Features: In Progress=1, None=0", "Tasks: In Progress=0, None=0" }, Counts( control, "statusChart" ) );

						// No project selected: all projects.
						user.Settings.UserView.SelectedProjectId = -1;
						// The same control is refreshed in place after the setting changes.
						control.RefreshDashboard();
						Assert.Equal( "All projects", FormDriver.Field<Label>( control, "projectLabel" ).Text );
						// All projects counts d1 and d4 not started, d2 in progress and d3 with
						// none, leaving archived d5 out; Completed appears because task t1 has it.
						Assert.Equal( "Defects: Not Started=2, In Progress=1, Completed=0, None=1", Counts( control, "statusChart" )[0] );

						FormDriver.Field<Button>( control, "closeButton" ).PerformClick();
						// The close button raises DashboardMiniControlClosing exactly once.
						Assert.Equal( 1, closing );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}
	}
}
