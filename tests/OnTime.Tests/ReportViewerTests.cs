/*
 * Exercises the report viewer and the report management window against a fresh TestDatabase per
 * test, seeded by AddUsersAndFeatures with three users, one project and three features. Reports
 * run either directly by id with a filter, or through a shortcut whose stored ParametersSql is
 * first fetched with ReportViewer.GetReportParameters. Shown then finds the single open
 * ReportViewer, reads the HTML held by the Crystal viewer's first child control, and reduces it to
 * the window title plus the name column of each row. ShortcutId looks a shortcut up by name for a
 * user and returns 0 when there is none. The tests reset the ReportShortcuts cache after adding
 * shortcuts and before looking them up.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Reports.Designer;
using Xunit;

namespace OnTime.Tests
{
	public class ReportViewerTests
	{
		/// <summary>
		/// Ann (user 1) is an administrator, Bob (user 2) and Cy (user 3) have a role of no
		/// features; Bob signs in. Project Alpha has three features, two assigned to Bob.
		/// </summary>
		private static User AddUsersAndFeatures( TestDatabase db )
		{
			// Role 1 is not inserted; the tests rely on the new database already having it as the
			// administrator role. The features are 1 Login (status 1, user 2), 2 Search (status 2,
			// user 1) and 3 Export (status 3, user 2), so a filter on assignee or status picks a
			// known subset.
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Staff'); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Bob', 'Staff'), (3, 2, 'Cy', 'Staff');" +
				"INSERT INTO Projects (ProjectId, Name, Path) VALUES (1, 'Alpha', '|1|'); INSERT INTO Features (FeatureId, ProjectId, Name, StatusTypeId, AssignedToId) VALUES (1, 1, 'Login', 1, 2), (2, 1, 'Search', 2, 1), (3, 1, 'Export', 3, 2); SELECT 1" );
			User bob = new Users().GetByUserId( 2, true );
			// Besides being returned, user 2 is stored as the AppDomain's "CurrentUser" data; each
			// viewer below also gets it through its CurrentUser property.
			AppDomain.CurrentDomain.SetData( "CurrentUser", bob );
			return bob;
		}

		/// <summary>
		/// Returns 0 when the user has no shortcut of that exact name, which lets a test assert
		/// that another user cannot see a shortcut.
		/// </summary>
		private static int ShortcutId( int userId, string name )
		{
			using( DataSet ds = new ReportShortcuts().GetWithReportsByUserId( userId ) )
			{
				// DataTable.Select takes a filter expression, so apostrophes are doubled: "Bob's
				// open features" becomes Name = 'Bob''s open features' instead of ending the
				// string early.
				DataRow[] rows = ds.Tables[0].Select( "Name = '" + name.Replace( "'", "''" ) + "'" );
				return rows.Length == 0 ? 0 : ( int )rows[0]["ReportShortcutId"];
			}
		}

		/// <summary>
		/// The window a report opened, its title and the second cell (the name) of each of its rows; it is closed.
		/// </summary>
		private static string Shown( Action run )
		{
			run();
			// Single throws unless exactly one ReportViewer is open, which is why each viewer is
			// closed and disposed before the next report is shown.
			ReportViewer viewer = Application.OpenForms.OfType<ReportViewer>().Single();
			// Pumps pending messages so the viewer finishes loading before its content is read.
			Application.DoEvents();
			string html = FormDriver.Field<CrystalReportViewer>( viewer, "crystalReportViewer" ).Controls[0].Text;
			// Captures the second cell of each row: "<tr><td>1</td><td>Login</td>" gives "Login",
			// and three such rows join to "Login,Search,Export".
			string names = string.Join( ",", Regex.Matches( html, "<tr><td>[^<]*</td><td>([^<]*)</td>" ).Cast<Match>().Select( m => m.Groups[1].Value ) );
			viewer.Close();
			viewer.Dispose();
			// Combines the title and the names as "Title: names", for example "Feature details:
			// Login,Export".
			return viewer.Text + ": " + names;
		}

		[Fact]
		public void RunsReportShortcutsAndReportsWithTheirFilters()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User bob = AddUsersAndFeatures( db );
				// The new database's shortcut of the feature details report, as the main window's menu runs it.
				int shortcutId = ShortcutId( bob.UserId, "Feature details" );
				// The new database's feature details shortcut carries no filter, so an empty
				// string comes back; an unknown id such as 999 gives null instead.
				string parameters = ReportViewer.GetReportParameters( shortcutId );
				Assert.Equal( "", parameters );
				// With no filter the report lists all three seeded features in id order.
				Assert.Equal( "Feature details: Login,Search,Export", Shown( () => new ReportViewer { CurrentUser = bob, ParametersSql = parameters }.ShowReportShortcut( shortcutId ) ) );
				Assert.Null( ReportViewer.GetReportParameters( 999 ) );

				// The feature list prints the selected rows.
				int reportId = ( int )new Reports().GetByReportType( Report.ReportTypes.Feature ).Tables[0].Select( "ReportClass = 'FeatureDetailsReport'" )[0]["ReportId"];
				// The filter passed to ShowReport keeps features 1 and 3 only.
				Assert.Equal( "Feature details: Login,Export", Shown( () => new ReportViewer { CurrentUser = bob }.ShowReport( reportId, "Features.FeatureId IN (1,3)" ) ) );

				// A report's own SQL may name the user running it; a shortcut's filter narrows it.
				Report mine = new Report { Name = "My features", ReportType = Report.ReportTypes.Feature, ReportSql = "SELECT FeatureId, Name, StatusTypeId FROM Features WHERE AssignedToId = @UserId;" };
				new Reports().AddReport( mine );
				new ReportShortcuts().AddReportShortcut( new ReportShortcut { ReportId = mine.ReportId, Name = "My finished features", ParametersSql = "Features.StatusTypeId = 3" } );
				// Run by user 2, @UserId keeps features 1 and 3, the two assigned to that user.
				Assert.Equal( "My features: Login,Export", Shown( () => new ReportViewer { CurrentUser = bob }.ShowReport( mine.ReportId, "" ) ) );
				// The main window resets the shortcuts it keeps when the reports change.
				new ReportShortcuts().ResetCache();
				shortcutId = ShortcutId( bob.UserId, "My finished features" );
				// The shortcut's StatusTypeId = 3 filter applies on top of the report's own WHERE,
				// leaving only Export, which is both assigned to user 2 and of status 3.
				Assert.Equal( "My finished features: Export", Shown( () => new ReportViewer { CurrentUser = bob, ParametersSql = ReportViewer.GetReportParameters( shortcutId ) }.ShowReportShortcut( shortcutId ) ) );
			}
		}

		/// <summary>
		/// A shortcut whose filter the database refuses (an unknown column) shows the database's
		/// message in the report's window instead of throwing out of the menu that ran it.
		/// </summary>
		[Fact]
		public void AReportTheDatabaseRefusesShowsItsMessage()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User bob = AddUsersAndFeatures( db );
				int reportId = ( int )new Reports().GetByReportType( Report.ReportTypes.Feature ).Tables[0].Select( "ReportClass = 'FeatureDetailsReport'" )[0]["ReportId"];
				// The filter names f.PriorityTypeId, which the database refuses as an unknown
				// column when the report's query runs.
				new ReportShortcuts().AddReportShortcut( new ReportShortcut { ReportId = reportId, Name = "Urgent features", ParametersSql = "f.PriorityTypeId = 4" } );
				new ReportShortcuts().ResetCache();
				int shortcutId = ShortcutId( bob.UserId, "Urgent features" );
				// Called directly rather than inside Assert.Throws: the test expects it to return
				// normally and leave a viewer open.
				new ReportViewer { CurrentUser = bob, ParametersSql = ReportViewer.GetReportParameters( shortcutId ) }.ShowReportShortcut( shortcutId );
				ReportViewer viewer = Application.OpenForms.OfType<ReportViewer>().Single();
				string html = FormDriver.Field<CrystalReportViewer>( viewer, "crystalReportViewer" ).Controls[0].Text;
				viewer.Close();
				viewer.Dispose();
				Assert.Equal( "Urgent features", viewer.Text );
				// The error appears as a one-column table headed Error, whose first cell starts
				// with the database's message.
				Assert.Contains( "<tr><th>Error</th></tr>\r\n<tr><td>Unknown column", html );
			}
		}

		[Fact]
		public void ManagesReportsAndTheirShortcutsThroughTheWindow()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User bob = AddUsersAndFeatures( db );
				// Counts ReportsChanged; adding the report, adding the shortcut and renaming it
				// raise it once each, giving the 3 asserted below.
				int changes = 0;
				using( ManageReports form = new ManageReports() )
				{
					form.ReportsChanged += delegate { changes++; };
					form.Show();
					Application.DoEvents();
					ListView reports = FormDriver.Field<ListView>( form, "reportsListView" );
					ListView shortcuts = FormDriver.Field<ListView>( form, "shortcutsListView" );
					// These are the four reports a new database has, in name order.
					Assert.Equal( new[] { "Defect details", "Feature details", "Project list", "Task details" }, reports.Items.Cast<ListViewItem>().Select( i => i.Text ) );
					FormDriver.AssertItemsInARow( FormDriver.Field<ToolStrip>( form, "reportsToolStrip" ) );
					FormDriver.AssertItemsInARow( FormDriver.Field<ToolStrip>( form, "shortcutsToolStrip" ) );

					FormDriver.AnswerDialog<AddEditReportForm>( dialog =>
					{
						FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = "Open features";
						// The combo index comes from the enum value, so the combo's items must
						// follow the order of Report.ReportTypes.
						FormDriver.Field<ComboBox>( dialog, "reportTypeComboBox" ).SelectedIndex = ( int )Report.ReportTypes.Feature;
						FormDriver.Field<TextBox>( dialog, "sqlTextBox" ).Text = "SELECT FeatureId, Name FROM Features WHERE StatusTypeId < 3";
						FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
					}, () => FormDriver.Field<ToolStripButton>( form, "addReportButton" ).PerformClick() );
					// The added report stays selected, and its second column shows the type's
					// plural label.
					Assert.Equal( "Open features|Features", reports.SelectedItems[0].Text + "|" + reports.SelectedItems[0].SubItems[1].Text );

					// A shortcut for the user alone, renamed in place.
					FormDriver.AnswerDialog<AddEditReportShortcutForm>( dialog =>
					{
						FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = "Open";
						// Unchecking everyone makes the shortcut belong to the signed-in user
						// alone; user 3's lookup below returns 0.
						FormDriver.Field<CheckBox>( dialog, "everyoneCheckBox" ).Checked = false;
						FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
					}, () => FormDriver.Field<ToolStripButton>( form, "addShortcutButton" ).PerformClick() );
					// Renames the first shortcut item in place; the new name is what the lookups
					// below search for.
					FormDriver.EndLabelEdit( shortcuts, 0, "Bob's open features" );
					Assert.Equal( 3, changes );
					form.Close();
				}

				int shortcutId = ShortcutId( bob.UserId, "Bob's open features" );
				Assert.Equal( 0, ShortcutId( 3, "Bob's open features" ) );
				// The report's own SQL keeps status below 3, so features 1 and 2 are listed.
				Assert.Equal( "Bob's open features: Login,Search", Shown( () => new ReportViewer { CurrentUser = bob, ParametersSql = "" }.ShowReportShortcut( shortcutId ) ) );

				// Deleting a report deletes its shortcuts.
				using( ManageReports form = new ManageReports() )
				{
					form.Show();
					Application.DoEvents();
					ListView reports = FormDriver.Field<ListView>( form, "reportsListView" );
					reports.Items.Cast<ListViewItem>().Single( i => i.Text == "Open features" ).Selected = true;
					// Deleting asks for one confirmation, answered Yes; the list then drops back
					// to the four original reports.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( form, "deleteReportButton" ).PerformClick() ) );
					Assert.Equal( 4, reports.Items.Count );
					form.Close();
				}
				// COUNT(*) comes back as a long, hence 4L; the user's shortcut went with its
				// report, leaving four.
				Assert.Equal( 4L, db.Query( "SELECT COUNT(*) FROM ReportShortcuts" ).Rows[0][0] );
			}
		}

		[Fact]
		public void ARoleRunsOnlyTheReportsGrantedToIt()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User bob = AddUsersAndFeatures( db );
				int featureReportId = ( int )db.Query( "SELECT ReportId FROM Reports WHERE ReportClass = 'FeatureDetailsReport'" ).Rows[0][0];
				int taskReportId = ( int )db.Query( "SELECT ReportId FROM Reports WHERE ReportClass = 'TaskDetailsReport'" ).Rows[0][0];
				// Role 2 has no grants yet, so neither the report id, nor its class name, nor the
				// privilege for feature reports gives access.
				Assert.False( bob.Permissions.HasReportAccess( featureReportId ) );
				Assert.False( bob.Permissions.HasReportAccess( "FeatureDetailsReport" ) );
				Assert.False( bob.Permissions.HasFeatureAccess( Reports.PrivilegeFromReportType( Report.ReportTypes.Feature ) ) );

				new SecurityRoleReports().AddNewRoleReport( 2, featureReportId );
				// User 2 is read again after the grant so the checks see the new
				// SecurityRoleReports row.
				bob = new Users().GetByUserId( 2, true );
				Assert.True( bob.Permissions.HasReportAccess( featureReportId ) );
				Assert.True( bob.Permissions.HasReportAccess( "FeatureDetailsReport" ) );
				// Only the granted report is open to the role; the task report is not.
				Assert.False( bob.Permissions.HasReportAccess( taskReportId ) );

				// An administrator runs every report.
				Assert.True( new Users().GetByUserId( 1, true ).Permissions.HasReportAccess( taskReportId ) );
			}
		}
	}
}
