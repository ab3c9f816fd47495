/*
 * Stores one serialized object per id in an XML column of any table, reading with XmlSerializer
 * and writing as an update or else an insert.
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
	/// Records kept as XML in one column of a table, next to their id.
	/// </summary>
	internal static class XmlRecords
	{
		/// <summary>
		/// The record of an id; null when none is stored yet.
		/// </summary>
		public static T Read<T>( string table, string idColumn, string xmlColumn, int id ) where T : class
		{
			object xml = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + xmlColumn + " FROM " + table + " WHERE " + idColumn + " = @id", new MySqlParameter( "@id", id ) );
			// ExecuteScalar gives null when no row has the id and DBNull when the column is NULL;
			// both, like an empty string, count as no record.
			if( xml == null || xml == DBNull.Value || ( ( string )xml ).Length == 0 )
			{
				return null;
			}
			using( StringReader reader = new StringReader( ( string )xml ) )
			{
				return ( T )new XmlSerializer( typeof( T ) ).Deserialize( reader );
			}
		}

		public static void Write<T>( string table, string idColumn, string xmlColumn, int id, T record )
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( T ) ).Serialize( writer, record );
			string connectionString = DataTools.GetConnectionString();
			// Zero rows updated means no row exists for the id yet, so the INSERT creates one; the
			// connection string is read once, so both statements go to the same database.
			if( SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "UPDATE " + table + " SET " + xmlColumn + " = @xml WHERE " + idColumn + " = @id", new MySqlParameter( "@xml", writer.ToString() ), new MySqlParameter( "@id", id ) ) == 0 )
			{
				SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "INSERT INTO " + table + " (" + idColumn + ", " + xmlColumn + ") VALUES (@id, @xml)", new MySqlParameter( "@id", id ), new MySqlParameter( "@xml", writer.ToString() ) );
			}
		}
	}
}
