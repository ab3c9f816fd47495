/*
 * Builds a fixed-size sign-in dialog in code and signs the user in through Users.SignIn when OK is
 * pressed. Settings must be assigned before the dialog is used. Its setter fills in the name and
 * remember-me box, and okButton_Click writes the trimmed name and the remember-me choice back to
 * that same object. A refused sign-in shows a message, clears the password and keeps the dialog
 * open. Only a successful sign-in sets SignedInUser and closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Signs a user in: sign-in name (e-mail address or name; a Windows sign-in user's account
	/// name), password, and remember-me, kept in Settings. The dialog stays open until Users
	/// accepts the sign-in.
	/// </summary>
	public class LoginForm : Form
	{
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		private readonly TextBox loginTextBox = new TextBox();
		private readonly TextBox passwordTextBox = new TextBox();
		private readonly CheckBox rememberMeCheckBox = new CheckBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();
		private AppSettings _settings;

		public User SignedInUser { get; private set; }

		public AppSettings Settings
		{
			get { return _settings; }
			set
			{
				_settings = value;
				loginTextBox.Text = value.LoginName;
				rememberMeCheckBox.Checked = value.RememberMe;
			}
		}

		public LoginForm()
		{
			// Rows are placed 28 pixels apart starting at y = 8: name at 8, password at 36,
			// remember-me at 64. This leaves y at 92, so the buttons go at 98 and the client
			// height is 129.
			int y = 8;
			foreach( object[] row in new object[][] { new object[] { "res_login_Name", loginTextBox }, new object[] { "res_login_Password", passwordTextBox }, new object[] { null, rememberMeCheckBox } } )
			{
				// The checkbox row has no caption, so it gets no label. Labels sit 3 pixels lower
				// than their control.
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
				y += 28;
			}
			passwordTextBox.UseSystemPasswordChar = true;
			rememberMeCheckBox.Text = "res_login_RememberMe";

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
			Text = "res_login_Title";
			ClientSize = new Size( 356, y + 37 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			// Every text set above is a res_-prefixed key passed with _rm to
			// Utils.LocalizeControls. This call therefore stays after all controls have been
			// added.
			Utils.LocalizeControls( this, _rm, "res_" );
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			// A null result means the name and password were refused.
			User user = new Users().SignIn( loginTextBox.Text, passwordTextBox.Text, false );
			if( user == null )
			{
				MessageBox.Show( this, _rm.GetString( "login_Refused" ), Text );
				passwordTextBox.Text = string.Empty;
				return;
			}
			SignedInUser = user;
			_settings.LoginName = loginTextBox.Text.Trim();
			// The hash is built from the accepted user's UserId and the typed password, before the
			// dialog closes.
			_settings.SetRememberMe( rememberMeCheckBox.Checked, Users.HashPassword( user.UserId, passwordTextBox.Text ) );
			DialogResult = DialogResult.OK;
		}
	}
}
