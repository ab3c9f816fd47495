/*
 * Tests the customer tree control. A host helper signs in a user of a given role and docks a
 * loaded tree on a form. Other helpers type searches, select nodes by text, click toolbar buttons
 * and flatten the tree into one string for comparison. Every test adds customers -101 and -201
 * alongside its own, and Tree skips the first top-level node. The tests cover search highlighting,
 * paging through one customer's contacts, adding, editing and deleting with a role check, and
 * moving a contact.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class CustomersTreeControlTests
	{
		/// <summary>
		/// Signs in the user of the role (1: administrators) and hosts the tree, loaded, on a form.
		/// </summary>
		private static CustomersTreeControl Host( TestDatabase db, int roleId, Action<User> settings = null )
		{
			// INSERT IGNORE lets Host run twice in one test, with another role, without failing on
			// duplicate keys.
			db.Query( "INSERT IGNORE INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Readers'); INSERT IGNORE INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Rita', 'Reader'); SELECT 1" );
			// The role id is also used as the user id: user 1 is in role 1 and user 2 in role 2.
			User user = new Users().GetByUserId( roleId, false );
			// Settings are changed before the user becomes current, so the control sees them on
			// its first load.
			settings?.Invoke( user );
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Size = new Size( 400, 700 ) };
			CustomersTreeControl control = new CustomersTreeControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			Application.DoEvents();
			return control;
		}

		/// <summary>
		/// Always adds customers -101 and -201 with one contact each. The arguments are appended as
		/// extra VALUES tuples, so each must be empty or start with a comma.
		/// </summary>
		private static void AddCustomers( TestDatabase db, string customers, string contacts )
		{
			db.Query( "INSERT INTO Customers (CustomerId, CompanyName, CompanyURL) VALUES (-101, '', ''), (-201, '', '')" + customers + ";" +
				"INSERT INTO CustomerContacts (CustomerContactId, CustomerId, FirstName, LastName, Email) VALUES (-101, -101, '', 'Anonymous', ''), (-201, -201, '', 'New', '')" + contacts + "; SELECT 1" );
		}

		/// <summary>The nodes as "Customer[Contact;Contact]", a "*" after each highlighted one.</summary>
		private static string Tree( CustomersTreeControl control )
		{
			Func<TreeNode, string> text = n => n.Text + ( n.BackColor == SystemColors.ButtonFace ? "*" : "" );
			TreeView tree = FormDriver.Field<TreeView>( control, "customersTree" );
			// Skip(1) leaves out the first top-level node. Each remaining customer prints its
			// shown contacts in brackets, which stay empty when none are shown.
			return string.Join( " ", tree.Nodes.Cast<TreeNode>().Skip( 1 ).Select( c => text( c ) + "[" + string.Join( ";", c.Nodes.Cast<TreeNode>().Select( text ) ) + "]" ) );
		}

		private static void Search( CustomersTreeControl control, string value )
		{
			FormDriver.Field<TextBox>( control, "tbSearch" ).Text = value;
			FormDriver.Field<ToolStripButton>( control, "tsbSearch" ).PerformClick();
		}

		private static void Select( CustomersTreeControl control, string text )
		{
			TreeView tree = FormDriver.Field<TreeView>( control, "customersTree" );
			// Walks each customer and then its contacts, and takes the first node whose text
			// matches exactly; First throws if there is none.
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany( c => new[] { c }.Concat( c.Nodes.Cast<TreeNode>() ) ).First( n => n.Text == text );
			Application.DoEvents();
		}

		private static void Click( CustomersTreeControl control, string button )
		{
			FormDriver.Field<ToolStripButton>( control, button ).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Acme matches "acme" by name, Beta by the e-mail of its contact Roe; Acme's own contacts
		/// show only when asked for, and a search by last name finds the contact alone.
		/// </summary>
		[Fact]
		public void ShowsCustomersWithTheirContactsAndSearchesThem()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Contacts show as "Last, First". Beta's contact Roe has acme in the e-mail
				// address.
				AddCustomers( db, ", (1, 'Acme', 'acme.test'), (2, 'Beta', 'beta.test')", ", (1, 1, 'Jane', 'Doe', 'jane@a.test'), (2, 1, 'Ann', 'Smith', ''), (3, 2, 'Rick', 'Roe', 'rick@acme.test')" );
				CustomersTreeControl control = Host( db, 1 );
				Assert.Equal( "Acme[Doe, Jane;Smith, Ann] Beta[Roe, Rick]", Tree( control ) );

				Search( control, "acme" );
				// When the customer itself matches, its contacts are folded away and show as empty
				// brackets.
				Assert.Equal( "Acme*[] Beta[Roe, Rick*]", Tree( control ) );
				FormDriver.Field<CheckBox>( control, "chkShowAllContacts" ).Checked = true;
				Assert.Equal( "Acme*[Doe, Jane;Smith, Ann] Beta[Roe, Rick*]", Tree( control ) );

				ComboBox field = FormDriver.Field<ComboBox>( control, "cbSearchField" );
				Assert.Equal( new[] { "[All fields]", "Company name", "E-mail", "First name", "Last name", "Web site" }, field.Items.Cast<object>().Select( i => i.ToString() ).ToArray() );
				// Changing the field reruns the search with acme still typed, and no last name
				// contains it.
				field.SelectedItem = field.Items.Cast<object>().First( i => i.ToString() == "Last name" );
				Assert.Equal( "", Tree( control ) );
				// ro matches Roe only, so Acme drops out with all its contacts.
				Search( control, "ro" );
				Assert.Equal( "Beta[Roe, Rick*]", Tree( control ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// With a page size of 5, pages hold 4 nodes: Acme and 3 of its 7 contacts, "..." leading
		/// on; the other 4, "..." leading back and none on, as Acme's contacts end there; Beta.
		/// </summary>
		[Fact]
		public void PagesTheTreeAcrossACustomersContacts()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddCustomers( db, ", (1, 'Acme', ''), (2, 'Beta', '')", ", (1, 1, 'x', 'C1', ''), (2, 1, 'x', 'C2', ''), (3, 1, 'x', 'C3', ''), (4, 1, 'x', 'C4', ''), (5, 1, 'x', 'C5', ''), (6, 1, 'x', 'C6', ''), (7, 1, 'x', 'C7', ''), (8, 2, 'Rick', 'Roe', '')" );
				// The page size is set before the first load. Pages 1 and 2 both fall within
				// Acme's contacts and page 3 holds Beta.
				CustomersTreeControl control = Host( db, 1, u => u.Settings.UserView.CustomersTreePageSize = 5 );
				User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
				Assert.Equal( "Acme[C1, x;C2, x;C3, x;...]", Tree( control ) );
				Assert.Equal( "Page 1 of 3 (10 items)", FormDriver.Field<Label>( control, "lblPageInfo" ).Text );
				Assert.False( FormDriver.Field<ToolStripButton>( control, "tsbPreviousPage" ).Enabled );

				// Selecting the trailing "..." pages forward to the rest of Acme's contacts, and
				// the user's selected customer is Acme's id.
				Select( control, "..." );
				Assert.Equal( "Acme[...;C4, x;C5, x;C6, x;C7, x]", Tree( control ) );
				Assert.Equal( 1, user.Settings.UserView.SelectedCustomerId );
				// Next moves to Beta, and the stored selected customer goes back to 0.
				Click( control, "tsbNextPage" );
				Assert.Equal( "Beta[Roe, Rick]", Tree( control ) );
				Assert.Equal( 0, user.Settings.UserView.SelectedCustomerId );
				Assert.False( FormDriver.Field<ToolStripButton>( control, "tsbLastPage" ).Enabled );

				// Turning paging off shows every node at once and hides the paging panel.
				FormDriver.Field<CheckBox>( control, "chkPageSearchResults" ).Checked = false;
				Assert.Equal( "Acme[C1, x;C2, x;C3, x;C4, x;C5, x;C6, x;C7, x] Beta[Roe, Rick]", Tree( control ) );
				Assert.False( FormDriver.Field<Panel>( control, "pnlPagingControls" ).Visible );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Acme is added, given a contact that is edited and deleted, and deleted itself; a reader
		/// without the right to change customers gets the buttons off.
		/// </summary>
		[Fact]
		public void AddsEditsAndDeletesCustomersAndContacts()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddCustomers( db, "", "" );
				CustomersTreeControl control = Host( db, 1 );
				// By the time Acme has been added and selected, exactly one
				// SelectedCustomerChanged has been counted.
				int changes = 0;
				control.SelectedCustomerChanged += ( s, e ) => changes++;
				// Adding a contact stays off until a customer is selected.
				Assert.False( FormDriver.Field<ToolStripButton>( control, "tsbAddContact" ).Enabled );
				FormDriver.AnswerDialog<AddEditCustomerForm>( d => { FormDriver.Field<TextBox>( d, "companyNameTextBox" ).Text = "Acme"; FormDriver.Field<Button>( d, "okButton" ).PerformClick(); }, () => Click( control, "tsbAddCustomer" ) );
				Assert.Equal( "Acme[]", Tree( control ) );

				Select( control, "Acme" );
				Assert.Equal( 1, changes );
				FormDriver.AnswerDialog<AddEditCustomerContactForm>( d => { FormDriver.Field<TextBox>( d, "lastNameTextBox" ).Text = "Doe"; FormDriver.Field<Button>( d, "okButton" ).PerformClick(); }, () => Click( control, "tsbAddContact" ) );
				// The contact has no first name, so its node reads "Doe, " with a trailing space.
				// The edit button's caption changes for a contact.
				Select( control, "Doe, " );
				Assert.Equal( "Edit contact", FormDriver.Field<ToolStripButton>( control, "tsbEditSelectedItem" ).Text );
				FormDriver.AnswerDialog<AddEditCustomerContactForm>( d => { FormDriver.Field<TextBox>( d, "firstNameTextBox" ).Text = "Jane"; FormDriver.Field<Button>( d, "okButton" ).PerformClick(); }, () => Click( control, "tsbEditSelectedItem" ) );
				Assert.Equal( "Acme[Doe, Jane]", Tree( control ) );

				// Delete acts on the contact still selected after the edit, with one confirmation
				// answered Yes.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( control, "tsbDeleteSelectedItem" ) ) );
				Assert.Equal( "Acme[]", Tree( control ) );
				Select( control, "Acme" );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( control, "tsbDeleteSelectedItem" ) ) );
				Assert.Equal( "", Tree( control ) );
				// Only the two seeded customers are left in the table.
				Assert.Equal( 2L, db.Query( "SELECT COUNT(*) FROM Customers" ).Rows[0][0] );
				control.FindForm().Close();

				// User 2 is in the Readers role and gets the add-customer button disabled.
				control = Host( db, 2 );
				Assert.False( FormDriver.Field<ToolStripButton>( control, "tsbAddCustomer" ).Enabled );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Doe is moved from Acme to the customer picked by name.
		/// </summary>
		[Fact]
		public void MovesAContactToAnotherCustomer()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddCustomers( db, ", (1, 'Acme', ''), (2, 'Beta', '')", ", (1, 1, 'Jane', 'Doe', '')" );
				CustomersTreeControl control = Host( db, 1 );
				Select( control, "Doe, Jane" );
				// The move button opens a customer search: typing bet lists only Beta, which is
				// chosen. The dialog is answered inside AnswerMessageBoxes, so the one
				// confirmation that follows is counted and answered Yes.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.AnswerDialog<SearchUsersForm>( d =>
				{
					FormDriver.Field<TextBox>( d, "searchTextBox" ).Text = "bet";
					ListView results = FormDriver.Field<ListView>( d, "resultsListView" );
					Assert.Equal( new[] { "Beta" }, results.Items.Cast<ListViewItem>().Select( i => i.Text ).ToArray() );
					results.Items[0].Selected = true;
					FormDriver.Field<Button>( d, "okButton" ).PerformClick();
				}, () => Click( control, "tsbMoveContacts" ) ) ) );
				Assert.Equal( "Acme[] Beta[Doe, Jane]", Tree( control ) );
				// The contact row now points to customer 2.
				Assert.Equal( 2, new CustomerContacts().GetByCustomerContactId( 1 ).CustomerId );
				control.FindForm().Close();
			}
		}
	}
}
