namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes customer contacts (table CustomerContacts, each kept as XML in column CustomerContactXml).
	/// </summary>
	public class CustomerContacts
	{
		/// <summary>A contact not stored yet comes back new, with its id.</summary>
		public CustomerContact GetByCustomerContactId( int customerContactId )
		{
			CustomerContact contact = XmlRecords.Read<CustomerContact>( "CustomerContacts", "CustomerContactId", "CustomerContactXml", customerContactId ) ?? new CustomerContact();
			contact.CustomerContactId = customerContactId;
			return contact;
		}

		public void UpdateCustomerContact( CustomerContact contact )
		{
			XmlRecords.Write( "CustomerContacts", "CustomerContactId", "CustomerContactXml", contact.CustomerContactId, contact );
		}
	}
}
