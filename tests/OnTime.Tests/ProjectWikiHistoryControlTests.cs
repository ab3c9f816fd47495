/*
 * Exercises ProjectWikiHistoryControl on a shown form against a TestDatabase. AddPage seeds a
 * project whose one wiki page has been saved three times, grants role 2 the named features and
 * signs a user in through the AppDomain "CurrentUser" slot. Host then shows the control and loads
 * project 1's history, so AddPage must run first. Tests select history rows, click toolbar buttons
 * looked up by field name, and answer message boxes and dialogs through FormDriver so revert,
 * preview and comment flows finish on their own. They check the list text, button states, the
 * stored body and that the Locks table ends empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ProjectWikiHistoryControlTests
	{
		/// <summary>
		/// Project 1 has the page Home, stored three times by Ann (user 1, administrator); user 2, Bob,
		/// has role 2 with all projects and the project features named. The user signs in with
		/// project 1 selected. Returns the page's id.
		/// </summary>
		private static int AddPage( TestDatabase db, int signedIn, params string[] bobsFeatures )
		{
			db.Query( "INSERT INTO Projects (ProjectId, Name, Path) VALUES (1, 'Web', '|1|'); INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Writers');" +
				"INSERT INTO SecurityRoleProjects VALUES (2, 0); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Bob', 'Writer'); SELECT 1" );
			// Each feature is granted by looking up its FeatureKey, so a name with no matching
			// SecurityFeatures row inserts nothing and grants no right.
			foreach( string feature in bobsFeatures )
			{
				db.Query( "INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = '" + feature + "'; SELECT 1" );
			}
			User ann = new Users().GetByUserId( 1, false );
			WikiPage page = new WikiPage { ProjectId = 1, Title = "Home", Body = "<p>one</p>", CreatedById = 1, CreatedDateTime = DateTime.Now };
			// The last argument is false for this first save and true for the updates below;
			// together they give the Added, Updated, Updated rows that the list shows as versions
			// 1 to 3.
			new WikiPages().Save( page, ann, null, null, false );
			// The same page object is saved each time, so both bodies update one row, and the id
			// returned at the end relies on these saves having set WikiPageId.
			foreach( string body in new[] { "<p>two</p>", "<p>three</p>" } )
			{
				page.Body = body;
				page.LastUpdatedById = 1;
				page.LastUpdatedDateTime = DateTime.Now;
				new WikiPages().Save( page, ann, null, null, true );
			}
			User user = new Users().GetByUserId( signedIn, false );
			user.Settings.UserView.SelectedProjectId = 1;
			// The signed-in user is handed over through this AppDomain slot; a later SetData, as
			// in the second test, replaces it.
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			return page.WikiPageId;
		}

		private static ProjectWikiHistoryControl Host()
		{
			Form host = new Form();
			ProjectWikiHistoryControl control = new ProjectWikiHistoryControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			control.RefreshHistoryList( 1 );
			Application.DoEvents();
			return control;
		}

		private static ListView Select( ProjectWikiHistoryControl control, int index )
		{
			ListView list = FormDriver.Field<ListView>( control, "historyListView" );
			// Every selected row is cleared first, so only the row at index is selected
			// afterwards, whatever an earlier call left selected.
			list.SelectedItems.Cast<ListViewItem>().ToList().ForEach( i => i.Selected = false );
			list.Items[index].Selected = true;
			Application.DoEvents();
			return list;
		}

		private static ToolStripButton Button( ProjectWikiHistoryControl control, string name )
		{
			return FormDriver.Field<ToolStripButton>( control, name );
		}

		private static void SetCommentRules( bool ask, bool require )
		{
			// The flags are saved to the global settings, so they stay in force for every control
			// hosted later in the same test.
			GlobalSettings gs = GlobalSettings.Get();
			gs.AskForCommentSaveWikiPages = ask;
			gs.RequireCommentSaveWikiPages = require;
			gs.Save();
		}

		private static string BodyOf( int wikiPageId )
		{
			return new WikiPages().GetWikiPageById( wikiPageId ).Body;
		}

		[Fact]
		public void ListsPreviewsAndRevertsAPageWithAComment()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				int pageId = AddPage( db, 1 );
				SetCommentRules( true, false );
				ProjectWikiHistoryControl control = Host();
				ListView list = Select( control, 0 );
				// Each row's subitems after the first are joined: audit type, user, title, version
				// and a flag that is No here and Yes on the version later saved with a comment;
				// row 0 is the oldest, version 1.
				Assert.Equal( new[] { "Added|Ann Admin|Home|1|No", "Updated|Ann Admin|Home|2|No", "Updated|Ann Admin|Home|3|No" },
					list.Items.Cast<ListViewItem>().Select( i => string.Join( "|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip( 1 ).Select( s => s.Text ) ) ) );
				Assert.True( Button( control, "revertToolStripButton" ).Enabled );
				// The preview shows the selected version's text without its markup, "one" for
				// "<p>one</p>"; the handler closes the form so the click can return.
				FormDriver.AnswerDialog<PreviewForm>( f => { Assert.Equal( "one", FormDriver.Field<TextBox>( f, "bodyTextBox" ).Text ); f.Close(); },
					() => Button( control, "viewHistoryToolStripButton" ).PerformClick() );

				int reverted = 0;
				control.WikiPageReverted += ( s, e ) => reverted = e.WikiPageId;
				// The revert expects one confirmation, answered Yes, then the comment form, where
				// a comment is typed and saved; the event reports the page id and the old body
				// comes back with no lock left.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.AnswerDialog<AddCommentForm>( f =>
				{
					FormDriver.Field<TextBox>( f, "commentTextBox" ).Text = "Back to one";
					FormDriver.Field<Button>( f, "saveButton" ).PerformClick();
				}, () => Button( control, "revertToolStripButton" ).PerformClick() ) ) );
				Assert.Equal( pageId, reverted );
				Assert.Equal( "<p>one</p>", BodyOf( pageId ) );
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );
				Assert.True( list.Items[0].Selected );

				// A new host reloads the list, which now has a fourth row: the revert, stored as
				// version 4 with its comment flag Yes.
				control = Host();
				list = Select( control, 3 );
				Assert.Equal( "4|Yes", list.Items[3].SubItems[4].Text + "|" + list.Items[3].SubItems[5].Text );
				// Revert is off for the newest row, and viewComment opens the same preview form
				// showing the comment text.
				Assert.False( Button( control, "revertToolStripButton" ).Enabled );
				FormDriver.AnswerDialog<PreviewForm>( f => { Assert.Equal( "Back to one", FormDriver.Field<TextBox>( f, "bodyTextBox" ).Text ); f.Close(); },
					() => Button( control, "viewCommentToolStripButton" ).PerformClick() );
			}
		}

		[Fact]
		public void RevertNeedsTheProjectFeaturesAndTheCommentRight()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// User 2 signs in with page editing and comment viewing but without
				// WikiPages_HistoryRevert.
				int pageId = AddPage( db, 2, "WikiPages_AddUpdate", "WikiPages_CommentView" );
				// A deleted page comes back, as a new page, with WikiPages_AddUpdate alone.
				db.Query( "INSERT INTO WikiPageHistory (WikiPageId, ProjectId, Title, Body, AuditType, UserId, UserType, ChangeDateTime) VALUES (99, 1, 'Old', '<p>gone</p>', 2, 1, 0, NOW(6)); SELECT 1" );
				ProjectWikiHistoryControl control = Host();
				Select( control, 0 );
				Assert.False( Button( control, "revertToolStripButton" ).Enabled );
				Select( control, 3 );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Button( control, "revertToolStripButton" ).PerformClick() ) );
				// The original page is excluded by parameter, leaving the restored page, which
				// keeps its title and body and is credited to user 2, who restored it.
				Assert.Equal( "Old|<p>gone</p>|2", string.Join( "|", db.Query( "SELECT Title, Body, CreatedById FROM WikiPages WHERE WikiPageId <> @id", new MySqlConnector.MySqlParameter( "@id", pageId ) ).Rows[0].ItemArray ) );

				// After the grant, user 2 is read again and signed in anew, and a fresh control is
				// hosted before the button is checked.
				db.Query( "INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = 'WikiPages_HistoryRevert'; SELECT 1" );
				User bob = new Users().GetByUserId( 2, false );
				bob.Settings.UserView.SelectedProjectId = 1;
				AppDomain.CurrentDomain.SetData( "CurrentUser", bob );
				control = Host();
				Select( control, 0 );
				Assert.True( Button( control, "revertToolStripButton" ).Enabled );

				// A required comment needs CommentRequiredViewChange, which Bob lacks.
				SetCommentRules( true, true );
				Select( control, 0 );
				// With a comment now required, the revert ends at one OK message without a comment
				// form, and the body stays at version 3.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Button( control, "revertToolStripButton" ).PerformClick() ) );
				Assert.Equal( "<p>three</p>", BodyOf( pageId ) );

				// The list reloaded while one page is chosen still offers every page.
				ToolStripComboBox pages = FormDriver.Field<ToolStripComboBox>( control, "wikiPagesToolStripComboBox" );
				int offered = pages.Items.Count;
				// Choosing one page and then reloading must rebuild the combo from every page, so
				// its count matches the one taken before.
				pages.SelectedIndex = 1;
				control.RefreshHistoryList( 1 );
				Assert.Equal( offered, pages.Items.Count );
			}
		}

		[Fact]
		public void RevertStopsAtALockHeldElsewhereAndAtAMissingRequiredComment()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				int pageId = AddPage( db, 1 );
				ProjectWikiHistoryControl control = Host();
				Select( control, 0 );
				string lockedBy;
				// A lock on the page held by user 2 under another session, which the revert must
				// respect.
				int otherLock = new LockManager().AcquireLock( pageId, LockTypes.WikiPage, 2, UserTypes.Standard, "other", 5, true, out lockedBy );
				// The revert expects one Yes to confirm and one OK for the message about the lock,
				// and the body stays unchanged.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK,
					() => Button( control, "revertToolStripButton" ).PerformClick() ) ) ) );
				Assert.Equal( "<p>three</p>", BodyOf( pageId ) );
				new LockManager().ReleaseLock( otherLock );

				SetCommentRules( true, true );
				// Closing the comment form without saving, while a comment is required, ends the
				// revert after one Yes and one OK; no history row is added and no lock remains.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK,
					() => FormDriver.AnswerDialog<AddCommentForm>( f => f.Close(), () => Button( control, "revertToolStripButton" ).PerformClick() ) ) ) ) );
				Assert.Equal( "<p>three</p>", BodyOf( pageId ) );
				Assert.Equal( 3, db.Query( "SELECT * FROM WikiPageHistory" ).Rows.Count );
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );
			}
		}
	}
}
