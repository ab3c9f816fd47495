using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An escalation of incidents (table Escalations) with its levels in order; AllowSkipping lets an
	/// incident jump more than one level up.
	/// </summary>
	public class Escalation
	{
		public int EscalationId { get; set; }
		public string Name { get; set; } = string.Empty;
		public bool AllowSkipping { get; set; }
		public List<EscalationLevel> EscalationLevels { get; } = new List<EscalationLevel>();
	}

	/// <summary>
	/// A level of an escalation (table EscalationLevels), numbered from 1.
	/// </summary>
	public class EscalationLevel
	{
		public int EscalationLevelId { get; set; }
		public int EscalationId { get; set; }
		public int LevelNumber { get; set; }
		public string Name { get; set; } = string.Empty;
	}

	public class Escalations
	{
		/// <summary>
		/// The escalation with its levels, or null when there is none with the id.
		/// </summary>
		public Escalation GetByEscalationIdWithLevels( int escalationId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationId, Name, AllowSkipping FROM Escalations WHERE EscalationId = @id", new MySqlParameter( "@id", escalationId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 ) return null;
				DataRow row = ds.Tables[0].Rows[0];
				Escalation escalation = new Escalation { EscalationId = escalationId, Name = ( string )row["Name"], AllowSkipping = ( bool )row["AllowSkipping"] };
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
	}

	public class EscalationLevels
	{
		/// <summary>
		/// The levels of the escalation (EscalationLevelId, EscalationId, LevelNumber, Name) by number.
		/// </summary>
		public DataSet GetByEscalationId( int escalationId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationLevelId, EscalationId, LevelNumber, Name FROM EscalationLevels WHERE EscalationId = @id ORDER BY LevelNumber", new MySqlParameter( "@id", escalationId ) );
		}

		public EscalationLevel GetByEscalationLevelId( int escalationLevelId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationLevelId, EscalationId, LevelNumber, Name FROM EscalationLevels WHERE EscalationLevelId = @id", new MySqlParameter( "@id", escalationLevelId ) ) )
			{
				return ds.Tables[0].Rows.Count == 0 ? null : FromDataRow( ds.Tables[0].Rows[0] );
			}
		}

		internal static EscalationLevel FromDataRow( DataRow row )
		{
			return new EscalationLevel { EscalationLevelId = ( int )row["EscalationLevelId"], EscalationId = ( int )row["EscalationId"], LevelNumber = ( int )row["LevelNumber"], Name = ( string )row["Name"] };
		}
	}

	/// <summary>
	/// The escalation the items of a kind follow in a project (table ProjectEscalationSettings).
	/// </summary>
	public class ProjectEscalationSettings
	{
		public int ProjectId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int EscalationId { get; set; }
	}

	public class ProjectEscalationSettingsHandler
	{
		/// <summary>
		/// The project's escalation for the kind, or null when it has none.
		/// </summary>
		public ProjectEscalationSettings GetByProjectAndItemType( int projectId, ItemTypes itemType )
		{
			object escalationId = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT EscalationId FROM ProjectEscalationSettings WHERE ProjectId = @projectId AND ItemType = @itemType",
				new MySqlParameter( "@projectId", projectId ), new MySqlParameter( "@itemType", ( int )itemType ) );
			return escalationId == null ? null : new ProjectEscalationSettings { ProjectId = projectId, ItemType = itemType, EscalationId = ( int )escalationId };
		}
	}
}
