/*
 * Drives the user options form through its controls against a fresh test database, then checks
 * what was saved by reopening the form, by reading through the Users data layer or by querying the
 * database. SignIn seeds the users and roles and puts the loaded user in the AppDomain
 * "CurrentUser" slot that the form works from. Every test clears that slot when it ends, so later
 * tests start signed out. Open must run after SignIn, and Fields and Uncheck only work on a form
 * that Open returned.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class UserOptionsFormTests
	{
		/// <summary>
		/// Ann (user 1) is an administrator; Bob (user 2) signs in with Windows and his role may
		/// edit only the status of defects.
		/// </summary>
		private static void SignIn( TestDatabase db, int userId )
		{
			// Role 2 gets UseDefectFields set and exactly one SecurityRoleFields row, for the
			// field with RecordType 0 and TableFieldName StatusTypeId. The third test shows that
			// this leaves user 2 with only Status checked on the bulk-edit tab.
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName, UseDefectFields) VALUES (2, 'Staff', 1); INSERT INTO Users (UserId, SecurityRoleId, UseWindowsAuth) VALUES (1, 1, 0), (2, 2, 1);" +
				"INSERT INTO SecurityRoleFields SELECT 2, FieldId FROM Fields WHERE RecordType = 0 AND TableFieldName = 'StatusTypeId'; SELECT 1" );
			// The user is loaded through Users rather than built in memory, so the form sees the
			// settings exactly as they are stored.
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( userId, false ) );
		}

		private static UserOptionsForm Open()
		{
			UserOptionsForm form = new UserOptionsForm();
			form.Show();
			// Show runs the form's load, and DoEvents then lets queued window messages run before
			// a test reads the controls.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// The bulk-edit fields of the selected item kind, on their tab.
		/// </summary>
		private static string[] Fields( Form form )
		{
			// The tab is selected and messages are pumped before the list is read, so any handler
			// tied to the tab change has already run.
			FormDriver.Field<TabControl>( form, "optionsTabControl" ).SelectedTab = FormDriver.Field<TabPage>( form, "multiEditFieldsTabPage" );
			Application.DoEvents();
			CheckedListBox list = FormDriver.Field<CheckedListBox>( form, "multiEditFieldsCheckedListBox" );
			// The entries of the fields these tests restrict (the menu has more).
			return Enumerable.Range( 0, list.Items.Count ).Where( i => new[] { "Status", "Priority", "Assigned to" }.Contains( list.Items[i].ToString() ) ).Select( i => list.Items[i] + "|" + list.GetItemChecked( i ) ).ToArray();
		}

		/// <summary>
		/// Finds the entry by its display text. A label that is not in the list gives index -1,
		/// which SetItemChecked rejects with an exception, so a misspelt label fails the test.
		/// </summary>
		private static void Uncheck( Form form, string label )
		{
			CheckedListBox list = FormDriver.Field<CheckedListBox>( form, "multiEditFieldsCheckedListBox" );
			list.SetItemChecked( list.Items.Cast<object>().Select( i => i.ToString() ).ToList().IndexOf( label ), false );
		}

		/// <summary>
		/// Checks the defaults, changes every option, confirms with OK, then reopens the form to
		/// see each change kept, including a bulk-edit field list kept separately for each item
		/// kind.
		/// </summary>
		[Fact]
		public void ChangesTheOptionsThroughTheFormAndReadsThemBack()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					SignIn( db, 1 );
					using( UserOptionsForm form = Open() )
					{
						Assert.False( FormDriver.Field<CheckBox>( form, "showInactiveProjectsCheckBox" ).Checked );
						Assert.True( FormDriver.Field<GroupBox>( form, "releaseGroupBox" ).Visible );
						Assert.True( FormDriver.Field<RadioButton>( form, "markReadInstantlyRadioButton" ).Checked );
						Assert.Equal( "5 seconds", FormDriver.Field<ComboBox>( form, "markReadDelayComboBox" ).Text );
						Assert.Equal( "Edit the item", FormDriver.Field<DataComboBox>( form, "doubleClickActionComboBox" ).Text );
						Assert.Equal( new[] { "Status|True", "Priority|True", "Assigned to|True" }, Fields( form ) );
						FormDriver.Field<CheckBox>( form, "showInactiveProjectsCheckBox" ).Checked = true;
						FormDriver.Field<RadioButton>( form, "markReadDelayRadioButton" ).Checked = true;
						// Index 2 of the delay list is what reads back as "3 seconds" after
						// reopening; the default was "5 seconds".
						FormDriver.Field<ComboBox>( form, "markReadDelayComboBox" ).SelectedIndex = 2;
						FormDriver.Field<DataComboBox>( form, "doubleClickActionComboBox" ).SelectItemByValue( 1 );
						ComboBox cultures = FormDriver.Field<ComboBox>( form, "cultureComboBox" );
						cultures.SelectedIndex = cultures.Items.IndexOf( cultures.Items.OfType<System.Globalization.CultureInfo>().First( c => c.Name == "en" ) );
						FormDriver.Field<AxoHTMLEdit>( form, "axoHTMLEdit" ).HTML = "<p>Ann</p>";
						// Priority is unchecked for the first tree node's item kind. Selecting
						// node 1 switches the list to another kind, where Assigned to is
						// unchecked, so the reopened form must keep the two lists apart.
						Uncheck( form, "Priority" );
						TreeView tree = FormDriver.Field<TreeView>( form, "multiEditFieldsTreeView" );
						tree.SelectedNode = tree.Nodes[1];
						Uncheck( form, "Assigned to" );
						FormDriver.Field<Button>( form, "okButton" ).PerformClick();
						Assert.Equal( DialogResult.OK, form.DialogResult );
					}
					// The user is read again from the database, so the second form sees only what
					// OK stored, not the object the first form changed in memory.
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					using( UserOptionsForm form = Open() )
					{
						Assert.True( FormDriver.Field<CheckBox>( form, "showInactiveProjectsCheckBox" ).Checked );
						Assert.True( FormDriver.Field<RadioButton>( form, "markReadDelayRadioButton" ).Checked );
						Assert.Equal( "3 seconds", FormDriver.Field<ComboBox>( form, "markReadDelayComboBox" ).Text );
						Assert.Equal( "View the item", FormDriver.Field<DataComboBox>( form, "doubleClickActionComboBox" ).Text );
						Assert.Equal( "en", ( ( System.Globalization.CultureInfo )FormDriver.Field<ComboBox>( form, "cultureComboBox" ).SelectedItem ).Name );
						Assert.Equal( "<p>Ann</p>", FormDriver.Field<AxoHTMLEdit>( form, "axoHTMLEdit" ).HTML );
						Assert.Equal( new[] { "Status|True", "Priority|False", "Assigned to|True" }, Fields( form ) );
						TreeView tree = FormDriver.Field<TreeView>( form, "multiEditFieldsTreeView" );
						tree.SelectedNode = tree.Nodes[1];
						Assert.Equal( new[] { "Status|True", "Priority|True", "Assigned to|False" }, Fields( form ) );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// Shows that Cancel asks before dropping changed options, and that the password dialog
		/// stores its result even when the options form is then cancelled.
		/// </summary>
		[Fact]
		public void AsksBeforeDroppingChangesAndChangesThePassword()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					SignIn( db, 1 );
					using( UserOptionsForm form = Open() )
					{
						// Checking the box raises no prompt, while Cancel with a pending change
						// prompts once, and answering No keeps the form open.
						Assert.Equal( 0, FormDriver.AnswerMessageBoxes( DialogResult.No, () => FormDriver.Field<CheckBox>( form, "printHtmlDetailsCheckBox" ).Checked = true ) );
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.No, () => FormDriver.Field<Button>( form, "cancelButton" ).PerformClick() ) );
						Assert.True( form.Visible );
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<Button>( form, "cancelButton" ).PerformClick() ) );
						Assert.False( form.Visible );
					}
					// After Yes, the stored setting is still false, so Cancel discarded the
					// checked box.
					Assert.False( new Users().GetByUserId( 1, false ).Settings.PrintHtmlDetails );
					using( UserOptionsForm form = Open() )
					{
						Assert.Equal( 1, FormDriver.AnswerDialogs( "ChangePasswordForm", dialog =>
						{
							FormDriver.Field<TextBox>( dialog, "newPasswordTextBox" ).Text = "secret";
							FormDriver.Field<TextBox>( dialog, "confirmPasswordTextBox" ).Text = "secret";
							FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
						}, () => FormDriver.Field<Button>( form, "changePasswordButton" ).PerformClick() ) );
						// A changed password alone is not a pending option change, so Cancel
						// closes without a prompt.
						Assert.Equal( 0, FormDriver.AnswerMessageBoxes( DialogResult.No, () => FormDriver.Field<Button>( form, "cancelButton" ).PerformClick() ) );
					}
					// The old password must match: the "secret" set through the dialog works and a
					// wrong one is refused.
					Assert.False( new Users().ChangePassword( 1, "wrong", "other" ) );
					Assert.True( new Users().ChangePassword( 1, "secret", "other" ) );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// User 2, signed in through Windows and in the restricted role, has the password button
		/// disabled, the release group hidden and only Status listed, and can delete a category
		/// type he owns.
		/// </summary>
		[Fact]
		public void WindowsUserOfARestrictedRoleGetsNoPasswordNorReleasesOnlyHisFieldsAndCategories()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					SignIn( db, 2 );
					// The one category type owned by user 2; the doubled quote is SQL escaping for
					// the apostrophe in its name.
					db.Query( "INSERT INTO CategoryTypes (Name, DisplayOrder, OwnerId) VALUES ('Bob''s', 1, 2); SELECT 1" );
					using( UserOptionsForm form = Open() )
					{
						Assert.False( FormDriver.Field<Button>( form, "changePasswordButton" ).Enabled );
						Assert.False( FormDriver.Field<GroupBox>( form, "releaseGroupBox" ).Visible );
						Assert.Equal( new[] { "Status|True" }, Fields( form ) );
						// Deleting the user's last own category takes its tab away.
						TabControl tabs = FormDriver.Field<TabControl>( form, "optionsTabControl" );
						tabs.SelectedTab = FormDriver.Field<TabPage>( form, "categoryTypesTabPage" );
						Application.DoEvents();
						Assert.Equal( "Bob's", FormDriver.Field<ListBox>( form, "categoryListBox" ).Text );
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<Button>( form, "deleteCategoryButton" ).PerformClick() ) );
						Assert.False( tabs.TabPages.Contains( FormDriver.Field<TabPage>( form, "categoryTypesTabPage" ) ) );
						// The deletion reached the database, not just the list.
						Assert.Equal( 0, db.Query( "SELECT * FROM CategoryTypes WHERE OwnerId = 2" ).Rows.Count );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// An unset font string must read as Control.DefaultFont, and a fractional size with
		/// combined styles must come back unchanged after UpdateUser and a fresh read.
		/// </summary>
		[Fact]
		public void AChangedFontIsStoredAndReadBack()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db, 1 );
				User user = new Users().GetByUserId( 1, false );
				Assert.Equal( Control.DefaultFont, Utils.StringToFont( user.Settings.AppearanceSettings.TaskListFont ) );
				user.Settings.AppearanceSettings.TaskListFont = Utils.FontToString( new Font( FontFamily.GenericSerif, 11.5f, FontStyle.Bold | FontStyle.Italic ) );
				new Users().UpdateUser( user );
				Font font = Utils.StringToFont( new Users().GetByUserId( 1, false ).Settings.AppearanceSettings.TaskListFont );
				// Only name, point size and style are compared, not the Font objects themselves.
				// The 11.5f value checks that a fractional size survives the string form.
				Assert.Equal( new object[] { FontFamily.GenericSerif.Name, 11.5f, FontStyle.Bold | FontStyle.Italic }, new object[] { font.Name, font.SizeInPoints, font.Style } );
				AppDomain.CurrentDomain.SetData( "CurrentUser", null );
			}
		}
	}
}
