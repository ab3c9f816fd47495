using System;
using System.Data;
using System.IO;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The database a connection string points at: its name, and the creation of a new one from
	/// the schema script that ships in this assembly.
	/// </summary>
	public class OnTimeDatabase
	{
		public string ConnectionString { get; set; }

		public OnTimeDatabase( string connectionString )
		{
			ConnectionString = connectionString;
		}

		public string GetDatabaseName()
		{
			return new MySqlConnectionStringBuilder( ConnectionString ).Database;
		}

		/// <summary>
		/// Creates the database named in the connection string and fills it from the schema
		/// script.
		/// </summary>
		public void Create()
		{
			MySqlConnectionStringBuilder server = new MySqlConnectionStringBuilder( ConnectionString );
			string name = server.Database;
			server.Database = string.Empty;
			SqlHelper.ExecuteNonQuery( server.ConnectionString, CommandType.Text, "CREATE DATABASE `" + name.Replace( "`", "``" ) + "` CHARACTER SET utf8mb4" );
			SqlHelper.ExecuteNonQuery( ConnectionString, CommandType.Text, GetSchemaScript() );
		}

		private static string GetSchemaScript()
		{
			using( Stream stream = typeof( OnTimeDatabase ).Assembly.GetManifestResourceStream( "Telrino.OnTime.DataLayer.Schema.sql" ) )
			using( StreamReader reader = new StreamReader( stream ) )
			{
				return reader.ReadToEnd();
			}
		}
	}
}
