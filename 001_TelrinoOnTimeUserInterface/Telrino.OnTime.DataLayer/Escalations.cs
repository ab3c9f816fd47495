using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An incident escalation: its levels in order, and whether a level may be skipped.
	/// </summary>
	public class Escalation
	{
		public int EscalationId { get; set; }
		public string Name { get; set; }
		public bool AllowSkipping { get; set; }
		public List<EscalationLevel> EscalationLevels { get; } = new List<EscalationLevel>();
	}

	public class EscalationLevel
	{
		public int EscalationLevelId { get; set; }
		public int EscalationId { get; set; }
		public string Name { get; set; }
		public int SortOrder { get; set; }
	}

	/// <summary>
	/// The escalations of the database (table Escalations).
	/// </summary>
	public class Escalations
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationId, Name, AllowSkipping FROM Escalations ORDER BY Name, EscalationId" );
		}

		public Escalation GetByEscalationIdWithLevels( int escalationId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationId, Name, AllowSkipping FROM Escalations WHERE EscalationId = @id", new MySqlParameter( "@id", escalationId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Escalation escalation = new Escalation { EscalationId = escalationId, Name = ( string )row["Name"], AllowSkipping = Convert.ToBoolean( row["AllowSkipping"] ) };
				using( DataSet levels = new EscalationLevels().GetByEscalationId( escalationId ) )
				{
					foreach( DataRow level in levels.Tables[0].Rows )
					{
						escalation.EscalationLevels.Add( EscalationLevels.FromDataRow( level ) );
					}
				}
				return escalation;
			}
		}

		/// <summary>
		/// Stores a new escalation (EscalationId 0) or changes one; returns its id.
		/// </summary>
		public int Save( Escalation escalation )
		{
			MySqlParameter[] parameters = { new MySqlParameter( "@name", escalation.Name ), new MySqlParameter( "@skip", escalation.AllowSkipping ), new MySqlParameter( "@id", escalation.EscalationId ) };
			if( escalation.EscalationId == 0 )
			{
				escalation.EscalationId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Escalations (Name, AllowSkipping) VALUES (@name, @skip); SELECT LAST_INSERT_ID();", parameters ) );
			}
			else
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Escalations SET Name = @name, AllowSkipping = @skip WHERE EscalationId = @id", parameters );
			}
			return escalation.EscalationId;
		}

		/// <summary>
		/// Deletes the escalation with its levels.
		/// </summary>
		public void Delete( int escalationId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM EscalationLevels WHERE EscalationId = @id; DELETE FROM Escalations WHERE EscalationId = @id", new MySqlParameter( "@id", escalationId ) );
		}
	}

	/// <summary>
	/// The levels of the escalations (table EscalationLevels).
	/// </summary>
	public class EscalationLevels
	{
		private const string Columns = "SELECT EscalationLevelId, EscalationId, Name, SortOrder FROM EscalationLevels ";

		internal static EscalationLevel FromDataRow( DataRow row )
		{
			return new EscalationLevel { EscalationLevelId = ( int )row["EscalationLevelId"], EscalationId = ( int )row["EscalationId"], Name = ( string )row["Name"], SortOrder = ( int )row["SortOrder"] };
		}

		public DataSet GetByEscalationId( int escalationId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, Columns + "WHERE EscalationId = @id ORDER BY SortOrder", new MySqlParameter( "@id", escalationId ) );
		}

		public EscalationLevel GetByEscalationLevelId( int escalationLevelId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, Columns + "WHERE EscalationLevelId = @id", new MySqlParameter( "@id", escalationLevelId ) ) )
			{
				return ds.Tables[0].Rows.Count == 0 ? null : FromDataRow( ds.Tables[0].Rows[0] );
			}
		}

		/// <summary>
		/// Adds a level after the escalation's last one; returns its id.
		/// </summary>
		public int Add( int escalationId, string name )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO EscalationLevels (EscalationId, Name, SortOrder) SELECT @id, @name, COALESCE(MAX(SortOrder), 0) + 1 FROM EscalationLevels WHERE EscalationId = @id; SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@id", escalationId ), new MySqlParameter( "@name", name ) ) );
		}

		/// <summary>
		/// Swaps the level's place with the one before (-1) or after (1) it.
		/// </summary>
		public void Move( int escalationLevelId, int step )
		{
			EscalationLevel level = GetByEscalationLevelId( escalationLevelId );
			using( DataSet ds = GetByEscalationId( level.EscalationId ) )
			{
				List<DataRow> rows = new List<DataRow>();
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					rows.Add( row );
				}
				int index = rows.FindIndex( r => ( int )r["EscalationLevelId"] == escalationLevelId ) + step;
				if( index < 0 || index >= rows.Count )
				{
					return;
				}
				EscalationLevel other = FromDataRow( rows[index] );
				SetSortOrder( level.EscalationLevelId, other.SortOrder );
				SetSortOrder( other.EscalationLevelId, level.SortOrder );
			}
		}

		private static void SetSortOrder( int escalationLevelId, int sortOrder )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE EscalationLevels SET SortOrder = @order WHERE EscalationLevelId = @id",
				new MySqlParameter( "@order", sortOrder ), new MySqlParameter( "@id", escalationLevelId ) );
		}

		public void Delete( int escalationLevelId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM EscalationLevels WHERE EscalationLevelId = @id", new MySqlParameter( "@id", escalationLevelId ) );
		}
	}
}
