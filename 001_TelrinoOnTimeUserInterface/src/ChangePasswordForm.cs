/*
 * A password dialog built in code, with no designer file. The constructor stacks three label and
 * masked text box rows, then the buttons, and sizes the form to fit them. It then passes every
 * "res_" text to Utils.LocalizeControls. OK compares the two new entries before anything else.
 * Only when they match does it ask Users.ChangePassword to check the old password and store the
 * new one, for the user kept in the AppDomain under "CurrentUser".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Changes the password of the current user: the old password, the new one twice.
	/// </summary>
	public class ChangePasswordForm : Form
	{
		private readonly TextBox oldPasswordTextBox = new TextBox();
		private readonly TextBox newPasswordTextBox = new TextBox();
		private readonly TextBox confirmPasswordTextBox = new TextBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();

		public ChangePasswordForm()
		{
			// Rows start at 8 pixels and step by 28. After three rows y is 92, so the buttons sit
			// at 98 and the client height is 129.
			int y = 8;
			foreach( object[] row in new object[][] { new object[] { "res_changePassword_OldPassword", oldPasswordTextBox }, new object[] { "res_changePassword_NewPassword", newPasswordTextBox },
				new object[] { "res_changePassword_ConfirmPassword", confirmPasswordTextBox } } )
			{
				Label label = new Label();
				label.Text = ( string )row[0];
				// The label is 3 pixels lower than its text box so that their text lines up.
				label.SetBounds( 8, y + 3, 140, 18 );
				TextBox textBox = ( TextBox )row[1];
				textBox.UseSystemPasswordChar = true;
				textBox.SetBounds( 152, y, 176, 20 );
				Controls.Add( label );
				Controls.Add( textBox );
				y += 28;
			}
			okButton.Text = "res_ok_Button";
			okButton.SetBounds( 172, y + 6, 75, 23 );
			okButton.Click += new EventHandler( okButton_Click );
			cancelButton.Text = "res_cancel_Button";
			cancelButton.SetBounds( 253, y + 6, 75, 23 );
			// Cancel needs no handler: its DialogResult closes the dialog without changing
			// anything.
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add( okButton );
			Controls.Add( cancelButton );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Text = "res_changePassword_Title";
			ClientSize = new Size( 336, y + 37 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// This is called after every control is in Controls, with the same "res_" prefix that
			// the texts above carry.
			Utils.LocalizeControls( this, Utils.GetResourceManager(), "res_" );
		}

		/// <summary>
		/// Keeps the dialog open while the two new passwords differ or the old one is wrong.
		/// </summary>
		private void okButton_Click( object sender, EventArgs e )
		{
			// The user is read from the AppDomain data slot, not passed in.
			User user = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;
			// The mismatch check comes first, so ChangePassword is called only when the two new
			// entries agree.
			if( newPasswordTextBox.Text != confirmPasswordTextBox.Text )
			{
				MessageBox.Show( this, Utils.GetResourceManager().GetString( "changePassword_Mismatch" ), Text );
			}
			else if( !new Users().ChangePassword( user.UserId, oldPasswordTextBox.Text, newPasswordTextBox.Text ) )
			{
				MessageBox.Show( this, Utils.GetResourceManager().GetString( "changePassword_WrongPassword" ), Text );
			}
			else
			{
				// The dialog closes only when ChangePassword returns true.
				DialogResult = DialogResult.OK;
			}
		}
	}
}
