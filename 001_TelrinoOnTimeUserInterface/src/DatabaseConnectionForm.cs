/*
 * The connection dialog edits a MySQL connection string. Setting SettingsPath loads AppSettings
 * from that file and spreads its connection string over the fields. On OK the form builds a new
 * connection string without a database and checks information_schema for the database name. It
 * creates the database if asked, then counts its Users. After that it publishes the settings in
 * the AppDomain under "AppSettings" and resets Cache. It may show AddEditUserForm for a first
 * user, and it writes the file only when a path was given.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The database the program works in: server, database, and the server's user and password or
	/// the account running the program (integrated). OK connects, offers to create a database the
	/// server does not have, asks for the first user of a database that has none (when
	/// AskToCreateUser), and saves the connection in the settings of SettingsPath.
	/// </summary>
	public class DatabaseConnectionForm : Form
	{
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		private readonly TextBox serverTextBox = new TextBox();
		private readonly TextBox databaseTextBox = new TextBox();
		private readonly CheckBox integratedCheckBox = new CheckBox();
		private readonly TextBox userTextBox = new TextBox();
		private readonly TextBox passwordTextBox = new TextBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();
		private string _settingsPath;

		public bool AskToCreateUser { get; set; }
		/// <summary>
		/// These are fresh settings until SettingsPath replaces them with the settings read from
		/// the file.
		/// </summary>
		public AppSettings Settings { get; private set; } = new AppSettings();

		/// <summary>
		/// The configuration file the settings are read from and saved to.
		/// </summary>
		public string SettingsPath
		{
			get { return _settingsPath; }
			set
			{
				_settingsPath = value;
				Settings = AppSettings.Deserialize( value );
				// A null connection string is read as empty, so every field falls back to its
				// default below.
				MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder( Settings.ConString ?? string.Empty );
				// An empty server becomes "localhost" and an empty database becomes "OnTime".
				serverTextBox.Text = builder.Server.Length > 0 ? builder.Server : "localhost";
				databaseTextBox.Text = builder.Database.Length > 0 ? builder.Database : "OnTime";
				// Integrated mode is inferred from a user id equal to Environment.UserName
				// together with an empty password. Setting Checked here also fires the handler
				// that disables the user and password boxes.
				integratedCheckBox.Checked = builder.UserID.Length > 0 && builder.UserID == Environment.UserName && builder.Password.Length == 0;
				// In integrated mode the user id is the account name, so the box is left empty.
				userTextBox.Text = integratedCheckBox.Checked ? string.Empty : builder.UserID;
				passwordTextBox.Text = builder.Password;
			}
		}

		public DatabaseConnectionForm()
		{
			int y = 8;
			// The null label entry puts the integrated check box in the control column with no
			// label of its own.
			foreach( object[] row in new object[][] { new object[] { "res_databaseConnection_Server", serverTextBox }, new object[] { "res_databaseConnection_Database", databaseTextBox },
				new object[] { null, integratedCheckBox }, new object[] { "res_databaseConnection_User", userTextBox }, new object[] { "res_databaseConnection_Password", passwordTextBox } } )
			{
				if( row[0] != null )
				{
					Label label = new Label();
					label.Text = ( string )row[0];
					label.SetBounds( 8, y + 3, 120, 18 );
					Controls.Add( label );
				}
				Control control = ( Control )row[1];
				control.SetBounds( 132, y, 216, 20 );
				Controls.Add( control );
				// After five rows y is 148, so the buttons sit at 154 and the client height is
				// 185.
				y += 28;
			}
			passwordTextBox.UseSystemPasswordChar = true;
			integratedCheckBox.Text = "res_databaseConnection_Integrated";
			// User and password are only editable when integrated is off. This runs on every
			// change, including the one made by the SettingsPath setter.
			integratedCheckBox.CheckedChanged += delegate { userTextBox.Enabled = passwordTextBox.Enabled = !integratedCheckBox.Checked; };
			serverTextBox.Text = "localhost";
			databaseTextBox.Text = "OnTime";

			okButton.Text = "res_ok_Button";
			okButton.SetBounds( 192, y + 6, 75, 23 );
			okButton.Click += new EventHandler( okButton_Click );
			cancelButton.Text = "res_cancel_Button";
			cancelButton.SetBounds( 273, y + 6, 75, 23 );
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add( okButton );
			Controls.Add( cancelButton );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Text = "res_databaseConnection_Title";
			ClientSize = new Size( 356, y + 37 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Utils.LocalizeControls( this, _rm, "res_" );
		}

		/// <summary>
		/// Closes once the database is reached (created first when the server has none of the
		/// name and the user agrees) and, when asked for, holds a user; the dialog stays open
		/// otherwise.
		/// </summary>
		private void okButton_Click( object sender, EventArgs e )
		{
			// Server and database must both be non-blank after trimming. The dialog stays open
			// otherwise.
			if( serverTextBox.Text.Trim().Length == 0 || databaseTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( this, _rm.GetString( "databaseConnection_Required" ), Text );
				return;
			}
			// The database is left out at first so that the connection reaches the server even
			// when the database does not exist yet.
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
			builder.Server = serverTextBox.Text.Trim();
			builder.UserID = integratedCheckBox.Checked ? Environment.UserName : userTextBox.Text.Trim();
			// A password is set only for a named user, and only when one was typed.
			if( !integratedCheckBox.Checked && passwordTextBox.Text.Length > 0 )
			{
				builder.Password = passwordTextBox.Text;
			}

			int users;
			try
			{
				// The name goes in as a parameter, and the count is 0 or 1 for an exact schema
				// name.
				long found = Convert.ToInt64( SqlHelper.ExecuteScalar( builder.ConnectionString, CommandType.Text, "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", new MySqlParameter( "@name", databaseTextBox.Text.Trim() ) ) );
				// Database is set after the lookup, so the create step and the Users count below
				// both use the named database.
				builder.Database = databaseTextBox.Text.Trim();
				if( found == 0 )
				{
					if( MessageBox.Show( this, string.Format( _rm.GetString( "databaseConnection_CreateDatabase" ), builder.Database, builder.Server ), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
					{
						// Declining to create the database leaves the dialog open and the settings
						// unchanged.
						return;
					}
					new OnTimeDatabase( builder.ConnectionString ).Create();
				}
				// Any MySqlException from the lookup, the create or this count is shown by the
				// handler below, and the dialog stays open.
				users = Convert.ToInt32( SqlHelper.ExecuteScalar( builder.ConnectionString, CommandType.Text, "SELECT COUNT(*) FROM Users" ) );
			}
			catch( MySqlException ex )
			{
				MessageBox.Show( this, string.Format( _rm.GetString( "databaseConnection_Error" ), ex.Message ), Text );
				return;
			}

			// These three steps run before the first-user dialog. That dialog is then shown while
			// the AppDomain settings already hold the new connection.
			Settings.ConString = builder.ConnectionString;
			AppDomain.CurrentDomain.SetData( "AppSettings", Settings );
			Cache.ResetAll();
			if( AskToCreateUser && users == 0 )
			{
				using( ManageUsersForm.AddEditUserForm form = new ManageUsersForm.AddEditUserForm( 0 ) )
				{
					form.Text = _rm.GetString( "databaseConnection_FirstUser" );
					// If the first-user dialog is cancelled, this one stays open. Settings and the
					// AppDomain already hold the new connection, but the file has not been
					// written.
					if( form.ShowDialog( this ) != DialogResult.OK )
					{
						return;
					}
				}
			}
			// Without a path the settings are kept only in memory and in the AppDomain.
			if( !string.IsNullOrEmpty( SettingsPath ) )
			{
				Settings.Serialize( SettingsPath );
			}
			DialogResult = DialogResult.OK;
		}
	}
}
