/*
 * Tests the user management form: its layout, adding, editing and deleting users through the
 * add/edit dialog, and the dialog's checks on name and password. Users are seeded with raw SQL,
 * and each list row is read as name, email and role joined by bars. Reopening the form and
 * querying the Users table check what was saved. This includes checking that an edit with empty
 * password fields keeps the stored password.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class ManageUsersFormTests
	{
		private static ManageUsersForm Open()
		{
			ManageUsersForm form = new ManageUsersForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Sets every field the dialog checks, choosing the role by its id through the combo's
		/// value. The caller clicks OK separately, so a test can answer any boxes that follow.
		/// </summary>
		private static void Fill( Form dialog, string first, string last, string email, int roleId, bool windowsAuth, string password, string confirm )
		{
			FormDriver.Field<TextBox>( dialog, "firstNameTextBox" ).Text = first;
			FormDriver.Field<TextBox>( dialog, "lastNameTextBox" ).Text = last;
			FormDriver.Field<TextBox>( dialog, "emailTextBox" ).Text = email;
			FormDriver.Field<DataComboBox>( dialog, "securityRoleComboBox" ).SelectItemByValue( roleId );
			FormDriver.Field<CheckBox>( dialog, "windowsAuthCheckBox" ).Checked = windowsAuth;
			FormDriver.Field<TextBox>( dialog, "passwordTextBox" ).Text = password;
			FormDriver.Field<TextBox>( dialog, "confirmPasswordTextBox" ).Text = confirm;
		}

		/// <summary>
		/// Selects the row whose text matches and deselects every other row, so an action applies
		/// to that user only.
		/// </summary>
		private static void Select( ListView list, string name )
		{
			foreach( ListViewItem item in list.Items )
			{
				item.Selected = item.Text == name;
			}
			Application.DoEvents();
		}

		private static string[] Rows( ListView list )
		{
			string[] rows = new string[list.Items.Count];
			for( int i = 0; i < rows.Length; i++ )
			{
				// Joins full name, email and role name with bars.
				rows[i] = list.Items[i].Text + "|" + list.Items[i].SubItems[1].Text + "|" + list.Items[i].SubItems[2].Text;
			}
			return rows;
		}

		[Fact]
		public void ShowsItsCloseButtonInItsPanel()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageUsersForm form = Open() )
			{
				Button close = FormDriver.Field<Button>( form, "closeButton" );
				// The close button must lie inside its parent's client width, and the failure
				// message shows both sizes.
				Assert.True( close.Left >= 0 && close.Right <= close.Parent.ClientSize.Width, "Close at " + close.Bounds + " in " + close.Parent.ClientSize );
			}
		}

		[Fact]
		public void AddsEditsAndDeletesUsersThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Only role 2 is inserted here; role 1 already exists as Administrators, which the
				// first row's role column confirms.
				db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Staff'); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email) VALUES (1, 1, 'Ann', 'Admin', 'ann@x.test'), (2, 2, 'Bob', 'Staff', 'bob@x.test'); SELECT 1" );
				using( ManageUsersForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "usersListView" );
					Assert.Equal( new[] { "Ann Admin|ann@x.test|Administrators", "Bob Staff|bob@x.test|Staff" }, Rows( list ) );

					Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditUserForm", dialog =>
					{
						Fill( dialog, "Carol", "Cole", "carol@x.test", 2, false, "secret", "secret" );
						FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
					}, () => FormDriver.Field<ToolStripButton>( form, "addToolStripButton" ).PerformClick() ) );
					Assert.Equal( "Carol Cole|carol@x.test|Staff", Rows( list )[2] );
					int carolId = ( int )list.Items[2].Tag;
					// ChangePassword returns true when given the old password, which shows the
					// password typed on adding was stored.
					Assert.True( new Users().ChangePassword( carolId, "secret", "secret" ) );

					Select( list, "Carol Cole" );
					FormDriver.AnswerDialogs( "AddEditUserForm", dialog =>
					{
						Assert.Equal( "Carol", FormDriver.Field<TextBox>( dialog, "firstNameTextBox" ).Text );
						Assert.Equal( "Staff", FormDriver.Field<DataComboBox>( dialog, "securityRoleComboBox" ).Text );
						// Windows authentication is checked and the password fields are left
						// empty; the check at the end shows the earlier password survives.
						Fill( dialog, "Carol", "King", "ck@x.test", 1, true, "", "" );
						FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
					}, () => FormDriver.Field<ToolStripButton>( form, "editToolStripButton" ).PerformClick() );

					Select( list, "Bob Staff" );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( form, "deleteToolStripButton" ).PerformClick() ) );
				}

				using( ManageUsersForm form = Open() )
				{
					Assert.Equal( new[] { "Ann Admin|ann@x.test|Administrators", "Carol King|ck@x.test|Administrators" }, Rows( FormDriver.Field<ListView>( form, "usersListView" ) ) );
				}
				DataRow carol = db.Query( "SELECT UseWindowsAuth, Password FROM Users WHERE FirstName = 'Carol'" ).Rows[0];
				Assert.True( ( bool )carol["UseWindowsAuth"] );
				// The password set on adding is kept when an edit leaves it empty.
				Assert.NotEqual( "", carol["Password"] );
			}
		}

		[Fact]
		public void KeepsTheDialogOpenWithoutANameOrWithDifferentPasswords()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageUsersForm form = Open() )
			{
				FormDriver.AnswerDialogs( "AddEditUserForm", dialog =>
				{
					// A single-space first name, and then mismatched passwords, each show one box
					// and leave DialogResult at None, so the dialog stays open.
					Fill( dialog, " ", "", "", 1, false, "", "" );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( dialog, "okButton" ).PerformClick() ) );
					Fill( dialog, "Dan", "", "", 1, false, "one", "two" );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( dialog, "okButton" ).PerformClick() ) );
					Assert.Equal( DialogResult.None, dialog.DialogResult );
					// Setting DialogResult closes the dialog so AnswerDialogs can return.
					dialog.DialogResult = DialogResult.Cancel;
				}, () => FormDriver.Field<ToolStripButton>( form, "addToolStripButton" ).PerformClick() );
				// No user was stored, and COUNT(*) comes back as a long.
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Users" ).Rows[0][0] );
			}
		}
	}
}
