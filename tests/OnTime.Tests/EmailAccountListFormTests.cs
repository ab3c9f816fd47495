/*
 * Drives the e-mail account list form end to end against a fresh test database. It adds two
 * accounts through the add dialog, edits one and deletes the other. It then reopens the form and
 * reads the table to show that the changes were stored. Controls are found by their field names
 * through FormDriver and pressed with PerformClick, and each form is shown and pumped with
 * Application.DoEvents before use.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class EmailAccountListFormTests
	{
		private static EmailAccountListForm Open()
		{
			EmailAccountListForm form = new EmailAccountListForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Presses a tool strip button of the list form; the name must match a ToolStripButton
		/// field of the form.
		/// </summary>
		private static void Click( Form form, string button )
		{
			FormDriver.Field<ToolStripButton>( form, button ).PerformClick();
		}

		/// <summary>
		/// Fills every field of the add/edit account dialog and saves it; the port goes in as text
		/// so that an empty port can be tried.
		/// </summary>
		private static void AnswerAccount( Form dialog, string address, string server, string port, bool ssl, string user, string password )
		{
			FormDriver.Field<TextBox>( dialog, "emailAddressTextBox" ).Text = address;
			FormDriver.Field<TextBox>( dialog, "serverTextBox" ).Text = server;
			FormDriver.Field<TextBox>( dialog, "portTextBox" ).Text = port;
			FormDriver.Field<CheckBox>( dialog, "useSslCheckBox" ).Checked = ssl;
			FormDriver.Field<TextBox>( dialog, "userNameTextBox" ).Text = user;
			FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text = password;
			FormDriver.Field<Button>( dialog, "saveButton" ).PerformClick();
		}

		/// <summary>
		/// Returns the first four cells of a row, which the assertions read as address, server,
		/// port and user name.
		/// </summary>
		private static string[] Row( ListView list, int index )
		{
			ListViewItem item = list.Items[index];
			return new[] { item.Text, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text };
		}

		[Fact]
		public void AddsEditsAndDeletesAccountsThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( EmailAccountListForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Equal( "E-mail accounts", form.Text );
					Assert.Empty( list.Items );

					// Exactly one account dialog must appear per click; the first account uses
					// port 110 without SSL.
					Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditEmailAccountForm", dialog => AnswerAccount( dialog, "support@example.test", "mail.example.test", "110", false, "support", "s3cret" ), () => Click( form, "addToolStripButton" ) ) );
					// The second account leaves the port empty with SSL on; the next assertion
					// shows it listed first with port 995, and selected.
					FormDriver.AnswerDialogs( "AddEditEmailAccountForm", dialog => AnswerAccount( dialog, "bugs@example.test", "mail.example.test", "", true, "bugs", "pw" ), () => Click( form, "addToolStripButton" ) );
					Assert.Equal( new[] { "bugs@example.test", "mail.example.test", "995", "bugs" }, Row( list, 0 ) );
					Assert.True( list.Items[0].Selected );

					// Only one row may be selected when Edit is pressed, and DoEvents lets the
					// form's selection handlers run before the click.
					list.Items[0].Selected = false;
					list.Items[1].Selected = true;
					Application.DoEvents();
					string shownPassword = null;
					// The dialog must show the stored password of the account being edited, so the
					// password is captured before it is replaced.
					FormDriver.AnswerDialogs( "AddEditEmailAccountForm", dialog =>
					{
						shownPassword = FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text;
						AnswerAccount( dialog, "help@example.test", "imap.example.test", "993", true, "help", "n3w" );
					}, () => Click( form, "editToolStripButton" ) );
					Assert.Equal( "s3cret", shownPassword );
					Assert.Equal( new[] { "help@example.test", "imap.example.test", "993", "help" }, Row( list, 1 ) );

					list.Items[1].Selected = false;
					list.Items[0].Selected = true;
					Application.DoEvents();
					// Deleting asks once for confirmation; answering Yes removes the row.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteToolStripButton" ) ) );
					Assert.Single( list.Items );
				}

				using( EmailAccountListForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Equal( new[] { "help@example.test", "imap.example.test", "993", "help" }, Row( list, 0 ) );
					Assert.Single( list.Items );
				}
				// Convert.ToBoolean keeps the check independent of the type returned for the
				// UseSsl column.
				DataRow row = db.Query( "SELECT UseSsl, Password FROM EmailAccounts" ).Rows[0];
				Assert.Equal( new object[] { true, "n3w" }, new object[] { System.Convert.ToBoolean( row["UseSsl"] ), row["Password"] } );
			}
		}
	}
}
