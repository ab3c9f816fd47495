/*
 * Drives the views management form through its own controls against a fresh test database, then
 * checks both the lists it shows and what it stores. AddUsersAndViews seeds a second role, two
 * users and four views, and puts the chosen user in the AppDomain slot "CurrentUser", which the
 * form reads as the signed-in user. Open shows the form and pumps messages, and Rows flattens a
 * list into "name|private" strings for comparison. Each test clears "CurrentUser" in a finally
 * block, so a later test never starts signed in.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManageViewsFormTests
	{
		/// <summary>
		/// Ann (user 1) is an administrator, Bob (user 2) has a role of no features. Ann has a shared
		/// and a private defects view and a features view; Bob a private defects view.
		/// </summary>
		private static void AddUsersAndViews( TestDatabase db, int signedIn )
		{
			// ItemType 0 rows appear in the defects list and ItemType 1 rows in the features list.
			// Private 1 shows as True in the second column. View 4 belongs to user 2 alone.
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Staff'); INSERT INTO Users (UserId, SecurityRoleId) VALUES (1, 1), (2, 2);" +
				"INSERT INTO Views (ViewId, UserId, ItemType, Name, Private) VALUES (1, 1, 0, 'Open defects', 0), (2, 1, 0, 'My defects', 1), (3, 1, 1, 'By release', 0), (4, 2, 0, 'Bob''s defects', 1); SELECT 1" );
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( signedIn, false ) );
		}

		private static ManageViewsForm Open( ItemTypes itemType )
		{
			ManageViewsForm form = new ManageViewsForm( itemType );
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static string[] Rows( Form form, string list )
		{
			// Text is the view name and SubItems[1] is its private flag, so the shared view 1
			// reads "Open defects|False".
			return FormDriver.Field<ListView>( form, list ).Items.Cast<ListViewItem>().Select( i => i.Text + "|" + i.SubItems[1].Text ).ToArray();
		}

		[Fact]
		public void RenamesAndDeletesViewsThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					AddUsersAndViews( db, 1 );
					using( ManageViewsForm form = Open( ItemTypes.Defect ) )
					{
						ListView defects = FormDriver.Field<ListView>( form, "lvDefects" );
						Assert.Equal( new[] { "My defects|True", "Open defects|False" }, Rows( form, "lvDefects" ) );
						// Index 1 is "Open defects". After the rename it stays at index 1, so
						// index 0 below is still "My defects", and the delete leaves only the
						// renamed view.
						defects.Items[1].Selected = true;
						Application.DoEvents();
						FormDriver.Field<ToolStripButton>( form, "tsbRename" ).PerformClick();
						FormDriver.EndLabelEdit( defects, 1, "All open defects" );
						defects.Items[0].Selected = true;
						Application.DoEvents();
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( form, "tsbDelete" ).PerformClick() ) );
						Assert.Equal( new[] { "All open defects|False" }, Rows( form, "lvDefects" ) );
						FormDriver.Field<TabControl>( form, "tabControl" ).SelectedIndex = 1;
						Assert.Equal( new[] { "By release|False" }, Rows( form, "lvFeatures" ) );
					}
					// A second form reloads from the database, which shows the rename and the
					// delete were stored. Three rows remain because user 2's view is untouched.
					using( ManageViewsForm form = Open( ItemTypes.Defect ) )
					{
						Assert.Equal( new[] { "All open defects|False" }, Rows( form, "lvDefects" ) );
					}
					Assert.Equal( 3L, db.Query( "SELECT COUNT(*) FROM Views" ).Rows[0][0] );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		[Fact]
		public void WithoutTheModifyFeatureOnlyOwnPrivateViewsAreListed()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					AddUsersAndViews( db, 2 );
					using( ManageViewsForm form = Open( ItemTypes.Feature ) )
					{
						// User 2 owns no features view and, without the modify feature, cannot see
						// user 1's shared one.
						Assert.Empty( Rows( form, "lvFeatures" ) );
						FormDriver.Field<TabControl>( form, "tabControl" ).SelectedIndex = 0;
						Assert.Equal( new[] { "Bob's defects|True" }, Rows( form, "lvDefects" ) );
					}
					db.Query( "INSERT INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = 'Administration_Views_AccessToModify'; SELECT 1" );
					// The user is read again after the grant so the signed-in user carries the new
					// role feature. User 1's shared view now shows, but the private one still does
					// not.
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 2, false ) );
					using( ManageViewsForm form = Open( ItemTypes.Defect ) )
					{
						Assert.Equal( new[] { "Bob's defects|True", "Open defects|False" }, Rows( form, "lvDefects" ) );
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
