/*
 * Reads the single NotificationSettings row by turning its XML column back into a
 * NotificationSettings object with XmlSerializer and stamping it with the row's LastUpdated. It
 * writes settings back the same way, then reads LastUpdated from the database so the caller's
 * object carries the stored time.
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
	/// Reads and stores the notification settings (the one row of table NotificationSettings).
	/// </summary>
	public class NotificationSettingsHandler
	{
		public NotificationSettings GetNotificationSettings()
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT NotificationSettingsXml, LastUpdated FROM NotificationSettings LIMIT 1" ) )
			{
				// The table is expected to hold a row; when it is empty, Rows[0] throws.
				DataRow row = ds.Tables[0].Rows[0];
				NotificationSettings settings = new NotificationSettings();
				// A NULL XML column leaves a new default NotificationSettings, and only
				// LastUpdated is filled in.
				if( row["NotificationSettingsXml"] != DBNull.Value )
				{
					using( StringReader reader = new StringReader( ( string )row["NotificationSettingsXml"] ) )
					{
						settings = ( NotificationSettings )new XmlSerializer( typeof( NotificationSettings ) ).Deserialize( reader );
					}
				}
				settings.LastUpdated = ( DateTime )row["LastUpdated"];
				return settings;
			}
		}

		/// <summary>
		/// Stores the settings and the time they were stored (LastUpdated).
		/// </summary>
		public void UpdateNotificationSettings( NotificationSettings settings )
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( NotificationSettings ) ).Serialize( writer, settings );
			// The UPDATE has no WHERE, so it writes every row of the table. The SELECT in the same
			// batch returns the time NOW(6) just stored, with microseconds, and that time replaces
			// the object's LastUpdated.
			settings.LastUpdated = ( DateTime )SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "UPDATE NotificationSettings SET NotificationSettingsXml = @xml, LastUpdated = NOW(6); SELECT LastUpdated FROM NotificationSettings LIMIT 1", new MySqlParameter( "@xml", writer.ToString() ) );
		}
	}
}
