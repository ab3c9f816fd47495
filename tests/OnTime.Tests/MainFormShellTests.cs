/*
 * Tests the main window's shell: the tab strip and toolbar controls in a bare host form, the
 * dialogs of its menus against a TestDatabase, and two runs of the whole main window. Most tests
 * show a form with Open, act on its designer fields through FormDriver, then check both the form
 * and the database. The end-to-end test starts the program on its own Xvfb display and drives it
 * with xdotool; it sets the static display field first, which each later XDoTool call passes on.
 * Tests that set the "CurrentUser" app-domain data clear it again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	/// <summary>
	/// The shell pieces of the main window: its tab strip and toolbar, and the dialogs of its
	/// Help, Tools and item menus.
	/// </summary>
	public class MainFormShellTests
	{
		/// <summary>
		/// Shows the form and pumps messages once, so its Load handlers and layout run before the
		/// test reads its controls; it returns the same form, so it can be opened inside a using.
		/// </summary>
		private static T Open<T>( T form ) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void TabStripKeepsTheOrderTheMainWindowSaves()
		{
			using( Form host = new Form() )
			{
				AxoTabStrip strip = new AxoTabStrip { ShowCloseButton = true };
				Control[] pages = { new Panel(), new Panel(), new Panel(), new Panel() };
				host.Controls.Add( strip );
				host.Controls.AddRange( pages );
				// The main window's saved tabs and its handlers of the strip's events.
				List<int> visibleTabs = new List<int> { 2, 0 };
				// These handlers keep visibleTabs as the main window keeps its saved order: a tab
				// shown is appended by its tag, a tab hidden is removed.
				strip.TabPageVisibleChanged += ( s, e ) => { if( e.TabPage.IsVisible ) visibleTabs.Add( e.TabPage.Tag ); else visibleTabs.Remove( e.TabPage.Tag ); };
				// A move takes the tag at OldIndex out of the visible list and inserts it at
				// NewIndex.
				strip.TabPageMoved += ( s, e ) => { int tab = visibleTabs[e.OldIndex]; visibleTabs.Remove( tab ); visibleTabs.Insert( e.NewIndex, tab ); };
				Open( host );
				// Tabs are added in the order 2, 0, 1, 3, and only tags 2 and 0 start visible,
				// since only they are in visibleTabs.
				strip.AddTabPagesRange( new[] { 2, 0, 1, 3 }.Select( i => new AxoCustomTab( i, "Tab " + i, pages[i], visibleTabs.Contains( i ), i ) ) );
				// Tab 1 is hidden, so asking for it leaves tab 2 selected; its page shows and tab
				// 0's does not.
				strip.SelectedTabPageTag = 1;
				Assert.Equal( 2, strip.SelectedTabPageTag );
				Assert.True( pages[2].Visible );
				Assert.False( pages[0].Visible );

				// Trace: showing 3 gives 2,0,3; moving index 2 (tab 3) to the front gives 3,2,0;
				// hiding 2 gives 3,0, and the selection moves off the hidden tab to 3.
				strip.SetTabPageVisible( 3, true );
				strip.MoveTabPage( 2, 0 );
				strip.SetTabPageVisible( 2, false );
				Assert.Equal( new List<int> { 3, 0 }, visibleTabs );
				Assert.Equal( visibleTabs, strip.VisibleTabPageTags );
				Assert.Equal( 3, strip.SelectedTabPageTag );
				Assert.True( pages[3].Visible );
				Assert.False( pages[2].Visible );

				// Hiding 0 leaves only 3, and the strip then keeps its last visible tab, so hiding
				// 3 leaves 3 shown.
				strip.SetTabPageVisible( 0, false );
				strip.SetTabPageVisible( 3, false );
				Assert.Equal( new List<int> { 3 }, strip.VisibleTabPageTags );
			}
		}

		[Fact]
		public void ToolbarHidesTheButtonsOfItsState()
		{
			using( Form host = new Form() )
			{
				AxoToolStrip strip = new AxoToolStrip();
				foreach( string name in new[] { "refresh", "reports", "dashboard" } )
					strip.Items.Add( new ToolStripButton( name ) { Name = name } );
				host.Controls.Add( strip );
				Open( host );
				// Before any SetState the strip reports no state at all.
				Assert.Null( strip.GetState() );
				// Both named buttons are hidden, but GetState reports only the names of the first
				// list.
				strip.SetState( Utils.GetResourceManager(), new[] { "dashboard" }, new[] { "reports" } );
				Assert.False( strip.Items["dashboard"].Visible );
				Assert.False( strip.Items["reports"].Visible );
				Assert.Equal( new[] { "dashboard" }, strip.GetState() );

				// The strip adds one drop-down; its two entries hide buttons, and clicking the
				// first hides refresh.
				ToolStripDropDownButton customize = strip.Items.OfType<ToolStripDropDownButton>().Single();
				Assert.Equal( 2, customize.DropDownItems.Count );
				customize.DropDownItems[0].PerformClick();
				Assert.False( strip.Items["refresh"].Visible );
				// With null lists the state is kept, so refresh, hidden from the menu, now comes
				// ahead of dashboard.
				strip.SetState( null, null );
				Assert.Equal( new[] { "refresh", "dashboard" }, strip.GetState() );
			}
		}

		[Fact]
		public void ExportColumnsDialogChoosesTheColumnsAndTheirOrder()
		{
			using( TestDatabase db = new TestDatabase() )
			using( EditGridSettingsForm form = new EditGridSettingsForm() )
			{
				// FormTitle takes a resource key, and the form shows its text.
				form.FormTitle = "res_gridSettings_ExportTitle";
				form.Settings = new DefectExportSettings();
				Open( form );
				Assert.Equal( "Export", form.Text );
				CheckedListBox columns = FormDriver.Field<CheckedListBox>( form, "columnsCheckedListBox" );
				// Unchecking column 0 hides DefectNumber; moving the column at index 2 up puts
				// StatusName above Name, which gives the order asserted below.
				columns.SetItemChecked( 0, false );
				columns.SelectedIndex = 2;
				FormDriver.Field<Button>( form, "upButton" ).PerformClick();
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Assert.Equal( DialogResult.OK, form.DialogResult );

				// The settings go through GetSettings and SetSettings into a fresh object, so the
				// checks read what would be stored, not the form's live object.
				DefectExportSettings saved = new DefectExportSettings();
				saved.SetSettings( form.Settings.GetSettings() );
				Assert.Equal( new[] { "DefectNumber", "StatusName", "Name" }, saved.ColumnSettings.Take( 3 ).Select( c => c.DataFieldName ) );
				Assert.False( saved.FindSetting( "DefectNumber" ).IsVisible );
				Assert.True( saved.FindSetting( "Name" ).IsVisible );
			}
		}

		[Fact]
		public void LockManagerReleasesTheSelectedLocks()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); SELECT 1" );
				LockManager locks = new LockManager();
				string lockedBy;
				// Three locks: two held by session "a", one by session "b", all by user 1.
				locks.AcquireLock( 1, LockTypes.WikiPage, 1, UserTypes.Standard, "a", 5, false, out lockedBy );
				locks.AcquireLock( 2, LockTypes.WikiPage, 1, UserTypes.Standard, "a", 5, false, out lockedBy );
				locks.AcquireLock( 3, LockTypes.NotificationSettings, 1, UserTypes.Standard, "b", 5, false, out lockedBy );
				// Closing the main window releases the locks of its session only.
				locks.ReleaseLock( 1, UserTypes.Standard, "a" );
				// Only lock 3 of session "b" is left, so the form lists one row: its type, id,
				// owner and session.
				using( LockManagerForm form = Open( new LockManagerForm() ) )
				{
					ListView list = FormDriver.Field<ListView>( form, "locksListView" );
					Assert.Equal( new[] { "Notification settings", "3", "Ann Admin", "b" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take( 4 ).Select( s => s.Text ) );
					Assert.Single( list.Items );
					list.Items[0].Selected = true;
					// Releasing the selected row empties both the list and the Locks table.
					FormDriver.Field<Button>( form, "releaseButton" ).PerformClick();
					Assert.Empty( list.Items );
				}
				Assert.Equal( 0, db.Query( "SELECT * FROM Locks" ).Rows.Count );
			}
		}

		[Fact]
		public void EscalationsAreManagedWithTheirLevels()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageEscalationsForm form = Open( new ManageEscalationsForm() ) )
			{
				// Each step clicks a button and answers the one input box it opens with the text:
				// an escalation, then two levels, "Second line" last.
				foreach( string[] step in new[] { new[] { "addEscalationButton", "Support" }, new[] { "addLevelButton", "First line" }, new[] { "addLevelButton", "Second line" } } )
					Assert.Equal( 1, FormDriver.AnswerDialogs( "InputBoxForm", box => ManageListTypesFormTests.AnswerInputBox( box, step[1], null ), () => FormDriver.Field<Button>( form, step[0] ).PerformClick() ) );
				// Moving the selected level up puts "Second line" first; as no save button is
				// clicked, the read below shows that this and the check box are stored at once.
				FormDriver.Field<Button>( form, "levelUpButton" ).PerformClick();
				FormDriver.Field<CheckBox>( form, "allowSkippingCheckBox" ).Checked = true;

				// The escalation is read back from the database, not from the form.
				Escalation escalation = new Escalations().GetByEscalationIdWithLevels( ( int )db.Query( "SELECT EscalationId FROM Escalations" ).Rows[0][0] );
				Assert.Equal( "Support", escalation.Name );
				Assert.True( escalation.AllowSkipping );
				Assert.Equal( new[] { "Second line", "First line" }, escalation.EscalationLevels.Select( l => l.Name ) );

				// Deleting asks once and removes the escalation's levels as well as the
				// escalation.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<Button>( form, "deleteEscalationButton" ).PerformClick() ) );
				Assert.Equal( 0, db.Query( "SELECT * FROM EscalationLevels" ).Rows.Count );
				Assert.Empty( FormDriver.Field<ListBox>( form, "escalationsListBox" ).Items );
			}
		}

		[Fact]
		public void SystemResourcesReplaceWordsOfTheTexts()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageSystemResourcesForm form = Open( new ManageSystemResourcesForm() ) )
				{
					// One term row: each "project" in the texts is to read "product".
					FormDriver.Field<DataGridView>( form, "termsDataGridView" ).Rows.Add( "project", "product" );
					FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				}
				// The cache is reset so that Get reads the terms just saved.
				GlobalSettings.ResetCache();
				Assert.Equal( "Delete product", Utils.GetResourceString( Utils.GetResourceManager(), "deleteProject", GlobalSettings.Get().ItemTypeReplacementStrings ) );
			}
		}

		[Fact]
		public void ErrorLogIsShownAndCleared()
		{
			// The log lies beside the configuration file, whose folder the program has made.
			Directory.CreateDirectory( Path.GetDirectoryName( ExceptionManager.LogPath ) );
			// The old log is deleted first so that it holds only the exception published next.
			File.Delete( ExceptionManager.LogPath );
			ExceptionManager.Publish( new InvalidOperationException( "Lost connection" ) );
			using( TestDatabase db = new TestDatabase() )
			using( ExceptionViewerForm form = Open( new ExceptionViewerForm() ) )
			{
				Assert.Contains( "Lost connection", FormDriver.Field<TextBox>( form, "logTextBox" ).Text );
				// Clearing asks once, deletes the log file, and the box then shows the no-errors
				// text.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<Button>( form, "clearButton" ).PerformClick() ) );
				Assert.False( File.Exists( ExceptionManager.LogPath ) );
				Assert.Equal( "No errors have been recorded on this computer.", FormDriver.Field<TextBox>( form, "logTextBox" ).Text );
			}
		}

		/// <summary>
		/// The program started as the README starts it, driven as a user on the display: Projects >
		/// Refresh (F5) fails once the projects' table is gone, and the failure reaches the program's
		/// catch, which records it in the error log the Exception viewer reads and asks about it.
		/// </summary>
		[Fact]
		public void AFailingMenuHandlerIsReportedAndRecorded()
		{
			// A fresh folder for XDG_CONFIG_HOME, so the program's configuration and error log
			// live there and are removed at the end.
			string configHome = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) );
			using( TestDatabase db = new TestDatabase() )
			{
				// The user's email is built from this account's name, as is the login name in the
				// settings file below, with RememberMe set.
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth) VALUES (1, 1, 'Ann', 'Admin', @me, 1); SELECT 1", new MySqlConnector.MySqlParameter( "@me", Environment.UserName + "@x.test" ) );
				Directory.CreateDirectory( Path.Combine( configHome, "OnTime" ) );
				new AppSettings { ConString = db.ConnectionString, LoginName = Environment.UserName, RememberMe = true }.Serialize( Path.Combine( configHome, "OnTime", "OnTime.config" ) );
				// A display of its own, so that no other test's window takes the pointer or the keys.
				using( Process xvfb = Process.Start( new ProcessStartInfo( "Xvfb", "-displayfd 1 -screen 0 1280x1024x24" ) { UseShellExecute = false, RedirectStandardOutput = true } ) )
				{
					// With -displayfd 1, Xvfb writes the number of the display it picked to its
					// standard output once it is ready.
					display = ":" + xvfb.StandardOutput.ReadLine();
					ProcessStartInfo start = new ProcessStartInfo( "mono", Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "OnTime.exe" ) ) { UseShellExecute = false };
					start.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
					start.EnvironmentVariables["DISPLAY"] = display;
					using( Process program = Process.Start( start ) )
					{
						try
						{
							// search --sync waits until the console window exists.
							XDoTool( "search --sync --name \"Management Console\"" );
							// Escape closes the console once it has the keys.
							for( int tries = 0; tries < 60 && XDoTool( "search --name \"Management Console\"" ) == 0; tries++ )
							{
								// Each try moves the pointer over the console and presses Escape,
								// up to 60 tries, while the search still finds it (exit code 0).
								XDoTool( "search --name \"Management Console\" mousemove --window %1 400 300 key Escape sleep 0.5" );
							}
							// Renaming the table makes the next load of the projects fail in the
							// database.
							db.Query( "RENAME TABLE Projects TO GoneProjects; SELECT 1" );
							// A click on the projects tree, then F5, until the failure is asked about.
							for( int tries = 0; tries < 30 && XDoTool( "search --name \"Unexpected error\"" ) != 0; tries++ )
							{
								// Clicks into the main window and presses F5 until the error box
								// appears, for at most 30 tries.
								XDoTool( "search --name \"^Item Tracker\" mousemove --window %1 100 200 click 1 sleep 1 key F5 sleep 1" );
							}
							Assert.Equal( 0, XDoTool( "search --name \"Unexpected error\"" ) );
							// The error log sits in the OnTime folder under XDG_CONFIG_HOME.
							string log = File.ReadAllText( Path.Combine( configHome, "OnTime", "OnTimeErrors.log" ) );
							Assert.Contains( ".Projects' doesn't exist", log );
							Assert.Contains( "MainForm.refreshToolStripMenuItem_Click", log );
						}
						finally
						{
							// The program and display are killed, and the folder deleted, even
							// when an assertion fails.
							program.Kill();
							xvfb.Kill();
							Directory.Delete( configHome, true );
						}
					}
				}
			}
		}

		/// <summary>
		/// Set by the end-to-end test from Xvfb's answer and passed to every xdotool run as
		/// DISPLAY.
		/// </summary>
		private static string display;

		/// <summary>
		/// Runs xdotool on the test's display and returns its exit code; for a search, 0 means a
		/// window matched.
		/// </summary>
		private static int XDoTool( string arguments )
		{
			ProcessStartInfo start = new ProcessStartInfo( "xdotool", arguments ) { UseShellExecute = false };
			start.EnvironmentVariables["DISPLAY"] = display;
			using( Process xdotool = Process.Start( start ) )
			{
				// A run still going after 60 seconds is killed and fails the test.
				bool done = xdotool.WaitForExit( 60000 );
				if( !done )
				{
					xdotool.Kill();
				}
				Assert.True( done, "xdotool " + arguments );
				return xdotool.ExitCode;
			}
		}

		/// <summary>
		/// Presses the left mouse button over a point of a control as the window system reports it.
		/// </summary>
		internal static void Press( Control control, System.Drawing.Point at )
		{
			// Uses Mono's internal XplatUI.SendMessage, so the control receives the messages as
			// from the window system, not as an event raised in code.
			Type msg = typeof( Control ).Assembly.GetType( "System.Windows.Forms.Msg" );
			MethodInfo send = typeof( Control ).Assembly.GetType( "System.Windows.Forms.XplatUI" ).GetMethod( "SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof( IntPtr ), msg, typeof( IntPtr ), typeof( IntPtr ) }, null );
			// The message parameter packs y in the high 16 bits and x in the low: the point (10,
			// 20) gives 20 << 16 | 10 = 1310730.
			IntPtr position = ( IntPtr )( at.Y << 16 | at.X );
			send.Invoke( null, new object[] { control.Handle, Enum.Parse( msg, "WM_MOUSEMOVE" ), IntPtr.Zero, position } );
			// A move, then the left button down with wParam 1, the left-button flag, then up, all
			// at the same point.
			send.Invoke( null, new object[] { control.Handle, Enum.Parse( msg, "WM_LBUTTONDOWN" ), ( IntPtr )1, position } );
			send.Invoke( null, new object[] { control.Handle, Enum.Parse( msg, "WM_LBUTTONUP" ), IntPtr.Zero, position } );
		}

		/// <summary>
		/// The main window started with its toolbar hidden: Tools > Show toolbar puts the tabs below
		/// the toolbar at once, and the toolbar's Notifications button, in its overflow, opens
		/// Notification services.
		/// </summary>
		[Fact]
		public void MainToolbarShowsAtOnceAndOpensNotificationsFromItsOverflow()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				string configFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".config" );
				try
				{
					db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth) VALUES (1, 1, 'Ann', 'Admin', @me, 1); SELECT 1", new MySqlConnector.MySqlParameter( "@me", Environment.UserName + "@x.test" ) );
					// The checks sign in with a temporary settings file and set the current user
					// whose window settings are changed next.
					Assert.True( ApplicationCheck.DoAppChecks( new AppSettings { ConString = db.ConnectionString, LoginName = Environment.UserName, RememberMe = true }, configFile, null, null, false, ValidProducts.OnTime ) );
					( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.WindowSettings.MainWindow.IsMainToolbarVisible = false;
					using( MainForm main = new MainForm( false, Telrino.OnTime.DataLayer.Items.ItemTypes.Defect, 0 ) )
					{
						// Showing the main window opens the management console modally; it is
						// closed as soon as it shows.
						FormDriver.AnswerDialogs( "ManagementConsole", console => console.Close(), () => { main.Show(); Application.DoEvents(); } );
						ToolStripContainer container = FormDriver.Field<ToolStripContainer>( main, "toolStripContainer" );
						FormDriver.Field<ToolStripMenuItem>( main, "showToolbarToolStripMenuItem" ).PerformClick();
						// The content starts right under the toolbar panel at once, with no
						// further layout step.
						Assert.Equal( container.TopToolStripPanel.Bottom, container.ContentPanel.Top );

						// The Reports drop-down hides while no project report is active, and shows again with one.
						ToolStripItem reports = FormDriver.Field<ToolStripItem>( main, "reportsToolStripDropDownButton" );
						// Trace: with the reports of that type inactive (0) the drop-down is not
						// available, with them active (1) it is; the cache reset and the private
						// RefreshReportsMenu make each pass read the new value.
						foreach( int active in new[] { 0, 1 } )
						{
							db.Query( "UPDATE Reports SET IsActive = " + active + " WHERE ReportType = 5; SELECT 1" );
							new ReportShortcuts().ResetCache();
							typeof( MainForm ).GetMethod( "RefreshReportsMenu", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( main, null );
							Assert.Equal( active == 1, reports.Available );
						}

						// With the Reports drop-down shown the buttons no longer fit the toolbar.
						ToolStrip toolbar = FormDriver.Field<ToolStrip>( main, "mainToolStrip" );
						// Showing the Reports drop-down and laying out again pushes the
						// Notifications button into the overflow.
						FormDriver.Field<ToolStripItem>( main, "reportsToolStripDropDownButton" ).Visible = true;
						toolbar.PerformLayout();
						ToolStripItem notifications = FormDriver.Field<ToolStripItem>( main, "emailNotificationsToolStripButton" );
						Assert.Equal( ToolStripItemPlacement.Overflow, notifications.Placement );
						toolbar.OverflowButton.ShowDropDown();
						// The overflow's drop-down is open, so the button's bounds are in its
						// coordinates; the press must open Notification services exactly once.
						Assert.Equal( 1, FormDriver.AnswerDialogs( "NotificationServicesForm", form => form.Close(), () => Press( toolbar.OverflowButton.DropDown, new System.Drawing.Point( notifications.Bounds.X + 5, notifications.Bounds.Y + 5 ) ) ) );
						main.Close();
					}
				}
				finally
				{
					// The current user and the settings file are removed even when the test fails.
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
					File.Delete( configFile );
				}
			}
		}

		[Fact]
		public void WelcomeScreenRemembersWhetherItOpensAtStartUp()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); SELECT 1" );
				AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
				try
				{
					// With no saved choice the welcome screen opens at start-up.
					Assert.True( WelcomeScreen.ShowWelcomeScreen );
					using( WelcomeScreen form = Open( new WelcomeScreen() ) )
					{
						// Unchecking the box and closing the form stores the choice.
						FormDriver.Field<CheckBox>( form, "showOnStartupCheckBox" ).Checked = false;
						form.Close();
					}
					// The user is read again from the database, so the check sees the stored
					// choice, not the object the form changed.
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					Assert.False( WelcomeScreen.ShowWelcomeScreen );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		[Fact]
		public void UpdateCheckShowsWhatTheUpdateServerAnswers()
		{
			AvailableUpgrades.ResourceManager = Utils.GetResourceManager();
			// With an empty URL there is no server to ask, and the box says so.
			AvailableUpgrades.Url = string.Empty;
			using( Form form = AvailableUpgrades.Instance )
				Assert.Equal( "No update information is available.", form.Controls["infoTextBox"].Text );

			using( HttpListener server = new HttpListener() )
			{
				server.Prefixes.Add( "http://localhost:47613/" );
				server.Start();
				// The server thread answers the single request that the next form makes, then
				// closes the response.
				new Thread( () =>
				{
					HttpListenerContext context = server.GetContext();
					byte[] answer = System.Text.Encoding.UTF8.GetBytes( "Version 2.0 is available." );
					context.Response.OutputStream.Write( answer, 0, answer.Length );
					context.Response.Close();
				} ).Start();
				AvailableUpgrades.Url = "http://localhost:47613/";
				// Instance is read again after the first form was disposed, and now shows the
				// server's text.
				using( Form form = AvailableUpgrades.Instance )
					Assert.Equal( "Version 2.0 is available.", form.Controls["infoTextBox"].Text );
			}
		}
	}
}
