using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// The main window as the program starts it: after the start-up checks sign in the
		/// remembered administrator (the management console opens on top and is closed), its main
		/// tabs and tree tabs are there; choosing the Features tab and the Shop project shows
		/// Shop's features; closing saves the user's choices.
		/// </summary>
		[Fact]
		public void StartsAfterTheStartUpChecksWithItsTabsAndTrees()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				string configFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".config" );
				try
				{
					db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Shop', '|1|2|');" +
						"INSERT INTO Features (ProjectId, Name) VALUES (1, 'Login'), (2, 'Cart');" +
						"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth) VALUES (1, 1, 'Ann', 'Admin', @me, 1); SELECT 1",
						new MySqlConnector.MySqlParameter( "@me", Environment.UserName + "@x.test" ) );
					AppSettings settings = new AppSettings { ConString = db.ConnectionString, LoginName = Environment.UserName, RememberMe = true };
					Assert.True( ApplicationCheck.DoAppChecks( settings, configFile, null, null, false, ValidProducts.OnTime ) );

					MainForm main = new MainForm( false, ItemTypes.Defect, 0 );
					Assert.Equal( 1, FormDriver.AnswerDialogs( "ManagementConsole", console => console.Close(), () => { main.Show(); Application.DoEvents(); } ) );
					Assert.Equal( "Item Tracker - Ann Admin", main.Text );
					AxoTabStrip tabs = FormDriver.Field<AxoTabStrip>( main, "axoTabStrip" );
					AxoTabStrip trees = FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" );
					Assert.Contains( ( int )MainTabs.Defects, tabs.VisibleTabPageTags );
					Assert.Contains( ( int )MainTabs.Features, tabs.VisibleTabPageTags );
					// Every tree is there; a new user sees the projects tree and shows the others from the strip.
					Assert.True( new[] { 0, 1, 2, 3 }.All( trees.ContainsTabPage ) );
					Assert.Equal( new[] { 0 }, trees.VisibleTabPageTags );

					tabs.SelectedTabPageTag = ( int )MainTabs.Features;
					FavoritesTreeView projects = FormDriver.Field<FavoritesTreeView>( FormDriver.Field<ProjectsTreeControl>( main, "projectsTreeControl" ), "projectsTree" );
					projects.SelectedNode = projects.Nodes.Cast<TreeNode>().SelectMany( n => n.Nodes.Cast<TreeNode>().SelectMany( c => new[] { c }.Concat( c.Nodes.Cast<TreeNode>() ) ) ).First( n => n.Tag is int && ( int )n.Tag == 2 );
					Application.DoEvents();
					User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
					Assert.Equal( MainTabs.Features, user.Settings.SelectedMainTab );
					Assert.Equal( 2, user.Settings.UserView.SelectedProjectId );
					FeaturesControl featuresControl = FormDriver.Field<FeaturesControl>( main, "featuresControl" );
					ListView features = FormDriver.Field<ListView>( featuresControl, "featuresListView" );
					// The list fills on a worker thread.
					for( DateTime until = DateTime.Now.AddSeconds( 10 ); features.Items.Count < featuresControl.ItemsDataSet.Tables[0].Rows.Count && DateTime.Now < until; System.Threading.Thread.Sleep( 20 ) )
					{
						Application.DoEvents();
					}
					Assert.Equal( new[] { true }, features.Items.Cast<ListViewItem>().Select( i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any( c => c.Text == "Cart" ) ) );

					main.Close();
					main.Dispose();
					User saved = new Users().GetByUserId( 1, false );
					Assert.Equal( MainTabs.Features, saved.Settings.SelectedMainTab );
					Assert.Equal( 2, saved.Settings.UserView.SelectedProjectId );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
					File.Delete( configFile );
				}
			}
		}

		/// <summary>
		/// The main window as the program starts it after the start-up checks (the management
		/// console that opens on top is closed), with the Defects tab selected and the trees'
		/// tabs shown from the tree strip's drop-down.
		/// </summary>
		private static MainForm Start( TestDatabase db, string configFile, params int[] showTrees )
		{
			AppSettings settings = new AppSettings { ConString = db.ConnectionString, LoginName = Environment.UserName, RememberMe = true };
			Assert.True( ApplicationCheck.DoAppChecks( settings, configFile, null, null, false, ValidProducts.OnTime ) );
			MainForm main = new MainForm( false, ItemTypes.Defect, 0 );
			FormDriver.AnswerDialogs( "ManagementConsole", console => console.Close(), () => { main.Show(); Application.DoEvents(); } );
			FormDriver.Field<AxoTabStrip>( main, "axoTabStrip" ).SelectedTabPageTag = ( int )MainTabs.Defects;
			ToolStripDropDownButton trees = FormDriver.Field<ToolStripDropDownButton>( FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" ), "_hiddenTabsButton" );
			foreach( int tree in showTrees )
			{
				trees.DropDownItems[tree].PerformClick();
			}
			Application.DoEvents();
			return main;
		}

		/// <summary>
		/// Runs a test on a database with projects Web and Mobile, customers Acme and Globex with a
		/// contact each, the signed-in administrator Ann and user Bob, releases v1 and v2, and the
		/// defects Login (Web, Acme's contact, v1, Bob), Crash (Web, Globex's contact, Ann) and
		/// Glitch (Mobile, v2, Bob).
		/// </summary>
		private static void WithItems( Action<TestDatabase, string> test )
		{
			using( TestDatabase db = new TestDatabase() )
			{
				string configFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".config" );
				try
				{
					db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 0, 'Mobile', '|2|');" +
						"INSERT INTO Customers (CustomerId, CompanyName) VALUES (1, 'Acme'), (2, 'Globex');" +
						"INSERT INTO CustomerContacts (CustomerContactId, CustomerId, FirstName, LastName) VALUES (1, 1, 'Wile', 'Coyote'), (2, 2, 'Hank', 'Scorpio');" +
						"INSERT INTO Releases (ReleaseId, ReleaseTypeId, Name) VALUES (1, 1, 'v1'), (2, 1, 'v2');" +
						"INSERT INTO ReleaseProjects (ReleaseId, ProjectId) VALUES (1, 1), (2, 1), (1, 2), (2, 2);" +
						"INSERT INTO Defects (ProjectId, Name, ReportedByCustomerContactId, ReleaseId, AssignedToId) VALUES (1, 'Login', 1, 1, 2), (1, 'Crash', 2, 0, 1), (2, 'Glitch', 0, 2, 2);" +
						"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth) VALUES (1, 1, 'Ann', 'Admin', @me, 1), (2, 1, 'Bob', 'Builder', 'bob@x.test', 0); SELECT 1",
						new MySqlConnector.MySqlParameter( "@me", Environment.UserName + "@x.test" ) );
					test( db, configFile );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
					File.Delete( configFile );
				}
			}
		}

		private static IEnumerable<TreeNode> Nodes( TreeNodeCollection nodes )
		{
			return nodes.Cast<TreeNode>().SelectMany( n => new[] { n }.Concat( Nodes( n.Nodes ) ) );
		}

		/// <summary>
		/// Selects a node of a tree tab as the user clicking it, and gives the names of the defects
		/// listed then.
		/// </summary>
		private static string SelectAndList( MainForm main, string treeControl, string tree, string node )
		{
			TreeView view = FormDriver.Field<TreeView>( FormDriver.Field<Control>( main, treeControl ), tree );
			view.SelectedNode = Nodes( view.Nodes ).First( n => n.Text == node );
			Application.DoEvents();
			return string.Join( ", ", FormDriver.Field<DefectsControl>( main, "defectsControl" ).ItemsDataSet.Tables[0].Rows.Cast<System.Data.DataRow>().Select( r => r["Name"] ).OrderBy( n => n ) );
		}

		[Fact]
		public void TreeTabsShownFromTheStripAreThereAfterRestart()
		{
			WithItems( ( db, configFile ) =>
			{
				MainForm main = Start( db, configFile, 1, 2, 3 );
				Assert.Equal( new[] { 0, 1, 2, 3 }, FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" ).VisibleTabPageTags );
				main.Close();
				main.Dispose();
				using( main = Start( db, configFile ) )
				{
					AxoTabStrip trees = FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" );
					Assert.Equal( new[] { 0, 1, 2, 3 }, trees.VisibleTabPageTags );
					Assert.Equal( 3, trees.SelectedTabPageTag );
					// The drop-down hides a shown tab again.
					FormDriver.Field<ToolStripDropDownButton>( trees, "_hiddenTabsButton" ).DropDownItems[1].PerformClick();
					Assert.Equal( new[] { 0, 2, 3 }, trees.VisibleTabPageTags );
				}
			} );
		}

		[Fact]
		public void SelectedCustomerReleaseOrUserFiltersTheItemLists()
		{
			WithItems( ( db, configFile ) =>
			{
				using( MainForm main = Start( db, configFile, 1 ) )
				{
					Assert.Equal( "Crash, Login", SelectAndList( main, "customersTreeControl", "customersTree", "All customers" ) );
					Assert.Equal( "Login", SelectAndList( main, "customersTreeControl", "customersTree", "Acme" ) );
					Assert.Equal( "Crash", SelectAndList( main, "customersTreeControl", "customersTree", "Scorpio, Hank" ) );
					FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" ).SetTabPageVisible( 3, true );
					Assert.Equal( "Glitch", SelectAndList( main, "releasesTreeControl", "releasesTree", "v2" ) );
					FormDriver.Field<AxoTabStrip>( main, "treeViewAxoTabStrip" ).SetTabPageVisible( 2, true );
					Assert.Equal( "Glitch, Login", SelectAndList( main, "usersTreeControl", "usersTree", "Builder, Bob" ) );

					// The users tree's project bar filters by the project selected (Web).
					User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
					user.Settings.UserView.SelectedProjectId = 1;
					FormDriver.Field<CheckBox>( FormDriver.Field<ProjectSelectionControl>( FormDriver.Field<UsersTreeControl>( main, "usersTreeControl" ), "projectSelectionControl" ), "chkFilterByProjectSelection" ).CheckState = CheckState.Checked;
					Application.DoEvents();
					Assert.Equal( "Login", SelectAndList( main, "usersTreeControl", "usersTree", "Builder, Bob" ) );
				}
			} );
		}

		[Fact]
		public void KeysReachTheListAfterARowClickAndADialog()
		{
			WithItems( ( db, configFile ) =>
			{
				using( MainForm main = Start( db, configFile ) )
				{
					SelectAndList( main, "projectsTreeControl", "projectsTree", "Web" );
					AxoListView list = FormDriver.Field<AxoListView>( FormDriver.Field<DefectsControl>( main, "defectsControl" ), "defectsListView" );
					for( DateTime until = DateTime.Now.AddSeconds( 10 ); list.Items.Count < 2 && DateTime.Now < until; System.Threading.Thread.Sleep( 20 ) )
					{
						Application.DoEvents();
					}
					// Under Mono the keys go to the control that ContainsFocus names. A click on a row gives them
					// to the list; Delete asks, and once the question is closed the list has them again.
					list.Items[0].Selected = true;
					BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
					typeof( Control ).GetMethod( "OnMouseDown", flags ).Invoke( list, new object[] { new MouseEventArgs( MouseButtons.Left, 1, 5, 5, 0 ) } );
					Assert.True( list.ContainsFocus );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.No, () => typeof( Control ).GetMethod( "OnKeyDown", flags ).Invoke( list, new object[] { new KeyEventArgs( Keys.Delete ) } ) ) );
					Application.DoEvents();
					Assert.Equal( 2L, db.Query( "SELECT COUNT(*) FROM Defects WHERE ProjectId = 1" ).Rows[0][0] );
					Assert.True( list.ContainsFocus );
				}
			} );
		}

		[Fact]
		public void RefreshReloadsTheUsersTree()
		{
			WithItems( ( db, configFile ) =>
			{
				using( MainForm main = Start( db, configFile, 2 ) )
				{
					db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (3, 1, 'Cara', 'Carter'); SELECT 1" );
					FormDriver.Field<ToolStripMenuItem>( main, "refreshToolStripMenuItem" ).PerformClick();
					Assert.Contains( "Carter, Cara", Nodes( FormDriver.Field<TreeView>( FormDriver.Field<UsersTreeControl>( main, "usersTreeControl" ), "usersTree" ).Nodes ).Select( n => n.Text ) );
				}
			} );
		}
	}
}
