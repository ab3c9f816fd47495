/*
 * Tests the customer-portal settings form against a test database. SignIn seeds an administrator
 * and a project with one subproject, and stores that user as the current user. The first test sets
 * the title, header, anonymous access, a project, a grid column and a cookie name, saves, and
 * checks in a second form that every value reads back. The second test checks that anonymous
 * access with viewing turned off is refused on save.
 */
using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class CustomerPortalSettingsFormTests
	{
		private static ManageCustomerPortalSettingsForm Open()
		{
			ManageCustomerPortalSettingsForm form = new ManageCustomerPortalSettingsForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// User 1 has role 1 and Windows authentication off; Shop is project 2 under Web.
		/// </summary>
		private static void SignIn( TestDatabase db )
		{
			db.Query( "INSERT INTO Users (UserId, SecurityRoleId, UseWindowsAuth) VALUES (1, 1, 0); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Shop', '|1|2|'); SELECT 1" );
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
		}

		[Fact]
		public void EditsThePortalSettingsAndReadsThemBack()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				using( ManageCustomerPortalSettingsForm form = Open() )
				{
					FormDriver.Field<TextBox>( form, "titleTextBox" ).Text = "Support";
					FormDriver.Field<CheckBox>( form, "showHeaderCheckBox" ).Checked = true;
					FormDriver.Field<CheckBox>( form, "allowAnonymousAccessDefectsCheckBox" ).Checked = true;
					FormDriver.Field<CheckBox>( form, "allowAnonymousDefectViewPublicCheckBox" ).Checked = true;
					FormDriver.Field<HierarchyComboBox>( form, "anonymousDefectViewProjectCombo" ).SelectItemByValue( 2 );
					FormDriver.Field<CheckBox>( form, "allowNewUserDefectAddCheckBox" ).Checked = true;
					ListView columns = FormDriver.Field<ListView>( form, "defectGridSettingsListView" );
					// Unchecking the first grid column is one of the values checked after
					// reopening.
					columns.Items[0].Checked = false;
					// The cookie button opens a single-input dialog. The name is typed with a
					// trailing space, and the reopened form shows it as sid.
					FormDriver.AnswerDialog<SingleInputForm>( input =>
					{
						FormDriver.Field<TextBox>( input, "inputTextBox" ).Text = "sid ";
						FormDriver.Field<Button>( input, "okButton" ).PerformClick();
					}, () => FormDriver.Field<ToolStripButton>( form, "addOtherCookieToolStripButton" ).PerformClick() );
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
					Assert.Equal( DialogResult.OK, form.DialogResult );
				}
				using( ManageCustomerPortalSettingsForm form = Open() )
				{
					Assert.Equal( "Support", FormDriver.Field<TextBox>( form, "titleTextBox" ).Text );
					Assert.True( FormDriver.Field<CheckBox>( form, "showHeaderCheckBox" ).Checked );
					Assert.True( FormDriver.Field<CheckBox>( form, "allowAnonymousDefectViewPublicCheckBox" ).Checked );
					HierarchyComboBox projects = FormDriver.Field<HierarchyComboBox>( form, "anonymousDefectViewProjectCombo" );
					Assert.Equal( 2, projects.GetSelectedItemValue() );
					// The hierarchy combo shows the subproject indented by four spaces under its
					// parent.
					Assert.Equal( "    Shop", projects.Text );
					Assert.True( FormDriver.Field<CheckBox>( form, "allowNewUserDefectAddCheckBox" ).Checked );
					Assert.False( FormDriver.Field<ListView>( form, "defectGridSettingsListView" ).Items[0].Checked );
					Assert.Equal( "sid", FormDriver.Field<ListView>( form, "otherCookieListView" ).Items[0].Text );
					form.DialogResult = DialogResult.OK;
				}
			}
		}

		[Fact]
		public void AnAnonymousAreaMustAllowAddingOrViewing()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				using( ManageCustomerPortalSettingsForm form = Open() )
				{
					// Access on grants viewing; with viewing taken away again the save is refused.
					FormDriver.Field<CheckBox>( form, "allowAnonymousAccessDefectsCheckBox" ).Checked = true;
					CheckBox viewPublic = FormDriver.Field<CheckBox>( form, "allowAnonymousDefectViewPublicCheckBox" );
					Assert.True( viewPublic.Checked );
					viewPublic.Checked = false;
					// The refusal shows one message box and the form stays visible. Contact -101
					// still has AllowDefectAdd off, so nothing was saved.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( form, "saveButton" ).PerformClick() ) );
					Assert.True( form.Visible );
					Assert.False( new CustomerContacts().GetByCustomerContactId( -101 ).AllowDefectAdd );
					form.DialogResult = DialogResult.OK;
				}
			}
		}
	}
}
