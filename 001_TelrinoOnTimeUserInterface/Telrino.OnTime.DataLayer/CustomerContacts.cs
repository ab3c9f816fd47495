/*
 * Each contact is stored in one table row, split between plain columns (customer, names, e-mail)
 * and an XML document of the rights handled by XmlRecords. AddCustomerContact creates the row with
 * the columns only and gives the contact its id. UpdateCustomerContact writes both the XML and the
 * columns, so a new contact's rights reach the database only through a later update.
 * GetByCustomerContactId merges both parts back into one object.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes customer contacts (table CustomerContacts: the customer, names and e-mail in columns, the portal rights kept as XML in column CustomerContactXml).
	/// </summary>
	public class CustomerContacts
	{
		/// <summary>The contacts of a customer by name.</summary>
		public DataSet GetByCustomerId( int customerId )
		{
			// The id breaks ties between contacts with the same name.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerContactId, CustomerId, FirstName, LastName, Email FROM CustomerContacts WHERE CustomerId = @customerId ORDER BY LastName, FirstName, CustomerContactId", new MySqlParameter( "@customerId", customerId ) );
		}

		/// <summary>
		/// The contacts (of the customer; of all customers for 0) whose name or e-mail holds the
		/// text, by name, with the customer's name (CompanyName).
		/// </summary>
		public DataSet Search( int customerId, string text )
		{
			// A customerId of 0 makes the first condition true for every customer.
			// CustomerContactId > 0 leaves out the fixed negative contacts. A null text becomes
			// empty, which gives the LIKE pattern '%%', and that matches every contact.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT cc.CustomerContactId, cc.FirstName, cc.LastName, cc.Email, COALESCE(c.CompanyName, '') AS CompanyName FROM CustomerContacts cc LEFT JOIN Customers c ON c.CustomerId = cc.CustomerId" +
				" WHERE (@customerId = 0 OR cc.CustomerId = @customerId) AND cc.CustomerContactId > 0 AND CONCAT(cc.FirstName, ' ', cc.LastName, ' ', cc.Email) LIKE CONCAT('%', @text, '%') ORDER BY cc.LastName, cc.FirstName, cc.CustomerContactId",
				new MySqlParameter( "@customerId", ( object )customerId ), new MySqlParameter( "@text", text ?? string.Empty ) );
		}

		/// <summary>A contact not stored yet comes back new, with its id.</summary>
		public CustomerContact GetByCustomerContactId( int customerContactId )
		{
			// Without stored XML the contact starts with every right off. Its id is set in either
			// case.
			CustomerContact contact = XmlRecords.Read<CustomerContact>( "CustomerContacts", "CustomerContactId", "CustomerContactXml", customerContactId ) ?? new CustomerContact();
			contact.CustomerContactId = customerContactId;
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerId, FirstName, LastName, Email FROM CustomerContacts WHERE CustomerContactId = @id", new MySqlParameter( "@id", customerContactId ) ) )
			{
				// With no row, the contact keeps empty names and CustomerId 0. With a row, a NULL
				// in any of these columns makes the casts throw.
				if( ds.Tables[0].Rows.Count > 0 )
				{
					DataRow row = ds.Tables[0].Rows[0];
					contact.CustomerId = ( int )row["CustomerId"];
					contact.FirstName = ( string )row["FirstName"];
					contact.LastName = ( string )row["LastName"];
					contact.Email = ( string )row["Email"];
				}
			}
			return contact;
		}

		public void AddCustomerContact( CustomerContact contact )
		{
			// LAST_INSERT_ID runs in the same command and connection as the INSERT, so it returns
			// this row's id. The rights XML is not written here.
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO CustomerContacts (CustomerId, FirstName, LastName, Email) VALUES (@customerId, @firstName, @lastName, @email); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@customerId", contact.CustomerId ),
				new MySqlParameter( "@firstName", contact.FirstName ),
				new MySqlParameter( "@lastName", contact.LastName ),
				new MySqlParameter( "@email", contact.Email ) );
			contact.CustomerContactId = Convert.ToInt32( id );
		}

		public void UpdateCustomerContact( CustomerContact contact )
		{
			// The XML and the columns are written by two separate commands, so a failure in the
			// second leaves the new XML stored beside the old columns.
			XmlRecords.Write( "CustomerContacts", "CustomerContactId", "CustomerContactXml", contact.CustomerContactId, contact );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE CustomerContacts SET CustomerId = @customerId, FirstName = @firstName, LastName = @lastName, Email = @email WHERE CustomerContactId = @id",
				new MySqlParameter( "@customerId", contact.CustomerId ),
				new MySqlParameter( "@firstName", contact.FirstName ),
				new MySqlParameter( "@lastName", contact.LastName ),
				new MySqlParameter( "@email", contact.Email ),
				new MySqlParameter( "@id", contact.CustomerContactId ) );
		}

		public void Delete( int customerContactId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM CustomerContacts WHERE CustomerContactId = @id", new MySqlParameter( "@id", customerContactId ) );
		}
	}
}
