namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes customers (table Customers, each kept as XML in column CustomerXml).
	/// </summary>
	public class Customers
	{
		/// <summary>A customer not stored yet comes back new, with its id.</summary>
		public Customer GetByCustomerId( int customerId )
		{
			Customer customer = XmlRecords.Read<Customer>( "Customers", "CustomerId", "CustomerXml", customerId ) ?? new Customer();
			customer.CustomerId = customerId;
			return customer;
		}

		public void UpdateCustomer( Customer customer )
		{
			XmlRecords.Write( "Customers", "CustomerId", "CustomerXml", customer.CustomerId, customer );
		}
	}
}
