/*
 * Drives the customer manager form against the test database, adding, editing and deleting
 * customers and their contacts through their dialogs. The records with id -101, changed through
 * the data layer first, must be neither listed nor altered by the form. Open, Click and Fill wrap
 * showing the form, clicking a toolbar button and answering the modal dialog a click opens. Texts
 * reads one column of a list view for comparison.
 */
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManageCustomersFormTests
	{
		private static ManageCustomersForm Open()
		{
			ManageCustomersForm form = new ManageCustomersForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Pumping messages after the click lets list and button updates finish before the next
		/// step reads them.
		/// </summary>
		private static void Click( Form form, string button )
		{
			FormDriver.Field<ToolStripButton>( form, button ).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Clicks the button and fills the dialog it opens with the texts of the text boxes named, then OK.</summary>
		private static void Fill<T>( Form form, string button, params string[] namesAndTexts ) where T : Form
		{
			FormDriver.AnswerDialog<T>( dialog =>
			{
				// The names and texts come in pairs, name first, so an odd count would read past
				// the end.
				for( int i = 0; i < namesAndTexts.Length; i += 2 )
				{
					FormDriver.Field<TextBox>( dialog, namesAndTexts[i] ).Text = namesAndTexts[i + 1];
				}
				FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
			}, () => Click( form, button ) );
		}

		private static string[] Texts( ListView list, int column )
		{
			string[] texts = new string[list.Items.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				// Column 0 is the item's own text, since the first subitem of a ListViewItem is
				// the item itself.
				texts[i] = list.Items[i].SubItems[column].Text;
			}
			return texts;
		}

		[Fact]
		public void ShowsEveryToolbarButton()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageCustomersForm form = Open() )
			{
				FormDriver.AssertItemsInARow( FormDriver.Field<ToolStrip>( form, "customersToolStrip" ) );
				FormDriver.AssertItemsInARow( FormDriver.Field<ToolStrip>( form, "contactsToolStrip" ) );
			}
		}

		[Fact]
		public void ManagesCustomersAndTheirContactsThroughTheFormLeavingThePortalRecords()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// The portal settings screen's records of anonymous users.
				Customers customers = new Customers();
				// The -101 records get values before the form opens; they are checked again after
				// the form has saved its own changes.
				Customer anonymous = customers.GetByCustomerId( -101 );
				anonymous.DefectViewProjectId = 5;
				customers.UpdateCustomer( anonymous );
				CustomerContacts contacts = new CustomerContacts();
				CustomerContact anonymousContact = contacts.GetByCustomerContactId( -101 );
				anonymousContact.AllowDefectAdd = true;
				contacts.UpdateCustomerContact( anonymousContact );

				using( ManageCustomersForm form = Open() )
				{
					ListView customerList = FormDriver.Field<ListView>( form, "customersListView" );
					ListView contactList = FormDriver.Field<ListView>( form, "contactsListView" );
					// The -101 customer is not listed, and Add contact stays disabled until a
					// customer is selected.
					Assert.Empty( customerList.Items );
					Assert.False( FormDriver.Field<ToolStripButton>( form, "addContactButton" ).Enabled );

					FormDriver.AnswerDialog<AddEditCustomerForm>( dialog =>
					{
						// OK is disabled until a company name is entered.
						Assert.False( FormDriver.Field<Button>( dialog, "okButton" ).Enabled );
						FormDriver.Field<TextBox>( dialog, "companyNameTextBox" ).Text = "Acme";
						FormDriver.Field<TextBox>( dialog, "companyURLTextBox" ).Text = "acme.test";
						FormDriver.Field<Button>( dialog, "okButton" ).PerformClick();
					}, () => Click( form, "addCustomerButton" ) );
					Fill<AddEditCustomerContactForm>( form, "addContactButton", "firstNameTextBox", "Jane", "lastNameTextBox", "Doe", "emailTextBox", "jane@acme.test" );
					// A contact with only a last name is accepted; the list shows last names in
					// the order they were added, Doe before Smith.
					Fill<AddEditCustomerContactForm>( form, "addContactButton", "lastNameTextBox", "Smith" );
					Assert.Equal( new[] { "Doe", "Smith" }, Texts( contactList, 0 ) );

					// The edit applies to the customer still selected after its addition.
					Fill<AddEditCustomerForm>( form, "editCustomerButton", "companyNameTextBox", "Acme Ltd" );
					contactList.Items[0].Selected = true;
					Fill<AddEditCustomerContactForm>( form, "editContactButton", "emailTextBox", "jdoe@acme.test" );
					contactList.Items[1].Selected = true;
					// The second contact is deleted only after the Yes answer.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteContactButton" ) ) );
					Assert.Equal( new[] { "Doe" }, Texts( contactList, 0 ) );
					Assert.Equal( new[] { "Acme Ltd" }, Texts( customerList, 0 ) );
					Assert.Equal( new[] { "acme.test" }, Texts( customerList, 1 ) );

					// Deleting a customer deletes its contacts.
					Fill<AddEditCustomerForm>( form, "addCustomerButton", "companyNameTextBox", "Beta" );
					Fill<AddEditCustomerContactForm>( form, "addContactButton", "lastNameTextBox", "Roe" );
					// The item's Tag holds the CustomerId, read before the customer is deleted.
					int betaId = ( int )customerList.SelectedItems[0].Tag;
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteCustomerButton" ) ) );
					// COUNT returns a 64-bit value, hence 0L; no contacts of the deleted customer
					// remain.
					Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM CustomerContacts WHERE CustomerId = @id", new MySqlParameter( "@id", betaId ) ).Rows[0][0] );
					FormDriver.Field<Button>( form, "closeButton" ).PerformClick();
				}

				using( ManageCustomersForm form = Open() )
				{
					ListView customerList = FormDriver.Field<ListView>( form, "customersListView" );
					ListView contactList = FormDriver.Field<ListView>( form, "contactsListView" );
					Assert.Equal( new[] { "Acme Ltd" }, Texts( customerList, 0 ) );
					customerList.Items[0].Selected = true;
					// Selecting a customer loads its contacts only once messages are pumped.
					Application.DoEvents();
					Assert.Equal( new[] { "Doe" }, Texts( contactList, 0 ) );
					Assert.Equal( new[] { "Jane" }, Texts( contactList, 1 ) );
					Assert.Equal( new[] { "jdoe@acme.test" }, Texts( contactList, 2 ) );
				}
				Assert.Equal( 5, customers.GetByCustomerId( -101 ).DefectViewProjectId );
				Assert.True( contacts.GetByCustomerContactId( -101 ).AllowDefectAdd );
				// Two rows remain: the edited customer and the -101 record the form never lists.
				Assert.Equal( 2L, db.Query( "SELECT COUNT(*) FROM Customers" ).Rows[0][0] );
			}
		}
	}
}
