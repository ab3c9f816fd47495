using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The time units, in the order of their DisplayOrder.
	/// </summary>
	public class TimeUnitTypes : ListTypeTable
	{
		public TimeUnitTypes() : base( "TimeUnitTypes", "TimeUnitTypeId", "TimeUnitTypeId, Name, Abbreviation, ConversionFactor, DisplayOrder" )
		{
		}

		public TimeUnitType GetByTimeUnitTypeId( int timeUnitTypeId )
		{
			DataRow row = GetRow( timeUnitTypeId );
			return row == null ? null : new TimeUnitType( row );
		}

		public int AddTimeUnitType( TimeUnitType timeUnitType )
		{
			timeUnitType.TimeUnitTypeId = Insert( "Name, Abbreviation, ConversionFactor, DisplayOrder", timeUnitType.Name, timeUnitType.Abbreviation, timeUnitType.ConversionFactor, timeUnitType.DisplayOrder );
			return timeUnitType.TimeUnitTypeId;
		}

		public void UpdateTimeUnitType( TimeUnitType timeUnitType )
		{
			Update( timeUnitType.TimeUnitTypeId, "Name, Abbreviation, ConversionFactor, DisplayOrder", timeUnitType.Name, timeUnitType.Abbreviation, timeUnitType.ConversionFactor, timeUnitType.DisplayOrder );
		}

		public int GetTimeUnitTypeCount()
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM TimeUnitTypes" ) );
		}

		/// <summary>
		/// A time unit is in use while a row of another table refers to it. The tables that hold
		/// durations name the unit of each in a column ending in "UnitTypeId" (DurationUnitTypeId,
		/// ActualUnitTypeId, RemainingUnitTypeId, ...), so every such column of the database is
		/// looked at.
		/// </summary>
		public bool IsTimeUnitTypeInUse( int timeUnitTypeId )
		{
			string connectionString = DataTools.GetConnectionString();
			using( DataSet columns = SqlHelper.ExecuteDataset( connectionString, CommandType.Text,
				"SELECT TABLE_NAME, COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND COLUMN_NAME LIKE '%UnitTypeId' AND TABLE_NAME <> 'TimeUnitTypes'" ) )
			{
				foreach( DataRow column in columns.Tables[0].Rows )
				{
					string sql = "SELECT 1 FROM `" + column["TABLE_NAME"] + "` WHERE `" + column["COLUMN_NAME"] + "` = @id LIMIT 1";
					if( SqlHelper.ExecuteScalar( connectionString, CommandType.Text, sql, new MySqlParameter( "@id", timeUnitTypeId ) ) != null )
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// An amount of time with the abbreviation of its unit ("2.5 h"), or the number alone for
		/// an unknown unit.
		/// </summary>
		public static string FormatDuration( float time, int timeUnitTypeId )
		{
			TimeUnitType unit = timeUnitTypeId > 0 ? new TimeUnitTypes().GetByTimeUnitTypeId( timeUnitTypeId ) : null;
			return unit == null ? time.ToString( "0.##" ) : string.Format( "{0:0.##} {1}", time, unit.Abbreviation );
		}

		/// <summary>
		/// An amount of time in minutes (a unit's ConversionFactor is its length in minutes); an
		/// unknown unit counts as minutes.
		/// </summary>
		public static double GetDurationMinutes( float time, int timeUnitTypeId )
		{
			TimeUnitType unit = timeUnitTypeId > 0 ? new TimeUnitTypes().GetByTimeUnitTypeId( timeUnitTypeId ) : null;
			return unit == null ? time : time * unit.ConversionFactor;
		}
	}
}
