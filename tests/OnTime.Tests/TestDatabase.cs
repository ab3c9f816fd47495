using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;

namespace OnTime.Tests
{
	/// <summary>
	/// A new database of its own on the local MariaDB server, created from the schema script
	/// and published as the application's connection; dropped again on Dispose.
	/// </summary>
	public sealed class TestDatabase : IDisposable
	{
		public string ConnectionString { get; }

		public TestDatabase()
		{
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder( Environment.GetEnvironmentVariable( "ONTIME_TEST_SERVER" ) ?? "Server=localhost;User ID=ontime;Password=ontime" );
			builder.Database = "ontime_test_" + Guid.NewGuid().ToString( "N" ).Substring( 0, 12 );
			ConnectionString = builder.ConnectionString;
			new OnTimeDatabase( ConnectionString ).Create();
			AppSettings settings = new AppSettings();
			settings.ConString = ConnectionString;
			AppDomain.CurrentDomain.SetData( "AppSettings", settings );
			GlobalSettings.ResetCache();
		}

		public DataTable Query( string sql, params MySqlParameter[] parameters )
		{
			return SqlHelper.ExecuteDataset( ConnectionString, CommandType.Text, sql, parameters ).Tables[0];
		}

		public void Dispose()
		{
			// Forms a test left open go with its database, so their timers and paints do not
			// reach into the next test.
			foreach( Form form in Application.OpenForms.Cast<Form>().ToArray() )
			{
				form.Dispose();
			}
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder( ConnectionString );
			string name = builder.Database;
			builder.Database = string.Empty;
			SqlHelper.ExecuteNonQuery( builder.ConnectionString, CommandType.Text, "DROP DATABASE IF EXISTS `" + name + "`" );
			// Each test database has a pool of its own: its idle connections are closed, so a run
			// does not pile them up to the server's limit.
			MySqlConnection.ClearAllPools();
			GlobalSettings.ResetCache();
		}
	}
}
