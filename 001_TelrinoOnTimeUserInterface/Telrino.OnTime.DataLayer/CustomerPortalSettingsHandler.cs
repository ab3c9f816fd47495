/*
 * Reads and writes the single XML-serialized CustomerPortalSettings object, returning a default
 * object when nothing is stored.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes the customer portal settings, kept as XML in the one row of table
	/// CustomerPortalSettings (column CustomerPortalSettingsXml).
	/// </summary>
	public class CustomerPortalSettingsHandler
	{
		public CustomerPortalSettings GetCustomerPortalSettings()
		{
			// LIMIT 1 reads only the first row. ExecuteScalar gives null both for a NULL value and
			// for an empty table.
			object xml = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerPortalSettingsXml FROM CustomerPortalSettings LIMIT 1" );
			// No row, NULL or empty text all give a default settings object rather than an error.
			if( xml == null || xml == DBNull.Value || ( ( string )xml ).Length == 0 )
			{
				return new CustomerPortalSettings();
			}
			using( StringReader reader = new StringReader( ( string )xml ) )
			{
				return ( CustomerPortalSettings )new XmlSerializer( typeof( CustomerPortalSettings ) ).Deserialize( reader );
			}
		}

		public void UpdateCustomerPortalSettings( CustomerPortalSettings settings )
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( CustomerPortalSettings ) ).Serialize( writer, settings );
			// The UPDATE has no WHERE, so it rewrites every row. It inserts nothing, so the row
			// must already exist for the settings to be kept.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE CustomerPortalSettings SET CustomerPortalSettingsXml = @xml", new MySqlParameter( "@xml", writer.ToString() ) );
		}
	}
}
