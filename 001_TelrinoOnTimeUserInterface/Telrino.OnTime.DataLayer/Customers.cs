using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes customers (table Customers: the name and web site in columns, the portal settings kept as XML in column CustomerXml).
	/// </summary>
	public class Customers
	{
		/// <summary>The customers by name; the portal's own records (ids below 0) are left out.</summary>
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerId, CompanyName, CompanyURL FROM Customers WHERE CustomerId > 0 ORDER BY CompanyName, CustomerId" );
		}

		/// <summary>A customer not stored yet comes back new, with its id.</summary>
		public Customer GetByCustomerId( int customerId )
		{
			Customer customer = XmlRecords.Read<Customer>( "Customers", "CustomerId", "CustomerXml", customerId ) ?? new Customer();
			customer.CustomerId = customerId;
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CompanyName, CompanyURL FROM Customers WHERE CustomerId = @id", new MySqlParameter( "@id", customerId ) ) )
			{
				if( ds.Tables[0].Rows.Count > 0 )
				{
					customer.CompanyName = ( string )ds.Tables[0].Rows[0]["CompanyName"];
					customer.CompanyURL = ( string )ds.Tables[0].Rows[0]["CompanyURL"];
				}
			}
			return customer;
		}

		public void AddCustomer( Customer customer )
		{
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Customers (CompanyName, CompanyURL) VALUES (@name, @url); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@name", customer.CompanyName ),
				new MySqlParameter( "@url", customer.CompanyURL ) );
			customer.CustomerId = Convert.ToInt32( id );
		}

		public void UpdateCustomer( Customer customer )
		{
			XmlRecords.Write( "Customers", "CustomerId", "CustomerXml", customer.CustomerId, customer );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Customers SET CompanyName = @name, CompanyURL = @url WHERE CustomerId = @id",
				new MySqlParameter( "@name", customer.CompanyName ),
				new MySqlParameter( "@url", customer.CompanyURL ),
				new MySqlParameter( "@id", customer.CustomerId ) );
		}

		/// <summary>
		/// Deletes the customer with its contacts.
		/// </summary>
		public void Delete( int customerId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM CustomerContacts WHERE CustomerId = @id; DELETE FROM Customers WHERE CustomerId = @id", new MySqlParameter( "@id", customerId ) );
		}
	}
}
