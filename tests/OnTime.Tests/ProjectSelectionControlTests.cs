/*
 * Tests the project picker control hosted on a bare form. The checks cover which projects its tree
 * combo lists for a role, how it expands, how a pick updates the user's settings and raises
 * events, and how favourites are matched. SignIn seeds four projects with |-separated ancestor
 * paths, a role that reaches one stored project, and user 2 as CurrentUser. Host shows the control
 * and returns its private combo. Pick simulates a mouse click in the drop-down tree.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class ProjectSelectionControlTests
	{
		/// <summary>
		/// Projects Web > Shop > Cart and Payroll; user 2 signs in with role 2, which reaches the
		/// projects stored for it (with their subprojects), and has project 2 selected.
		/// </summary>
		private static User SignIn( TestDatabase db, int roleProjectId )
		{
			// Each Path lists the ancestor ids down to the project. A roleProjectId of 1 grants
			// Web with Shop and Cart; 0 is the value the second test passes, and its list then
			// includes Payroll.
			db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Shop', '|1|2|'), (3, 2, 'Cart', '|1|2|3|'), (4, 0, 'Payroll', '|4|');" +
				"INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Web team'); INSERT INTO SecurityRoleProjects VALUES (2, " + roleProjectId + ");" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (2, 2, 'Bob', 'Web'); SELECT 1" );
			User user = new Users().GetByUserId( 2, false );
			// Shop is preselected and filtering is on before the control is shown.
			user.Settings.UserView.SelectedProjectId = 2;
			user.Settings.FilterByProjectSelection = true;
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			return user;
		}

		private static ProjectSelectionControl Host( DataSet projects, out TreeViewComboBox combo )
		{
			Form host = new Form();
			// ProjectsData is set before the host is shown and the message loop is pumped.
			ProjectSelectionControl control = new ProjectSelectionControl { ProjectsData = projects };
			host.Controls.Add( control );
			host.Show();
			Application.DoEvents();
			combo = FormDriver.Field<TreeViewComboBox>( control, "cbProjects" );
			return control;
		}

		private static string[] Items( TreeViewComboBox combo )
		{
			return combo.Items.Cast<object>().Select( i => i.ToString() ).ToArray();
		}

		/// <summary>
		/// Clicks the node of the drop-down's tree with the tag, as the user does.
		/// </summary>
		private static void Pick( TreeViewComboBox combo, int tag, int rootIndex )
		{
			// Starts at the root at rootIndex and follows first children until a node's Tag equals
			// the tag. The Tag must be an int and the target must lie on that first-child chain;
			// for tag 3 under root 1 the walk is All projects, Web, Shop, Cart.
			TreeView tree = combo.ToolStripTreeViewDropDown.ToolStripTreeView.TreeView;
			TreeNode node = tree.Nodes[rootIndex];
			while( ( int )node.Tag != tag )
			{
				node = node.Nodes[0];
			}
			// OnNodeMouseClick is protected on TreeView, so it is invoked through reflection to
			// raise the same event a left click does.
			typeof( TreeView ).GetMethod( "OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( tree, new object[] { new TreeNodeMouseClickEventArgs( node, MouseButtons.Left, 1, 0, 0 ) } );
			Application.DoEvents();
		}

		[Fact]
		public void ShowsTheReachableProjectsAndReportsThePickedOne()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db, 1 );
				TreeViewComboBox combo;
				ProjectSelectionControl control = Host( new Projects().GetAllDataSet(), out combo );
				object projectSender = null, filterSender = null;
				control.SelectedProjectChanged += ( s, e ) => projectSender = s;
				control.FilterByProjectChanged += ( s, e ) => filterSender = s;
				Label selected = FormDriver.Field<Label>( control, "lblDisplaySelectedProjectValue" );
				CheckBox filter = FormDriver.Field<CheckBox>( control, "chkFilterByProjectSelection" );
				ToolStripButton toggle = FormDriver.Field<ToolStripButton>( control, "tsbToggleProjectSelection" );
				Panel header = FormDriver.Field<Panel>( control, "pnlDisplaySelectedProject" ), choice = FormDriver.Field<Panel>( control, "pnlChooseSelectedProject" );

				// Collapsed to its header; Payroll is out of the role's reach.
				Assert.Equal( header.Height, control.Height );
				Assert.Equal( new[] { "Favorites", "All projects", "Web", "Shop", "Cart" }, Items( combo ) );
				Assert.Equal( "Shop", selected.Text );
				Assert.True( filter.Checked );
				toggle.PerformClick();
				// Toggling adds the choice panel's height and changes the button text.
				Assert.Equal( header.Height + choice.Height, control.Height );
				Assert.Equal( "Hide project selection", toggle.Text );

				// The favourites header is no choice; a project is, and the host hears of it.
				combo.DroppedDown = true;
				Application.DoEvents();
				Assert.True( combo.ToolStripTreeViewDropDown.Visible );
				// The Favorites header has tag -1; clicking it raises no project event.
				Pick( combo, -1, 0 );
				Assert.Null( projectSender );
				Pick( combo, 3, 1 );
				Assert.False( combo.ToolStripTreeViewDropDown.Visible );
				// The event's sender is the control's parent form, not the control itself.
				Assert.Same( control.Parent, projectSender );
				Assert.Equal( 3, user.Settings.UserView.SelectedProjectId );
				Assert.Equal( "Cart", selected.Text );

				// Selected by value from the settings, without an event.
				projectSender = null;
				user.Settings.UserView.SelectedProjectId = 0;
				// InvalidateSelectedProject re-reads the settings; id 0 shows All projects.
				control.InvalidateSelectedProject();
				Assert.Equal( "All projects", selected.Text );
				Assert.Null( projectSender );

				// Mono raises CheckStateChanged for CheckState, as a click does, not for Checked.
				filter.CheckState = CheckState.Unchecked;
				Assert.Same( control.Parent, filterSender );
				Assert.False( user.Settings.FilterByProjectSelection );
				// The host form is not in a using, so it is disposed here.
				control.FindForm().Dispose();
			}
		}

		[Fact]
		public void SelectsAFavoriteAmongTheFavoritesOfARoleWithAllProjects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db, 0 );
				user.Settings.UserView.SelectedProjectId = 3;
				user.Settings.UserView.SelectedProjectIsFavorite = true;
				DataSet projects = new Projects().GetAllDataSet();
				// Cart gets favourite id 7 and the others 0, so Cart is listed once under
				// Favorites and again in the project tree.
				projects.Tables[0].Columns.Add( "FavoriteId", typeof( int ) );
				foreach( DataRow row in projects.Tables[0].Rows )
				{
					row["FavoriteId"] = ( int )row["ProjectId"] == 3 ? 7 : 0;
				}
				TreeViewComboBox combo;
				ProjectSelectionControl control = Host( projects, out combo );

				// Role 0 reaches every project, so Payroll is listed too, before Web.
				Assert.Equal( new[] { "Favorites", "Cart", "All projects", "Payroll", "Web", "Shop", "Cart" }, Items( combo ) );
				// SelectedProjectIsFavorite picks Cart's favourite entry at index 1, whose value
				// is 3.
				Assert.Equal( 1, combo.SelectedIndex );
				Assert.Equal( 3, combo.GetSelectedItemValue() );

				// The same project picked among all projects is found there again, and then among the favourites.
				combo.SelectedIndex = 6;
				control.InvalidateSelectedProject();
				Assert.Equal( 6, combo.SelectedIndex );
				combo.SelectedIndex = 1;
				control.InvalidateSelectedProject();
				Assert.Equal( 1, combo.SelectedIndex );
				control.FindForm().Dispose();
			}
		}
	}
}
