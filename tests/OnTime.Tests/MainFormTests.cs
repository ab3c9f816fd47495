using System;
using System.IO;
using System.Linq;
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
	}
}
