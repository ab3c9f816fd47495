/*
 * Exercises the start-up checks and sign-in against a MySQL server. FormDriver answers, by form
 * name or type, the dialogs and message boxes opened while an action runs, and counts how many
 * appeared. Check runs DoAppChecks on a config file while answering each login dialog. The tests
 * cover the following: a fresh database created through the connection dialog, direct sign-in
 * through Users, and activation turning down a key.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ApplicationCheckTests
	{
		/// <summary>
		/// A null loginAnswer cancels every login dialog. Otherwise a wrong password is tried
		/// first: it must raise one message box and leave the dialog open (DialogResult None). The
		/// real password is then entered with remember-me checked.
		/// </summary>
		private static bool Check( string configFile, bool login, string loginAnswer, string passwordAnswer, out int loginsShown )
		{
			bool result = false;
			loginsShown = FormDriver.AnswerDialogs( "LoginForm", dialog =>
			{
				if( loginAnswer == null )
				{
					dialog.DialogResult = DialogResult.Cancel;
					return;
				}
				FormDriver.Field<TextBox>( dialog, "loginTextBox" ).Text = loginAnswer;
				FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text = "wrong";
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( dialog, "okButton" ).PerformClick() ) );
				Assert.Equal( DialogResult.None, dialog.DialogResult );
				FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text = passwordAnswer;
				FormDriver.Field<CheckBox>( dialog, "rememberMeCheckBox" ).Checked = true;
				FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
			}, () => result = ApplicationCheck.DoAppChecks( AppSettings.Deserialize( configFile ), configFile, null, null, login, ValidProducts.OnTime ) );
			return result;
		}

		[Fact]
		public void WithNoConnectionCreatesADatabaseWithItsFirstAdministratorAndSignsIn()
		{
			// The server comes from the environment variable, or a local default when the variable
			// is not set.
			MySqlConnectionStringBuilder server = new MySqlConnectionStringBuilder( Environment.GetEnvironmentVariable( "ONTIME_TEST_SERVER" ) ?? "Server=localhost;User ID=ontime;Password=ontime" );
			// Twelve hex characters of a new Guid make the database and temp folder unique to this
			// run, so the cleanup drops only this run's database.
			string name = "ontime_test_" + Guid.NewGuid().ToString( "N" ).Substring( 0, 12 );
			string folder = Path.Combine( Path.GetTempPath(), name );
			string configFile = Path.Combine( folder, "OnTime.config" );
			int shown = -1;
			try
			{
				// Clicking OK in the connection dialog must raise one message box, answered Yes,
				// and open one user dialog, which creates the first administrator.
				FormDriver.AnswerDialog<DatabaseConnectionForm>( dialog =>
				{
					FormDriver.Field<TextBox>( dialog, "serverTextBox" ).Text = server.Server;
					FormDriver.Field<TextBox>( dialog, "databaseTextBox" ).Text = name;
					FormDriver.Field<TextBox>( dialog, "userTextBox" ).Text = server.UserID;
					FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text = server.Password;
					Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditUserForm", user =>
					{
						FormDriver.Field<TextBox>( user, "firstNameTextBox" ).Text = "Ann";
						FormDriver.Field<TextBox>( user, "lastNameTextBox" ).Text = "Admin";
						FormDriver.Field<TextBox>( user, "emailTextBox" ).Text = "ann@x.test";
						FormDriver.Field<TextBox>( user, "passwordTextBox" ).Text = "secret";
						FormDriver.Field<TextBox>( user, "confirmPasswordTextBox" ).Text = "secret";
						FormDriver.Field<Button>( user, "okButton" ).PerformClick();
					}, () => Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<Button>( dialog, "okButton" ).PerformClick() ) ) ) );
				}, () => Assert.True( Check( configFile, false, "ann@x.test", "secret", out shown ) ) );

				// One login dialog was answered in the first check.
				Assert.Equal( 1, shown );
				User current = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
				Assert.Equal( "Ann", current.FirstName );
				Assert.True( current.Permissions.IsAdmin() );
				AppSettings saved = AppSettings.Deserialize( configFile );
				Assert.Equal( name, new MySqlConnectionStringBuilder( saved.ConString ).Database );
				Assert.True( saved.RememberMe );

				// Remembered: no dialog; "login" asks again; a changed password forgets the remembered one.
				Assert.True( Check( configFile, false, null, null, out shown ) );
				// The remembered password signs in without showing the dialog. With login set to
				// true, the dialog appears, is cancelled, and the check fails.
				Assert.Equal( 0, shown );
				Assert.False( Check( configFile, true, null, null, out shown ) );
				Assert.Equal( 1, shown );
				// After the password changes, the remembered one no longer works, so the dialog
				// appears and is cancelled.
				new Users().SetPassword( current.UserId, "other" );
				Assert.False( Check( configFile, false, null, null, out shown ) );
				Assert.Equal( 1, shown );
			}
			finally
			{
				AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				server.Database = string.Empty;
				// Database is emptied first so that the connection selects no database while this
				// one is dropped.
				SqlHelper.ExecuteNonQuery( server.ConnectionString, CommandType.Text, "DROP DATABASE IF EXISTS `" + name + "`" );
				if( Directory.Exists( folder ) )
				{
					Directory.Delete( folder, true );
				}
			}
		}

		[Fact]
		public void SignsInByEmailOrNameWithTheRightPasswordAndWindowsUsersByTheirAccount()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// User 2's mail is the current account name at x.test and uses Windows sign-in.
				// User 3 uses Windows sign-in under another name, and user 4 has an empty mail.
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email, UseWindowsAuth) VALUES (1, 1, 'Ann', 'Admin', 'ann@x.test', 0), (2, 1, 'Win', 'User', @me, 1), (3, 1, 'Other', 'Account', 'someoneelse@x.test', 1), (4, 1, 'No', 'Mail', '', 0); SELECT 1",
					new MySqlParameter( "@me", Environment.UserName + "@x.test" ) );
				Users users = new Users();
				users.SetPassword( 1, "secret" );

				Assert.Equal( 1, users.SignIn( "ann@x.test", "secret", false ).UserId );
				Assert.Equal( 1, users.SignIn( "Ann Admin", "secret", false ).UserId );
				// The password check is case-sensitive, and empty passwords or names give null.
				Assert.Null( users.SignIn( "ann@x.test", "Secret", false ) );
				Assert.Null( users.SignIn( "ann@x.test", "", false ) );
				Assert.Null( users.SignIn( "", "", false ) );
				// A null password means Windows sign-in. It is expected to succeed only for the
				// account the tests run under, and not for another account name or a full name.
				Assert.Equal( 2, users.SignIn( Environment.UserName, null, false ).UserId );
				Assert.Null( users.SignIn( "someoneelse", null, false ) );
				Assert.Null( users.SignIn( "Other Account", null, false ) );
			}
		}

		[Fact]
		public void ProductActivationRefusesEveryKey()
		{
			using( ProductActivationForm form = new ProductActivationForm( true ) )
			{
				DialogResult result = DialogResult.None;
				FormDriver.AnswerDialog<ProductActivationForm>( dialog =>
				{
					FormDriver.Field<TextBox>( dialog, "keyTextBox" ).Text = "ABCD-EFGH-IJKL-MNOP";
					// Any key is refused: one message box appears and the dialog stays open.
					// Cancel then closes it with DialogResult.Cancel.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( dialog, "activateButton" ).PerformClick() ) );
					Assert.Equal( DialogResult.None, dialog.DialogResult );
					FormDriver.Field<Button>( dialog, "cancelButton" ).PerformClick();
				}, () => result = form.ShowDialog() );
				Assert.Equal( DialogResult.Cancel, result );
			}
		}
	}
}
