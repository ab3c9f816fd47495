using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using MySqlConnector;
using Telrino.Common.Data;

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
			object xml = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerXml FROM Customers WHERE CustomerId = @id", new MySqlParameter( "@id", customerId ) );
			if( xml == null || xml == DBNull.Value || ( ( string )xml ).Length == 0 )
			{
				return new Customer { CustomerId = customerId };
			}
			using( StringReader reader = new StringReader( ( string )xml ) )
			{
				Customer customer = ( Customer )new XmlSerializer( typeof( Customer ) ).Deserialize( reader );
				customer.CustomerId = customerId;
				return customer;
			}
		}

		public void UpdateCustomer( Customer customer )
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( Customer ) ).Serialize( writer, customer );
			string connectionString = DataTools.GetConnectionString();
			if( SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "UPDATE Customers SET CustomerXml = @xml WHERE CustomerId = @id", new MySqlParameter( "@xml", writer.ToString() ), new MySqlParameter( "@id", customer.CustomerId ) ) == 0 )
			{
				SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "INSERT INTO Customers (CustomerId, CustomerXml) VALUES (@id, @xml)", new MySqlParameter( "@id", customer.CustomerId ), new MySqlParameter( "@xml", writer.ToString() ) );
			}
		}
	}
}
