/*
 * Exercises ProjectsControl, the tab that shows a project's details, subprojects and wiki pages
 * and edits those pages. AddProjects seeds Web with its subproject Shop, a Name field label, role
 * 2, two users and two pages; Host(int) signs a user in with Web selected and shows the control on
 * a form. The seeded ids are fixed, so a test seeds once and calls Host(int) alone to rehost as
 * another user. Tests check the control's fields and buttons as well as the WikiPages,
 * WikiPageHistory and Locks tables.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class ProjectsControlTests
	{
		/// <summary>
		/// Projects Web > Shop; Web's wiki has Home and Setup, written by Ann (user 1,
		/// administrator). The user signs in (Bob, user 2, has role 2 with all projects and the
		/// features named) with Web selected, and the tab is hosted on a form.
		/// </summary>
		private static ProjectsControl Host( TestDatabase db, int signedIn, params string[] bobsFeatures )
		{
			AddProjects( db, bobsFeatures );
			return Host( signedIn );
		}

		private static void AddProjects( TestDatabase db, string[] bobsFeatures )
		{
			// The Fields row is added only when record type 4 has no Name field yet, and it
			// becomes the single "Name|Web" details row checked later.
			db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Shop', '|1|2|');" +
				"INSERT INTO Fields (RecordType, TableFieldName, FieldLabel) SELECT 4, 'Name', 'Name' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Fields WHERE RecordType = 4 AND TableFieldName = 'Name');" +
				"INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Writers'); INSERT INTO SecurityRoleProjects VALUES (2, 0);" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Bob', 'Writer'); SELECT 1" );
			foreach( string feature in bobsFeatures )
			{
				db.Query( "INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = '" + feature + "'; SELECT 1" );
			}
			User ann = new Users().GetByUserId( 1, false );
			// Setup is saved first and gets id 1, Home id 2; the list sorts them Home, Setup, so
			// Home is the page first shown and the one the lock and delete steps address as id 2.
			foreach( string title in new[] { "Setup", "Home" } )
			{
				new WikiPages().Save( new WikiPage { ProjectId = 1, Title = title, Body = "<p>" + title + "</p>", CreatedById = 1, CreatedDateTime = DateTime.Now }, ann, null, null, false );
			}
		}

		private static ProjectsControl Host( int signedIn )
		{
			User user = new Users().GetByUserId( signedIn, false );
			user.Settings.UserView.SelectedProjectId = 1;
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Width = 700, Height = 700 };
			ProjectsControl control = new ProjectsControl { Dock = DockStyle.Fill, ProjectsDataSet = new Projects().GetAllDataSet() };
			host.Controls.Add( control );
			host.Show();
			Application.DoEvents();
			return control;
		}

		private static string[] Pages( ProjectsControl control )
		{
			return FormDriver.Field<ListBox>( control, "lbPages" ).Items.Cast<object>().Select( i => i.ToString() ).ToArray();
		}

		private static ToolStripButton Button( ProjectsControl control, string name )
		{
			return FormDriver.Field<ToolStripButton>( control, name );
		}

		private static AxoHTMLEdit Body( ProjectsControl control )
		{
			return FormDriver.Field<AxoHTMLEdit>( control, "htmlBody" );
		}

		private static string Stored( TestDatabase db )
		{
			// Ordered by WikiPageId, the result follows creation order, Setup then Home then any
			// new page, not the list's order.
			return string.Join( " ", db.Query( "SELECT Title, Body FROM WikiPages ORDER BY WikiPageId" ).Rows.Cast<System.Data.DataRow>().Select( r => r[0] + "=" + r[1] ) );
		}

		[Fact]
		public void ShowsTheProjectsDetailsAndWikiPagesAndGoesToASubproject()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ProjectsControl control = Host( db, 1 );
				Assert.Equal( "Web", FormDriver.Field<GroupBox>( control, "gbDetails" ).Text );
				Assert.Equal( "Name|Web", string.Join( "|", FormDriver.Field<ListView>( control, "lvDetails" ).Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select( s => s.Text ) ) );
				// Pages are listed by title, so Home is shown first, in a read-only body.
				Assert.Equal( new[] { "Home", "Setup" }, Pages( control ) );
				Assert.Equal( "<p>Home</p>", Body( control ).HTML );
				Assert.True( Body( control ).ReadOnly );
				FormDriver.Field<ListBox>( control, "lbPages" ).SelectedIndex = 1;
				Assert.Equal( "<p>Setup</p>", Body( control ).HTML );
				// Selecting Setup also points the history control at page id 1.
				Assert.Equal( 1, FormDriver.Field<ProjectWikiHistoryControl>( control, "wikiHistoryControl" ).CurrentWikiPageId );

				bool changed = false;
				control.SelectedProjectChanged += ( s, e ) => changed = true;
				ListBox subprojects = FormDriver.Field<ListBox>( control, "lbSubprojects" );
				subprojects.SelectedIndex = 0;
				// OnDoubleClick is protected, so it is called by reflection to go to the first
				// subproject, Shop; the event is raised, and RefreshControl then shows Shop.
				typeof( Control ).GetMethod( "OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( subprojects, new object[] { EventArgs.Empty } );
				Assert.True( changed );
				control.RefreshControl( false );
				Assert.Equal( "Shop", FormDriver.Field<GroupBox>( control, "gbDetails" ).Text );
				// Shop has no pages, so New stays available while Edit is off.
				Assert.Empty( Pages( control ) );
				Assert.True( Button( control, "tsbNewPage" ).Enabled );
				Assert.False( Button( control, "tsbEditPage" ).Enabled );
			}
		}

		[Fact]
		public void AddsEditsWithACommentAndDeletesWikiPagesUnderTheirLocks()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ProjectsControl control = Host( db, 1 );
				Button( control, "tsbNewPage" ).PerformClick();
				// Saving a new page with an empty title gives one OK message and stores nothing;
				// with a title it is saved as id 3 and listed by title.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Button( control, "tsbSavePage" ).PerformClick() ) );
				FormDriver.Field<TextBox>( control, "tbTitle" ).Text = "Team";
				Body( control ).HTML = "<p>We</p>";
				Button( control, "tsbSavePage" ).PerformClick();
				Assert.Equal( new[] { "Home", "Setup", "Team" }, Pages( control ) );
				Assert.Equal( "Setup=<p>Setup</p> Home=<p>Home</p> Team=<p>We</p>", Stored( db ) );

				GlobalSettings gs = GlobalSettings.Get();
				gs.AskForCommentSaveWikiPages = true;
				gs.Save();
				// Editing takes exactly one lock; saving with comments asked shows AddCommentForm,
				// the comment is joined to page 3's new history row, and the lock is freed.
				Button( control, "tsbEditPage" ).PerformClick();
				Assert.Equal( 1, db.Query( "SELECT * FROM Locks" ).Rows.Count );
				Body( control ).HTML = "<p>We all</p>";
				FormDriver.AnswerDialog<AddCommentForm>( f =>
				{
					FormDriver.Field<TextBox>( f, "commentTextBox" ).Text = "More";
					FormDriver.Field<Button>( f, "saveButton" ).PerformClick();
				}, () => Button( control, "tsbSavePage" ).PerformClick() );
				Assert.EndsWith( "Team=<p>We all</p>", Stored( db ) );
				Assert.Equal( 1, db.Query( "SELECT * FROM WikiPageHistory h JOIN Comments c ON c.CommentId = h.CommentId WHERE h.WikiPageId = 3" ).Rows.Count );
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );

				// Index 0 is Home, id 2; deleting it after one Yes leaves an AuditType 2 history
				// row for it and no lock.
				FormDriver.Field<ListBox>( control, "lbPages" ).SelectedIndex = 0;
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Button( control, "tsbDeletePage" ).PerformClick() ) );
				Assert.Equal( new[] { "Setup", "Team" }, Pages( control ) );
				Assert.Equal( 1, db.Query( "SELECT * FROM WikiPageHistory WHERE WikiPageId = 2 AND AuditType = 2" ).Rows.Count );
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );
			}
		}

		/// <summary>
		/// A page locked by another session is not edited; leaving a changed page asks whether to
		/// save it; without WikiPages_AddUpdate the wiki is read only.
		/// </summary>
		[Fact]
		public void EditsNeedTheLockAndTheRightAndLeavingAsksToSave()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// User 1 signs in; the WikiPages_CommentView grant for role 2 is used by the
				// rehost as user 2 at the end.
				ProjectsControl control = Host( db, 1, "WikiPages_CommentView" );
				string lockedBy;
				// The lock is on id 2, Home, the page selected at start, and is held by another
				// session.
				int otherLock = new LockManager().AcquireLock( 2, LockTypes.WikiPage, 2, UserTypes.Standard, "other", 5, true, out lockedBy );
				// Edit is refused with one OK message and Save stays off.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Button( control, "tsbEditPage" ).PerformClick() ) );
				Assert.False( Button( control, "tsbSavePage" ).Enabled );
				new LockManager().ReleaseLock( otherLock );

				Button( control, "tsbEditPage" ).PerformClick();
				Body( control ).HTML = "<p>Changed</p>";
				// VerifyItemLeave answered No discards the change and shows the stored body again;
				// answered Yes it saves the change and frees the lock.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.No, control.VerifyItemLeave ) );
				Assert.Equal( "<p>Home</p>", Body( control ).HTML );
				Button( control, "tsbEditPage" ).PerformClick();
				Body( control ).HTML = "<p>Changed</p>";
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, control.VerifyItemLeave ) );
				Assert.Equal( "Setup=<p>Setup</p> Home=<p>Changed</p>", Stored( db ) );
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );

				// The first form is disposed before a second control is hosted as user 2, who can
				// read the pages but lacks WikiPages_AddUpdate, so New, Edit and Delete are all
				// off.
				control.Parent.Dispose();
				control = Host( 2 );
				Assert.Equal( new[] { "Home", "Setup" }, Pages( control ) );
				Assert.False( Button( control, "tsbNewPage" ).Enabled || Button( control, "tsbEditPage" ).Enabled || Button( control, "tsbDeletePage" ).Enabled );
			}
		}
	}
}
