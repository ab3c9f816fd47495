using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.Reports.Designer
{
	/// <summary>
	/// Shows a report: the rows of the items it is on, in a grid (the report engine that lays
	/// reports out is outside code; this shows the report's data).
	/// </summary>
	public class ReportViewer : Form
	{
		private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

		public ReportViewer()
		{
			ClientSize = new System.Drawing.Size( 700, 450 );
			Controls.Add( _grid );
		}

		public User CurrentUser { get; set; }
		public string ParametersSql { get; set; }

		/// <summary>
		/// The parameters (an SQL condition) of a report shortcut; none are kept here.
		/// </summary>
		public static string GetReportParameters( int reportShortcutId )
		{
			return null;
		}

		/// <summary>
		/// Shows the rows of the report's kind of items that the condition selects.
		/// </summary>
		public void ShowReport( int reportId, string sqlCondition )
		{
			object reportType = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReportType FROM Reports WHERE ReportId = @id", new MySqlParameter( "@id", reportId ) );
			string table = new[] { "Defects", "Features", "Tasks", "Incidents" }[reportType == null ? 1 : ( int )reportType];
			_grid.DataSource = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT * FROM " + table + " WHERE " + sqlCondition ).Tables[0];
			Show();
		}

		public void ShowReportShortcut( int reportShortcutId )
		{
		}
	}
}
