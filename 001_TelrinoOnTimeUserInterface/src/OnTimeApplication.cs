using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

using Telrino.WinControls;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.Common.ExceptionManagement;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface
{
	internal static class OnTimeApplication
	{
		private static readonly Regex _protocolRegex = new Regex( @"ontime:(?<itemtypeid>[0-3])_(?<itemid>[0-9]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline );

		private static SplashScreenForm _splashForm;
		public static uint WM_ONTIME_OPEN_ITEM = NativeMethods.RegisterWindowMessage( "WM_ONTIME_OPEN_ITEM" );

		private static ResourceManager _rm;

		public static bool RestartForm = false;
		[STAThread]
		private static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			// An exception that escapes a window's handler goes on to the catch below (Mono would
			// only print it and close the windows).
			Application.SetUnhandledExceptionMode( UnhandledExceptionMode.ThrowException );
			Application.ThreadException += delegate( object sender, ThreadExceptionEventArgs e ) { ExceptionDispatchInfo.Capture( e.Exception ).Throw(); };
			Application.DoEvents();

			_splashForm = new SplashScreenForm();
			_splashForm.Cursor = Cursors.WaitCursor;
			_splashForm.Show();
			_splashForm.Refresh();

			bool login = args.Length > 0 && args[0] == "login";

			ItemTypes itemType = ItemTypes.Defect;
			int itemId = 0;
			bool itemIdPresent = false;
			if(!login && args.Length == 1 )
			{
				try
				{
					Match m = _protocolRegex.Match( args[0] );
					if( m.Success )
					{
						int it = Int32.Parse( m.Groups[ "itemtypeid" ].Value );
						itemType = ( ItemTypes )it;
						itemId = Int32.Parse( m.Groups[ "itemid" ].Value );
						itemIdPresent = true;
					}

					// see if an instance of the application exists already
					Process[] otProcesses = Process.GetProcessesByName( "OnTime" );
					if( otProcesses.Length > 1 )
					{
						IntPtr currentProcessHandle = Process.GetCurrentProcess().MainWindowHandle;
						IntPtr otherHandle = otProcesses[0].MainWindowHandle != currentProcessHandle ? otProcesses[0].MainWindowHandle : otProcesses[1].MainWindowHandle;
						NativeMethods.PostMessage( otherHandle, WM_ONTIME_OPEN_ITEM, ( IntPtr )( int )itemType, ( IntPtr )itemId );
						Application.ExitThread();
						return;
					}
				}
				catch
				{
				}
			}

			string executingPath;
			try
			{
				executingPath = AppDomain.CurrentDomain.BaseDirectory;
				if( !executingPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
				{
					executingPath += Path.DirectorySeparatorChar;
				}

				Utils.ApplicationAssemblyPath = executingPath;
			}
			catch
			{}

			DataTools.CurrentClientType = ValidProducts.OnTime;
			if( _rm == null )
			{
				_rm = Utils.GetResourceManager();
			}

			DoSplashScreenUpdate( _rm.GetString( "application_ReadingConfig" ) );

			string configFile = Utils.GetConfigPath();

			AppSettings settings = null;
			if( !File.Exists( configFile ) )
			{
				Version version;
				string oldConfig = Utils.FindOldConfig( out version );

				if( !string.IsNullOrEmpty( oldConfig ) )
				{
					if( MessageBox.Show( string.Format( _rm.GetString( "application_UseOldOntimeConfig" ), version ), "OnTime v" + Utils.GetAssemblyVersion( Assembly.GetExecutingAssembly() ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						settings = AppSettings.Deserialize( oldConfig );
						settings.Serialize( configFile );
					}
				}
			}

			if( settings == null )
			{
				settings = AppSettings.Deserialize( configFile );
			}

			AppDomain.CurrentDomain.SetData( "AppSettings", settings );
			Cache.EnableCache = settings.EnableDataCache;

#if !DEBUG
			try
			{
				string onlineHelpFile = Utils.GetWinAppPath() + "OnTime_Administrator's_Guide.chm";
				if( string.IsNullOrEmpty( settings.ConString ) && File.Exists( onlineHelpFile ) )
				{
					Process.Start( onlineHelpFile );
				}
			}
			catch{}
#endif
			try
			{
				if( ApplicationCheck.DoAppChecks( settings, configFile, DoSplashScreenUpdate, ToggleSplashScreen, login, ValidProducts.OnTime ) )
				{
					DoSplashScreenUpdate( _rm.GetString( "application_LoadingMainForm" ) );

					do
					{
						LocalRequestHandler.Init();

						RestartForm = false;

						using( MainForm mainf = new MainForm( itemIdPresent, itemType, itemId ) )
						{
							itemIdPresent = false;

							EventHandler mainfFormLoadedHandler = MainForm_FormLoadedEvent;
							mainf.FormLoadedEvent += mainfFormLoadedHandler;
							try
							{
								Application.Run( mainf );
							}
							finally
							{
								mainf.FormLoadedEvent -= mainfFormLoadedHandler;
							}
						}
						LocalRequestHandler.End();

						if( RestartForm )
						{
							settings = AppSettings.Deserialize( configFile ); //get settings again in case they changed
							AppDomain.CurrentDomain.SetData( "AppSettings", settings );
							if( !ApplicationCheck.DoAppChecks( settings, configFile, null, null, false, ValidProducts.OnTime ) )
							{
								break;
							}
						}

					} while( RestartForm ); //restarting to change database settings, etc

					Application.ExitThread();
				}
			}
			catch( Exception exc )
			{
				ExceptionManager.Publish( exc );
				// The main window, closed as the exception left it, posted the message loop's end (Mono);
				// it is taken off the queue, else the message below would close at once.
				Application.DoEvents();

				// Ask the user if they would like to provide feedback
				DialogResult result = MessageBox.Show( _rm.GetString( "application_UnexpectedErrorMessage" ), _rm.GetString("application_UnexpectedError"), MessageBoxButtons.YesNo );
				if( result == DialogResult.Yes )
				{
					// Get Product Version for stack trace
					string[] asmInfo = Assembly.GetExecutingAssembly().FullName.Split( ',' );
					string version = asmInfo[1].Substring( (asmInfo[1].IndexOf( '=' ) + 1) );
					StringBuilder stackTrace = new StringBuilder( "Product Version: ", 8192 );
					stackTrace.Append( version );
					stackTrace.Append( "\r\n\r\nError Message:\r\n" );
					stackTrace.Append( exc.Message );
					stackTrace.Append( "\r\n\r\nStack Trace:\r\n" );
					stackTrace.Append( exc.StackTrace );

					// ShowFeedBackForm
					using( FeedbackForm feedback = new FeedbackForm() )
					{
						feedback.DefaultComments = stackTrace.ToString();
						feedback.ShowDialog();
					}
				}
			}
			finally
			{
				LocalRequestHandler.End();
			}

			settings = ( AppSettings ) AppDomain.CurrentDomain.GetData( "AppSettings" );
			settings.Serialize( configFile );
		}
		private static void MainForm_FormLoadedEvent( object sender, EventArgs e )
		{
			if( _splashForm == null )
			{
				return;
			}

			_splashForm.Close();
			_splashForm.Dispose();
			_splashForm = null;
		}

		public static void DoSplashScreenUpdate( string message )
		{
			if( _splashForm == null )
			{
				return;
			}

			_splashForm.CurrentMessage = message;
			_splashForm.Refresh();
		}

		public static void ToggleSplashScreen( bool hide )
		{
			if( _splashForm == null )
			{
				return;
			}

			_splashForm.Visible = !hide;
		}

		public static void LocalizeControl( Control control )
		{
			try
			{
				if( _rm == null )
				{
					_rm = Utils.GetResourceManager();
				}
				GlobalSettings gs = GlobalSettings.Get();
				Utils.LocalizeControls( control, _rm, "res_", gs != null ? gs.ItemTypeReplacementStrings : null );
			}
			catch
			{}
		}

		public static void LocalizeMenuItems( ToolStripItemCollection items )
		{
			try
			{
				if( _rm == null )
				{
					_rm = Utils.GetResourceManager();
				}
				GlobalSettings gs = GlobalSettings.Get();
				if( gs == null )
				{
					return;
				}
				LocalizeMenuItems( items, gs );
			}
			catch
			{}
		}

		private static void LocalizeMenuItems( ToolStripItemCollection items, GlobalSettings gs )
		{
			foreach( ToolStripItem tsi in items )
			{
				if( !string.IsNullOrEmpty( tsi.Text ) && tsi.Text.StartsWith( "res_" ) )
				{
					tsi.Text = Utils.GetResourceString( _rm, tsi.Text.Remove( 0, 4 ), gs.ItemTypeReplacementStrings );
				}
				if( !string.IsNullOrEmpty( tsi.ToolTipText ) && tsi.ToolTipText.StartsWith( "res_" ) )
				{
					tsi.ToolTipText = Utils.GetResourceString( _rm, tsi.ToolTipText.Remove( 0, 4 ), gs.ItemTypeReplacementStrings );
				}

				ToolStripDropDownItem dd = tsi as ToolStripDropDownItem;
				if( dd != null && dd.DropDownItems.Count > 0 )
				{
					LocalizeMenuItems( dd.DropDownItems, gs );
				}
			}
		}
	}
}
