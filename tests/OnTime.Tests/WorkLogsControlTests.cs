/*
 * Hosts the work logs list on a shown form over seeded projects, items and logs. Checks which logs
 * it lists for the selected project, how its user, date range and item type menus filter them, how
 * the Duration column sorts and how rows are grouped. Seed must run first, since Host loads user 1
 * from the rows Seed inserts. Rows can click a menu item first, then returns each row as subitems
 * 1 to 7 joined by "|", the form the expected strings take.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class WorkLogsControlTests
	{
		/// <summary>
		/// Ann, signed in, has project Web selected (its items with the subproject Admin's).
		/// </summary>
		private static WorkLogsControl Host( Action<UserSettings> settings )
		{
			// Project 1 is selected with subproject items shown; the test's own settings are
			// applied afterwards, so they can override these.
			User ann = new Users().GetByUserId( 1, false );
			ann.Settings.UserView.SelectedProjectId = 1;
			ann.Settings.SubprojectItemsVisible = true;
			settings( ann.Settings );
			AppDomain.CurrentDomain.SetData( "CurrentUser", ann );
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			WorkLogsControl control = new WorkLogsControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			control.RefreshWorkLogsList();
			Application.DoEvents();
			return control;
		}

		private static string[] Rows( WorkLogsControl control, string click )
		{
			// A null name only reads the list, for checking a filter that is already applied.
			if( click != null )
			{
				FormDriver.Field<ToolStripMenuItem>( control, click ).PerformClick();
			}
			// The first subitem is skipped, then user, item kind, item, work type, duration,
			// description and project are kept.
			return FormDriver.Field<ListView>( control, "workLogsListView" ).Items.Cast<ListViewItem>()
				.Select( i => string.Join( "|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip( 1 ).Take( 7 ).Select( s => s.Text ) ) ).ToArray();
		}

		private static TestDatabase Seed()
		{
			// The caller owns the returned database and must dispose it.
			TestDatabase db = new TestDatabase();
			// Log 1 is on project Web and log 2 on its subproject Admin, so both are listed, while
			// log 3 on project Other never is. Log 2, dated 20 days back, falls outside Today but
			// inside the custom range of 25 to 15 days back.
			db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 1, 'Bob', 'Writer');" +
				"INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Admin', '|1|2|'), (3, 0, 'Other', '|3|');" +
				"INSERT INTO Defects (DefectId, ProjectId, Name) VALUES (1, 1, 'Login fails'); INSERT INTO Tasks (TaskId, ProjectId, Name) VALUES (4, 2, 'Deploy');" +
				"INSERT INTO Features (FeatureId, ProjectId, Name) VALUES (7, 3, 'Export');" +
				"INSERT INTO WorkLogs (ItemType, ItemId, UserId, WorkDateTime, WorkDuration, WorkDurationUnitTypeId, WorkLogTypeId, Description) VALUES " +
				"(0, 1, 1, @now, 2.5, 2, 1, 'Fixed the form'), (2, 4, 2, @old, 30, 1, 2, 'Tried it'), (1, 7, 2, @now, 1, 3, 1, 'Elsewhere'); SELECT 1",
				new MySqlParameter( "@now", DateTime.Now ), new MySqlParameter( "@old", DateTime.Today.AddDays( -20 ) ) );
			return db;
		}

		/// <summary>
		/// The work logs of Web and Admin are listed newest first, Other's not; Ann filters them
		/// by user, date range (a relative one and a custom one) and item kind, sorts and groups
		/// them, and sees the selected one's description.
		/// </summary>
		[Fact]
		public void ListsFiltersAndGroupsTheSelectedProjectsWorkLogs()
		{
			using( Seed() )
			{
				WorkLogsControl control = Host( s => { } );
				string ann = "Ann Admin|Defects|Login fails|Development|2.5 hr|Fixed the form|Web";
				string bob = "Bob Writer|Tasks|Deploy|Testing|30 min|Tried it|Admin";
				// Log 1 is dated now and log 2 twenty days ago, so newest first puts log 1 on top.
				Assert.Equal( new[] { ann, bob }, Rows( control, null ) );

				ToolStripDropDownButton users = FormDriver.Field<ToolStripDropDownButton>( control, "filterUserToolStripDropDownButton" );
				users.DropDownItems.Cast<ToolStripItem>().First( i => i.Text == "Bob Writer" ).PerformClick();
				Assert.Equal( new[] { bob }, Rows( control, null ) );
				// The first drop-down entry lifts the user filter, since user 1's log shows again
				// under Today while user 2's older log is out of range.
				users.DropDownItems[0].PerformClick();
				Assert.Equal( new[] { ann }, Rows( control, "filterDateRangeTodayToolStripMenuItem" ) );
				// The dialog is answered from inside the menu click, and setting DialogResult to
				// OK accepts the range.
				FormDriver.AnswerDialog<Telrino.WinControls.DateRangeForm>( f =>
				{
					f.UseFromDate = true;
					f.FromDate = DateTime.Today.AddDays( -25 );
					f.UseToDate = true;
					f.ToDate = DateTime.Today.AddDays( -15 );
					f.DialogResult = DialogResult.OK;
				}, () => Rows( control, "filterDateRangeCustomToolStripMenuItem" ) );
				Assert.Equal( new[] { bob }, Rows( control, null ) );
				// Log 2 is a task, so the Defects filter leaves nothing; the next two clicks clear
				// the item kind and date filters.
				Assert.Empty( Rows( control, "filterItemTypeDefectsToolStripMenuItem" ) );
				Rows( control, "filterItemTypeAllToolStripMenuItem" );
				Assert.Equal( new[] { ann, bob }, Rows( control, "filterDateRangeAllToolStripMenuItem" ) );

				ListView list = FormDriver.Field<ListView>( control, "workLogsListView" );
				// The Duration column sorts by the amount, a second click descending.
				System.Reflection.MethodInfo columnClick = typeof( ListView ).GetMethod( "OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
				// OnColumnClick is protected, so it is invoked by reflection. Descending, 30 min
				// comes above 2.5 hr because 30 is larger, though it is the shorter time.
				columnClick.Invoke( list, new object[] { new ColumnClickEventArgs( 5 ) } );
				columnClick.Invoke( list, new object[] { new ColumnClickEventArgs( 5 ) } );
				Assert.Equal( new[] { bob, ann }, Rows( control, null ) );

				FormDriver.Field<ToolStripDropDownButton>( control, "groupToolStripDropDownButton" ).DropDownItems.Cast<ToolStripItem>().First( i => "ProjectId".Equals( i.Tag ) ).PerformClick();
				// Groups take their headers from the project names; the headers are sorted here
				// because their order is not checked.
				Assert.Equal( new[] { "Admin", "Web" }, list.Groups.Cast<ListViewGroup>().Select( g => g.Header ).OrderBy( h => h ) );
				// After the descending sort, item 1 is user 1's log, whose description fills the
				// box once the selection messages run.
				list.Items[1].Selected = true;
				Application.DoEvents();
				Assert.Equal( "Fixed the form", FormDriver.Field<TextBox>( control, "descriptionTextBox" ).Text );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// On the users tree the user filter is off and the tree's selected user stands for it.
		/// </summary>
		[Fact]
		public void UsersTreeSelectsTheUser()
		{
			using( Seed() )
			{
				// The saved user filter points at user 1 while the tree's selected user is 2. Only
				// user 2's log is listed, so the tree's choice overrides the saved filter.
				WorkLogsControl control = Host( s => { s.UserView.SelectedTreeViewTab = UserSettings.TreeViewTabs.Users; s.UserView.SelectedUserId = 2; s.WorkLogsFilterSettings.UseUserId = true; s.WorkLogsFilterSettings.UserId = 1; } );
				Assert.False( FormDriver.Field<ToolStripDropDownButton>( control, "filterUserToolStripDropDownButton" ).Enabled );
				Assert.Equal( new[] { "Bob Writer|Tasks|Deploy|Testing|30 min|Tried it|Admin" }, Rows( control, null ) );
				control.FindForm().Close();
			}
		}
	}
}
