using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface;

namespace Telrino.OnTime.DataLayer
{
	public static class ApplicationCheck
	{
		private static readonly string _lockSessionId = Guid.NewGuid().ToString( "N" );

		/// <summary>
		/// The session this run of the program holds its locks under.
		/// </summary>
		public static string LockSessionId
		{
			get { return _lockSessionId; }
		}

		/// <summary>
		/// The checks before the main window: a database the settings reach that has a user (else
		/// the database connection dialog, which can create a new one and its first user), then a
		/// signed-in user, published in the AppDomain as "CurrentUser". The user remembered at the
		/// last sign-in signs in without the dialog unless login asks for it. False when the user
		/// cancels a dialog. The settings are saved to configFile.
		/// </summary>
		public static bool DoAppChecks( AppSettings settings, string configFile, Action<string> splashUpdate, Action<bool> toggleSplash, bool login, ValidProducts product )
		{
			ResourceManager rm = Utils.GetResourceManager();
			DataTools.CurrentClientType = product;

			if( splashUpdate != null )
			{
				splashUpdate( rm.GetString( "applicationCheck_Connecting" ) );
			}
			if( !HasUsers( settings.ConString ) )
			{
				using( DatabaseConnectionForm form = new DatabaseConnectionForm() )
				{
					form.SettingsPath = configFile;
					form.AskToCreateUser = true;
					if( !ShowDialog( form, toggleSplash ) )
					{
						return false;
					}
					settings.ConString = form.Settings.ConString;
				}
			}
			AppDomain.CurrentDomain.SetData( "AppSettings", settings );
			Cache.ResetAll();

			if( splashUpdate != null )
			{
				splashUpdate( rm.GetString( "applicationCheck_SigningIn" ) );
			}
			User user = !login && settings.RememberMe ? new Users().SignIn( settings.LoginName, settings.RememberedPassword, true ) : null;
			if( user == null )
			{
				using( LoginForm form = new LoginForm() )
				{
					form.Settings = settings;
					if( !ShowDialog( form, toggleSplash ) )
					{
						return false;
					}
					user = form.SignedInUser;
				}
			}
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );

			if( user.Settings.CultureInfo.Length > 0 )
			{
				try
				{
					Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture( user.Settings.CultureInfo );
					Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
				}
				catch( ArgumentException ae )
				{
					ExceptionManager.Publish( ae );
				}
			}

			settings.Serialize( configFile );
			return true;
		}

		private static bool HasUsers( string connectionString )
		{
			if( string.IsNullOrEmpty( connectionString ) )
			{
				return false;
			}
			try
			{
				return Convert.ToInt64( SqlHelper.ExecuteScalar( connectionString, CommandType.Text, "SELECT COUNT(*) FROM Users" ) ) > 0;
			}
			catch( MySqlException )
			{
				return false;
			}
			catch( ArgumentException )
			{
				return false;
			}
		}

		/// <summary>
		/// Shows a dialog with the splash screen hidden; whether it was answered OK.
		/// </summary>
		private static bool ShowDialog( Form form, Action<bool> toggleSplash )
		{
			if( toggleSplash != null )
			{
				toggleSplash( true );
			}
			try
			{
				return form.ShowDialog() == DialogResult.OK;
			}
			finally
			{
				if( toggleSplash != null )
				{
					toggleSplash( false );
				}
			}
		}
	}
}
