using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using MySqlConnector;
using Telrino.Common.Data;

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
			object xml = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerContactXml FROM CustomerContacts WHERE CustomerContactId = @id", new MySqlParameter( "@id", customerContactId ) );
			if( xml == null || xml == DBNull.Value || ( ( string )xml ).Length == 0 )
			{
				return new CustomerContact { CustomerContactId = customerContactId };
			}
			using( StringReader reader = new StringReader( ( string )xml ) )
			{
				CustomerContact contact = ( CustomerContact )new XmlSerializer( typeof( CustomerContact ) ).Deserialize( reader );
				contact.CustomerContactId = customerContactId;
				return contact;
			}
		}

		public void UpdateCustomerContact( CustomerContact contact )
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( CustomerContact ) ).Serialize( writer, contact );
			string connectionString = DataTools.GetConnectionString();
			if( SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "UPDATE CustomerContacts SET CustomerContactXml = @xml WHERE CustomerContactId = @id", new MySqlParameter( "@xml", writer.ToString() ), new MySqlParameter( "@id", contact.CustomerContactId ) ) == 0 )
			{
				SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "INSERT INTO CustomerContacts (CustomerContactId, CustomerContactXml) VALUES (@id, @xml)", new MySqlParameter( "@id", contact.CustomerContactId ), new MySqlParameter( "@xml", writer.ToString() ) );
			}
		}
	}
}
