/*
 * GetPage builds a filtered, sorted listing of the audit trail from the user's saved filter and
 * sort settings. GetByAuditTrailId and GetByItem reuse the same select with the Details column
 * spliced in. Two static helpers turn the AuditTypes and AuditSources enums into id/resource-key
 * tables. Filter values go into the query as parameters, but the sort column is pasted into the
 * SQL, so it must first pass the SortFields or DisplayFields check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The class holds no state; every method opens its own connection through SqlHelper.
	/// </summary>
	public class AuditTrails
	{
		/// <summary>
		/// The LEFT JOINs keep entries whose user or project row is missing, leaving ChangedBy or
		/// ProjectName empty. TRIM drops the stray space when a first or last name is an empty
		/// string.
		/// </summary>
		private const string PageSelect = "SELECT a.AuditTrailId, a.ItemType, a.ItemId, a.ItemName, a.ItemProjectId, p.Name AS ProjectName, a.AuditType, a.AuditSource, a.AuditDateTime, " +
			"a.UserId, a.UserType, TRIM(CONCAT(u.FirstName, ' ', u.LastName)) AS ChangedBy FROM AuditTrails a LEFT JOIN Users u ON u.UserId = a.UserId LEFT JOIN Projects p ON p.ProjectId = a.ItemProjectId";
		/// <summary>
		/// These are the only column names GetPage puts into ORDER BY as they stand.
		/// </summary>
		private static readonly string[] SortFields = { "AuditTrailId", "ItemType", "ItemName", "ProjectName", "AuditType", "AuditSource", "AuditDateTime", "ChangedBy" };

		/// <summary>
		/// The grid's display fields, filled in after the query, sort by the fields they show.
		/// </summary>
		private static readonly Dictionary<string, string> DisplayFields = new Dictionary<string, string>
		{
			{ "ItemTypeName", "ItemType" }, { "AuditTypeName", "AuditType" }, { "AuditSourceName", "AuditSource" }, { "AuditDate", "AuditDateTime" }, { "AuditTime", "AuditDateTime" }
		};

		public static DataTable GetAuditTypes()
		{
			return EnumTable( typeof( AuditTypes ) );
		}

		public static DataTable GetAuditSources()
		{
			return EnumTable( typeof( AuditSources ) );
		}

		/// <summary>
		/// The values of the enum (column Id, the key) with their string table keys (ResourceName).
		/// </summary>
		private static DataTable EnumTable( Type enumType )
		{
			// For each value V of an enum E, adds the row (V as int, "E.V"). The unboxing cast
			// needs an enum whose underlying type is int. The primary key lets callers look rows
			// up by id with Rows.Find.
			DataTable table = new DataTable( enumType.Name );
			table.Columns.Add( "Id", typeof( int ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			table.PrimaryKey = new[] { table.Columns[0] };
			foreach( object value in Enum.GetValues( enumType ) )
			{
				table.Rows.Add( ( int )value, enumType.Name + "." + value );
			}
			return table;
		}

		/// <summary>
		/// The entries the user's audit trail filters let through (item type, audit type, source,
		/// user, date range), sorted by the user's first sort field, else newest first.
		/// </summary>
		public DataSet GetPage( PageIdType pageIdType, User user )
		{
			AuditTrailsFilterSettings filter = user.Settings.AuditTrailsFilterSettings;
			// The date range is given today's date before its Use, From and To values are read
			// below.
			filter.AuditDateRange.SetBounds( DateTime.Today );
			// The always-true start lets every filter below append its condition with AND.
			string where = " WHERE 1 = 1";
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			if( filter.UseItemType )
			{
				where += " AND a.ItemType = @itemType";
				parameters.Add( new MySqlParameter( "@itemType", ( int )filter.ItemType ) );
			}
			if( filter.UseAuditType )
			{
				where += " AND a.AuditType = @auditType";
				parameters.Add( new MySqlParameter( "@auditType", ( int )filter.AuditType ) );
			}
			if( filter.UseAuditSource )
			{
				where += " AND a.AuditSource = @auditSource";
				parameters.Add( new MySqlParameter( "@auditSource", ( int )filter.AuditSource ) );
			}
			if( filter.UseUserId )
			{
				where += " AND a.UserId = @userId";
				parameters.Add( new MySqlParameter( "@userId", filter.UserId ) );
			}
			if( filter.AuditDateRange.UseFromDate )
			{
				where += " AND a.AuditDateTime >= @from";
				parameters.Add( new MySqlParameter( "@from", filter.AuditDateRange.FromDate ) );
			}
			if( filter.AuditDateRange.UseToDate )
			{
				where += " AND a.AuditDateTime <= @to";
				parameters.Add( new MySqlParameter( "@to", filter.AuditDateRange.ToDate ) );
			}
			// Only the first saved sort is used, so the list must hold at least one entry. For
			// example, "AuditDate DESC" gives the field "AuditDate", which is mapped to
			// "AuditDateTime" plus the kept suffix " DESC". "ItemName" stays "ItemName",
			// ascending. An unlisted field such as "Details" leaves the newest-first default.
			string sort = user.Settings.AuditTrailsSortStrings[0];
			string sortField = sort.EndsWith( " DESC" ) ? sort.Substring( 0, sort.Length - 5 ) : sort;
			string orderBy = "AuditDateTime DESC";
			if( DisplayFields.ContainsKey( sortField ) || Array.IndexOf( SortFields, sortField ) >= 0 )
			{
				orderBy = ( DisplayFields.ContainsKey( sortField ) ? DisplayFields[sortField] : sortField ) + sort.Substring( sortField.Length );
			}
			// The id tie-break keeps entries with the same timestamp in a fixed order.
			orderBy += ", AuditTrailId DESC";
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, PageSelect + where + " ORDER BY " + orderBy, parameters.ToArray() );
		}

		/// <summary>
		/// One entry with its details, or null.
		/// </summary>
		public DataRow GetByAuditTrailId( int auditTrailId )
		{
			// The Details column is spliced into the shared select right after AuditDateTime.
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, PageSelect.Replace( "a.AuditDateTime,", "a.AuditDateTime, a.Details," ) + " WHERE a.AuditTrailId = @id",
				new MySqlParameter( "@id", auditTrailId ) );
			// Returns null when no entry has the id.
			return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0];
		}
		/// <summary>
		/// The entries of an item with their details, newest first.
		/// </summary>
		public DataSet GetByItem( Items.ItemTypes itemType, int itemId )
		{
			// Uses the same spliced select as GetByAuditTrailId, with the id breaking ties between
			// equal times.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, PageSelect.Replace( "a.AuditDateTime,", "a.AuditDateTime, a.Details," ) + " WHERE a.ItemType = @itemType AND a.ItemId = @itemId ORDER BY a.AuditDateTime DESC, a.AuditTrailId DESC",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
