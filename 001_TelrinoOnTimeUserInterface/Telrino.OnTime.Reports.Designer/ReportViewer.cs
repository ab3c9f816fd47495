using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.Reports.Designer
{
	/// <summary>
	/// The window a report is shown in, run for CurrentUser (its SQL may name the user as
	/// @UserId). A report shortcut runs its report under the shortcut's name with the filter in
	/// ParametersSql, which the caller reads through GetReportParameters; a report is run with the
	/// caller's filter (such as the selected items).
	/// </summary>
	public class ReportViewer : BaseForm
	{
		private CrystalReportViewer crystalReportViewer;

		public User CurrentUser { get; set; }
		public string ParametersSql { get; set; }

		public ReportViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The filter of the shortcut (empty for none), or null when there is no such shortcut.
		/// </summary>
		public static string GetReportParameters( int reportShortcutId )
		{
			ReportShortcut shortcut = new ReportShortcuts().GetByReportShortcutId( reportShortcutId );
			return shortcut == null ? null : shortcut.ParametersSql;
		}

		public void ShowReportShortcut( int reportShortcutId )
		{
			ReportShortcut shortcut = new ReportShortcuts().GetByReportShortcutId( reportShortcutId );
			if( shortcut != null )
			{
				ShowReport( shortcut.ReportId, ParametersSql, shortcut.Name );
			}
		}

		public void ShowReport( int reportId, string filterSql )
		{
			ShowReport( reportId, filterSql, null );
		}

		private void ShowReport( int reportId, string filterSql, string title )
		{
			DataLayer.Reports reports = new DataLayer.Reports();
			Report report = reports.GetByReportId( reportId );
			if( report == null )
			{
				return;
			}
			ReportClass document = new ReportClass();
			DataTable data;
			try
			{
				data = reports.GetReportData( report, filterSql, CurrentUser == null ? 0 : CurrentUser.UserId );
			}
			catch( DbException ex )
			{
				// The database refused the report's SQL or its filter: the report shows why.
				data = new DataTable();
				data.Columns.Add( Telrino.Common.Utilities.Utils.GetResourceManager().GetString( "error_Header" ) );
				data.Rows.Add( ex.Message );
			}
			document.SetDataSource( data );
			document.SummaryInfo.ReportTitle = title ?? report.Name;
			crystalReportViewer.ReportSource = document;
			Text = document.SummaryInfo.ReportTitle;
			Show();
		}

		private void InitializeComponent()
		{
			crystalReportViewer = new CrystalReportViewer();
			crystalReportViewer.Name = "crystalReportViewer";
			crystalReportViewer.Dock = DockStyle.Fill;
			ClientSize = new Size( 800, 600 );
			Controls.Add( crystalReportViewer );
			Name = "ReportViewer";
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
