using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Reports
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name FROM Reports ORDER BY Name, ReportId" );
		}
		/// <summary>
		/// The reports on items of the kind (ReportId, Name, ReportClass, ReportType).
		/// </summary>
		public DataSet GetByReportType( Report.ReportTypes reportType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name, ReportClass, ReportType FROM Reports WHERE ReportType = @type ORDER BY Name",
				new MySqlParameter( "@type", ( int )reportType ) );
		}

		/// <summary>
		/// The feature that grants every report on items of the kind.
		/// </summary>
		public static string PrivilegeFromReportType( Report.ReportTypes reportType )
		{
			return "Reports_" + reportType + "_All";
		}
	}
}
