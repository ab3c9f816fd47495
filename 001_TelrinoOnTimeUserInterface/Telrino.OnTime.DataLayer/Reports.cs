using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Reports
	{
		/// <summary>
		/// The rows a report of a type shows when it has no SQL of its own: the items of its kind
		/// with their project, status and assignee, or the projects; none for the other types.
		/// </summary>
		private const string ItemListSql = "SELECT i.{0}Id, i.Name, p.Name AS Project, s.Name AS Status, TRIM(CONCAT(u.FirstName, ' ', u.LastName)) AS AssignedTo FROM {0}s i LEFT JOIN Projects p ON p.ProjectId = i.ProjectId LEFT JOIN StatusTypes s ON s.StatusTypeId = i.StatusTypeId LEFT JOIN Users u ON u.UserId = i.AssignedToId";
		private const string ProjectListSql = "SELECT ProjectId, Name, Path FROM Projects";

		/// <summary>
		/// The name the rows of a report of each type go under, which its filters name them by
		/// ("Features.FeatureId IN (...)").
		/// </summary>
		private static readonly string[] RowsNames = { "Defects", "Features", "Tasks", "Incidents", "Items", "Projects", "WorkLogs", "Other" };

		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name, ReportType, IsActive FROM Reports ORDER BY Name, ReportId" );
		}

		public DataSet GetByReportType( Report.ReportTypes reportType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name, ReportClass, IsActive FROM Reports WHERE ReportType = @reportType ORDER BY Name, ReportId", new MySqlParameter( "@reportType", ( int )reportType ) );
		}

		/// <summary>
		/// The feature (its FeatureKey) that lets a role run every report of the type.
		/// </summary>
		public static string PrivilegeFromReportType( Report.ReportTypes reportType )
		{
			return "Reports_" + reportType;
		}

		public Report GetByReportId( int reportId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name, ReportType, ReportClass, ReportSql, IsActive FROM Reports WHERE ReportId = @id", new MySqlParameter( "@id", reportId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Report report = new Report();
				report.ReportId = ( int )row["ReportId"];
				report.Name = ( string )row["Name"];
				report.ReportType = ( Report.ReportTypes )( int )row["ReportType"];
				report.ReportClass = ( string )row["ReportClass"];
				report.ReportSql = row["ReportSql"] as string ?? string.Empty;
				report.IsActive = Convert.ToBoolean( row["IsActive"] );
				return report;
			}
		}

		public int AddReport( Report report )
		{
			report.ReportId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Reports (Name, ReportType, ReportClass, ReportSql, IsActive) VALUES (@name, @reportType, @reportClass, @reportSql, @isActive); SELECT LAST_INSERT_ID();", Parameters( report ) ) );
			return report.ReportId;
		}

		public void UpdateReport( Report report )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE Reports SET Name = @name, ReportType = @reportType, ReportClass = @reportClass, ReportSql = @reportSql, IsActive = @isActive WHERE ReportId = @id", Parameters( report ) );
		}

		/// <summary>
		/// Deletes the report with its shortcuts and the roles' grants of it.
		/// </summary>
		public void Delete( int reportId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"DELETE FROM ReportShortcuts WHERE ReportId = @id; DELETE FROM SecurityRoleReports WHERE ReportId = @id; DELETE FROM Reports WHERE ReportId = @id", new MySqlParameter( "@id", reportId ) );
		}

		/// <summary>
		/// The rows the report shows: those of its SQL (which may name the user running it as
		/// @UserId), or of its type's list, that meet the filter, a condition on the rows under
		/// the name of the report's type, sorted by their first column; none when the type has no
		/// list and the report no SQL.
		/// </summary>
		public DataTable GetReportData( Report report, string filterSql, int userId )
		{
			string sql = report.ReportSql.Trim().TrimEnd( ';' );
			if( sql.Length == 0 )
			{
				if( report.ReportType <= Report.ReportTypes.Task )
				{
					sql = string.Format( ItemListSql, report.ReportType );
				}
				else if( report.ReportType == Report.ReportTypes.Project )
				{
					sql = ProjectListSql;
				}
				else
				{
					return new DataTable( RowsNames[( int )report.ReportType] );
				}
			}
			sql = "SELECT * FROM (" + sql + ") AS " + RowsNames[( int )report.ReportType];
			if( !string.IsNullOrEmpty( filterSql ) )
			{
				sql += " WHERE " + filterSql;
			}
			sql += " ORDER BY 1";
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, sql, new MySqlParameter( "@UserId", userId ) ) )
			{
				return ds.Tables[0];
			}
		}

		private static MySqlParameter[] Parameters( Report report )
		{
			return new[]
			{
				new MySqlParameter( "@id", report.ReportId ),
				new MySqlParameter( "@name", report.Name ),
				new MySqlParameter( "@reportType", ( int )report.ReportType ),
				new MySqlParameter( "@reportClass", report.ReportClass ),
				new MySqlParameter( "@reportSql", report.ReportSql ),
				new MySqlParameter( "@isActive", report.IsActive )
			};
		}
	}
}
