/*
 * Hosts the users tree on a shown form over a seeded test database. Checks how it groups users
 * under their roles, what it writes to the current user's UserView settings and which events it
 * raises. Host seeds the data, applies any preset settings, stores the user in the AppDomain
 * "CurrentUser" slot and loads the tree; Tree and Filter then read and drive it. Handlers append
 * to events[0], an array cell they can write and the test can reset.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class UsersTreeControlTests
	{
		/// <summary>
		/// Ann (administrator) and the readers Rita and Bob; Ann signs in with the settings given
		/// and the tree is hosted, loaded, on a form. The events raised are counted in events.
		/// </summary>
		private static UsersTreeControl Host( TestDatabase db, Action<User> settings, string[] events )
		{
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Readers');" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email) VALUES (1, 1, 'Ann', 'Admin', 'ann@a.test'), (2, 2, 'Rita', 'Reader', 'rita@a.test'), (3, 2, 'Bob', 'Brown', 'bob@b.test'); SELECT 1" );
			User user = new Users().GetByUserId( 1, false );
			// Preset settings are applied before the user is stored, so the tree finds them on its
			// first load.
			settings( user );
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Height = 600 };
			UsersTreeControl control = new UsersTreeControl { Dock = DockStyle.Fill, ProjectsData = new Projects().GetAllDataSet() };
			control.SelectedUserChanged += ( s, e ) => events[0] += "user;";
			control.UsersTreeFilterChanged += ( s, e ) => events[0] += "filter;";
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			Application.DoEvents();
			return control;
		}

		/// <summary>The roles as "Role[User;User]", the selected node last after "|".</summary>
		private static string Tree( UsersTreeControl control )
		{
			TreeView tree = FormDriver.Field<TreeView>( control, "usersTree" );
			// Lists only the role nodes under the root, for example "Readers[Brown, Bob;Reader,
			// Rita]". SelectedNode must not be null, or reading its Text throws.
			return string.Join( " ", tree.Nodes[0].Nodes.Cast<TreeNode>().Select( r => r.Text + "[" + string.Join( ";", r.Nodes.Cast<TreeNode>().Select( u => u.Text ) ) + "]" ) ) + "|" + tree.SelectedNode.Text;
		}

		private static void Filter( UsersTreeControl control, string text )
		{
			FormDriver.Field<TextBox>( control, "tbFilter" ).Text = text;
			FormDriver.Field<ToolStripButton>( control, "tsbFilter" ).PerformClick();
		}

		[Fact]
		public void ListsUsersByRoleSelectsOneAndFiltersThemByNameOrEmail()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				string[] events = { "" };
				UsersTreeControl control = Host( db, u => { }, events );
				Assert.Equal( "Administrators[Admin, Ann] Readers[Brown, Bob;Reader, Rita]|All users", Tree( control ) );

				TreeView tree = FormDriver.Field<TreeView>( control, "usersTree" );
				// The path root, second role, second user leads to "Reader, Rita", who is user 2,
				// so SelectedUserId becomes 2. Selecting the role node next sets it back to 0, and
				// each selection raises one SelectedUserChanged.
				tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[1];
				Application.DoEvents();
				Assert.Equal( 2, ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.UserView.SelectedUserId );
				tree.SelectedNode = tree.Nodes[0].Nodes[1];
				Assert.Equal( 0, ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.UserView.SelectedUserId );
				Assert.Equal( "user;user;", events[0] );

				events[0] = "";
				// The filter text matches the emails of users 1 and 2 but not user 3's.
				Filter( control, "a.test" );
				Assert.Equal( "Administrators[Admin, Ann] Readers[Reader, Rita]|All users", Tree( control ) );
				// Upper-case text still matches the last name Brown, so matching ignores case. A
				// role with no matching users drops out of the tree.
				Filter( control, "BROWN" );
				Assert.Equal( "Readers[Brown, Bob]|All users", Tree( control ) );
				Assert.Equal( "filter;filter;", events[0] );
				Assert.Equal( "BROWN", ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.UserView.UsersTreeFilter );
			}
		}

		/// <summary>
		/// The saved user and filter come back on load; a filter that hides the selected user
		/// unselects it and tells the lists.
		/// </summary>
		[Fact]
		public void RestoresTheSavedUserAndDropsItWhenFilteredOut()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				string[] events = { "" };
				// User 3 is selected and the filter is "b", which only user 3 matches among the
				// seeded names and emails.
				UsersTreeControl control = Host( db, u => { u.Settings.UserView.SelectedUserId = 3; u.Settings.UserView.UsersTreeFilter = "b"; }, events );
				Assert.Equal( "b", FormDriver.Field<TextBox>( control, "tbFilter" ).Text );
				Assert.Equal( "Readers[Brown, Bob]|Brown, Bob", Tree( control ) );
				Assert.Equal( "", events[0] );

				Filter( control, "Rita" );
				// The new filter hides user 3, so the selection falls back to All users and
				// SelectedUserId to 0. The user event is raised before the filter event.
				Assert.Equal( "Readers[Reader, Rita]|All users", Tree( control ) );
				Assert.Equal( 0, ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.UserView.SelectedUserId );
				Assert.Equal( "user;filter;", events[0] );
			}
		}
	}
}
