/*
 * Exercises the management console against a test database. It covers opening a screen from a
 * tile, keeping the console's options in the user's settings, surviving a press on the background,
 * showing a tile's tip, and greying the tiles a role or the licence rules out. Open builds the
 * console from the deserialized activation key, shows it and pumps messages. Click raises a
 * control's protected OnClick through reflection, because a PictureBox tile has no PerformClick.
 * Every test sets the signed-in user in the AppDomain slot "CurrentUser" and clears it in finally.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManagementConsoleTests
	{
		private static ManagementConsole Open()
		{
			ManagementConsole console = new ManagementConsole( ActivationKey.Deserialize() );
			console.Show();
			Application.DoEvents();
			return console;
		}

		private static void Click( Control control )
		{
			typeof( Control ).GetMethod( "OnClick", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( control, new object[] { EventArgs.Empty } );
		}

		[Fact]
		public void OpensAScreenFromItsTileAndKeepsTheConsoleOptions()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				List<ManagementConsoleEventArgs> done = new List<ManagementConsoleEventArgs>();
				EventHandler<ManagementConsoleEventArgs> handler = ( sender, e ) => done.Add( e );
				// The event is static, so the handler is removed in finally. Otherwise it would
				// keep collecting actions raised by later tests.
				ManagementConsole.ManagementActionSuccess += handler;
				try
				{
					db.Query( "INSERT INTO Users (UserId, SecurityRoleId) VALUES (1, 1); SELECT 1" );
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					using( ManagementConsole console = Open() )
					{
						Assert.False( FormDriver.Field<CheckBox>( console, "dontShowOnStartupCheckBox" ).Checked );
						// AnswerDialog closes the release types screen as soon as it opens. The
						// tile's click must then have reported exactly one ManageReleaseTypes
						// action.
						FormDriver.AnswerDialog<ManageReleaseTypesForm>( form => form.Close(), () => Click( FormDriver.Field<PictureBox>( console, "mc3ReleaseTypesPictureBox" ) ) );
						Assert.Equal( ManagementConsole.ManagementActions.ManageReleaseTypes, Assert.Single( done ).ManagementAction );
						// The keys (Escape) reach the console again once the screen has closed.
						Assert.True( console.ContainsFocus );
						FormDriver.Field<CheckBox>( console, "dontShowOnStartupCheckBox" ).Checked = true;
						FormDriver.Field<CheckBox>( console, "hideToolTipsCheckBox" ).Checked = true;
						// Closing stores both options: the cleared start-up flag, and
						// "managementconsole" added to the forms that hide help. The reloaded user
						// below shows both.
						console.Close();
					}
					User saved = new Users().GetByUserId( 1, false );
					Assert.False( saved.Settings.ShowManagementConsoleOnStartup );
					Assert.Equal( new[] { "managementconsole" }, saved.Settings.FormsNotShowingHelp );
					// The reloaded user is signed in so the second console starts from the stored
					// settings, not from the object the first console changed.
					AppDomain.CurrentDomain.SetData( "CurrentUser", saved );
					using( ManagementConsole console = Open() )
					{
						Assert.True( FormDriver.Field<CheckBox>( console, "dontShowOnStartupCheckBox" ).Checked );
						Assert.False( FormDriver.Field<ToolTip>( console, "toolTip" ).Active );
					}
				}
				finally
				{
					ManagementConsole.ManagementActionSuccess -= handler;
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// A press on the console's background (a window drag through user32 on Windows) leaves it
		/// open, and a hovered tile shows its tip although no window manager reports it active.
		/// </summary>
		[Fact]
		public void StaysOpenOnAPressAndShowsTheTipOfAHoveredTile()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					db.Query( "INSERT INTO Users (UserId, SecurityRoleId) VALUES (1, 1); SELECT 1" );
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					using( ManagementConsole console = Open() )
					{
						const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
						// The press lands at (300, 160) on the console itself, not on a tile. The
						// console must still be visible afterward.
						typeof( Control ).GetMethod( "OnMouseDown", flags ).Invoke( console, new object[] { new MouseEventArgs( MouseButtons.Left, 1, 300, 160, 0 ) } );
						Assert.True( console.Visible );
						ToolTip tip = FormDriver.Field<ToolTip>( console, "toolTip" );
						PictureBox users = FormDriver.Field<PictureBox>( console, "mc1UsersPictureBox" );
						// The tip text is set here so the hover has something to show.
						tip.SetToolTip( users, "Users" );
						typeof( Control ).GetMethod( "OnMouseEnter", flags ).Invoke( users, new object[] { EventArgs.Empty } );
						// Pumps messages for three seconds, sleeping 20 ms between rounds, so the
						// tip's delay timer can fire. Reading the ToolTip's non-public state field
						// then tells whether it reached Show.
						for( DateTime until = DateTime.Now.AddSeconds( 3 ); DateTime.Now < until; System.Threading.Thread.Sleep( 20 ) )
							Application.DoEvents();
						Assert.Equal( "Show", typeof( ToolTip ).GetField( "state", flags ).GetValue( tip ).ToString() );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// A role granted only list types: its other tiles are greyed and do nothing, the portal
		/// settings tile is greyed by the licence even for an administrator, and the entry points
		/// the menus use refuse with a message.
		/// </summary>
		[Fact]
		public void GreysTheTilesTheUserMayNotUse()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					// Role 2 gets only the EditLookupValues feature, which enables the list types
					// tile and nothing else.
					db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Staff'); INSERT INTO Users (UserId, SecurityRoleId) VALUES (1, 1), (2, 2);" +
						"INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = 'EditLookupValues'; SELECT 1" );
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 2, false ) );
					using( ManagementConsole console = Open() )
					{
						// A greyed tile has a null Tag. An enabled tile holds a name string, as
						// the list types tile does.
						Assert.Null( FormDriver.Field<PictureBox>( console, "mc1UsersPictureBox" ).Tag );
						Assert.Null( FormDriver.Field<PictureBox>( console, "mc5ArchiveDataPictureBox" ).Tag );
						Assert.Equal( "mc_3_button_list_types", FormDriver.Field<PictureBox>( console, "mc3ListTypesPictureBox" ).Tag );
						// Clicking the greyed users tile must open no ManageUsersForm, so
						// AnswerDialogs counts zero.
						Assert.Equal( 0, FormDriver.AnswerDialogs( "ManageUsersForm", form => form.Close(), () => Click( FormDriver.Field<PictureBox>( console, "mc1UsersPictureBox" ) ) ) );
					}
					// The static entry points check the same rights. Each one shows a single
					// message box, answered OK, and returns false.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Assert.False( ManagementConsole.ManageUsers() ) ) );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Assert.False( ManagementConsole.ArchiveData() ) ) );
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					using( ManagementConsole console = Open() )
					{
						// User 1 is an administrator, yet the portal settings tile stays greyed
						// while the users tile is enabled.
						Assert.Null( FormDriver.Field<PictureBox>( console, "mc2PortalSettingsPictureBox" ).Tag );
						Assert.Equal( "mc_1_button_users", FormDriver.Field<PictureBox>( console, "mc1UsersPictureBox" ).Tag );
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
