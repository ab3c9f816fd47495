using System.Data;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Reports
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportId, Name FROM Reports ORDER BY Name, ReportId" );
		}
	}
}
