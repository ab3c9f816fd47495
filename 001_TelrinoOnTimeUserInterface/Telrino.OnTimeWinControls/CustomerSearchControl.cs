/*
 * Each change to the search text passes CustomerId and that text to Search, then rebinds the list
 * to a copy of the result; picking an entry loads that contact by its id into CustomerContact.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// Finds a customer contact: the contacts (of CustomerId; of every customer for 0) whose name or
	/// e-mail holds the text typed are listed, and the one picked is CustomerContact.
	/// </summary>
	public class CustomerSearchControl : UserControl
	{
		private readonly TextBox searchTextBox = new TextBox { Dock = DockStyle.Top, Name = "searchTextBox" };
		private readonly ListBox contactsListBox = new ListBox { Dock = DockStyle.Fill, Name = "contactsListBox", DisplayMember = "Text", ValueMember = "CustomerContactId" };
		private CustomerContact _customerContact;

		public CustomerSearchControl()
		{
			Controls.Add( contactsListBox );
			Controls.Add( searchTextBox );
			searchTextBox.TextChanged += delegate { RefreshContacts(); };
			contactsListBox.SelectedIndexChanged += delegate
			{
				// A SelectedValue that is not an int, such as null when nothing is selected, sets
				// the contact to null.
				_customerContact = contactsListBox.SelectedValue is int ? new CustomerContacts().GetByCustomerContactId( ( int )contactsListBox.SelectedValue ) : null;
			};
		}

		public int CustomerId { get; set; }
		public bool DisplayShowHide { get; set; }
		public bool ShowNewButton { get; set; }

		public CustomerContact CustomerContact
		{
			get { return _customerContact; }
			set { _customerContact = value; }
		}

		private void RefreshContacts()
		{
			using( DataSet ds = new CustomerContacts().Search( CustomerId, searchTextBox.Text ) )
			{
				DataTable table = ds.Tables[0];
				// The computed column gives each entry the text "Last, First (Company)" and is
				// named by DisplayMember; it is added to each fresh result table.
				table.Columns.Add( "Text", typeof( string ), "LastName + ', ' + FirstName + ' (' + CompanyName + ')'" );
				// A copy is bound so the list does not hold a table of the DataSet disposed when
				// the using block ends.
				contactsListBox.DataSource = table.Copy();
			}
		}
	}
}
