/*
 * Each call builds its own MySqlConnector connection and command from the given text and
 * parameters, runs the command, and disposes both before returning, so no connection outlives a
 * call. ExecuteDataset lets the adapter open and close the connection, while ExecuteNonQuery and
 * ExecuteScalar open it themselves.
 */
using System;
using System.Data;
using MySqlConnector;

namespace Telrino.Common.Data
{
	/// <summary>
	/// Runs SQL commands against the database that a connection string names. Each call opens
	/// its own connection and closes it again.
	/// </summary>
	public static class SqlHelper
	{
		/// <summary>
		/// Every result set of the command becomes a table of the data set, in order. The
		/// connection is never opened here because the adapter's Fill opens a closed connection and
		/// closes it again afterwards.
		/// </summary>
		public static DataSet ExecuteDataset( string connectionString, CommandType commandType, string commandText, params MySqlParameter[] parameters )
		{
			using( MySqlConnection connection = new MySqlConnection( connectionString ) )
			using( MySqlCommand command = CreateCommand( connection, commandType, commandText, parameters ) )
			using( MySqlDataAdapter adapter = new MySqlDataAdapter( command ) )
			{
				DataSet ds = new DataSet();
				adapter.Fill( ds );
				return ds;
			}
		}

		public static int ExecuteNonQuery( string connectionString, CommandType commandType, string commandText, params MySqlParameter[] parameters )
		{
			using( MySqlConnection connection = new MySqlConnection( connectionString ) )
			using( MySqlCommand command = CreateCommand( connection, commandType, commandText, parameters ) )
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
		}

		public static object ExecuteScalar( string connectionString, CommandType commandType, string commandText, params MySqlParameter[] parameters )
		{
			using( MySqlConnection connection = new MySqlConnection( connectionString ) )
			using( MySqlCommand command = CreateCommand( connection, commandType, commandText, parameters ) )
			{
				connection.Open();
				object result = command.ExecuteScalar();
				// A database NULL is mapped to null, so a caller gets null both when there is no
				// row and when the value is NULL.
				return result == DBNull.Value ? null : result;
			}
		}

		/// <summary>
		/// All three runners share this method. The parameters are added to the command as the
		/// caller passed them.
		/// </summary>
		private static MySqlCommand CreateCommand( MySqlConnection connection, CommandType commandType, string commandText, MySqlParameter[] parameters )
		{
			MySqlCommand command = new MySqlCommand( commandText, connection );
			command.CommandType = commandType;
			if( parameters != null )
			{
				foreach( MySqlParameter p in parameters )
				{
					// A null Value is replaced on the caller's own parameter object, so it is sent
					// as SQL NULL.
					if( p.Value == null )
					{
						p.Value = DBNull.Value;
					}
					command.Parameters.Add( p );
				}
			}
			return command;
		}
	}
}
