// Stand-in for the report engine (CrystalDecisions: the report document, its viewer control and
// the paper orientation), outside code that is not available here. A report holds its title and
// the rows it shows; the viewer renders them as a simple HTML table, a heading with the title over
// a header row of the column names and a row per data row, and shows that markup as text.
using System.Data;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
	public enum PaperOrientation
	{
		Portrait = 1,
		Landscape = 2
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportClass
	{
		private DataTable _data;

		public SummaryInfo SummaryInfo { get; } = new SummaryInfo();

		public void SetDataSource( DataTable dataTable )
		{
			_data = dataTable;
		}

		/// <summary>
		/// The report as an HTML page.
		/// </summary>
		internal string Render()
		{
			StringBuilder html = new StringBuilder( "<html><body>\r\n<h1>" ).Append( WebUtility.HtmlEncode( SummaryInfo.ReportTitle ) ).Append( "</h1>\r\n<table border=\"1\">\r\n" );
			if( _data != null )
			{
				html.Append( "<tr>" );
				foreach( DataColumn column in _data.Columns )
				{
					html.Append( "<th>" ).Append( WebUtility.HtmlEncode( column.ColumnName ) ).Append( "</th>" );
				}
				html.Append( "</tr>\r\n" );
				foreach( DataRow row in _data.Rows )
				{
					html.Append( "<tr>" );
					foreach( object value in row.ItemArray )
					{
						html.Append( "<td>" ).Append( WebUtility.HtmlEncode( value.ToString() ) ).Append( "</td>" );
					}
					html.Append( "</tr>\r\n" );
				}
			}
			return html.Append( "</table>\r\n</body></html>" ).ToString();
		}
	}

	public class SummaryInfo
	{
		public string ReportTitle { get; set; } = string.Empty;
	}
}

namespace CrystalDecisions.Windows.Forms
{
	using CrystalDecisions.CrystalReports.Engine;

	public class CrystalReportViewer : UserControl
	{
		private readonly TextBox _textBox = new TextBox();
		private object _reportSource;

		public CrystalReportViewer()
		{
			_textBox.Multiline = true;
			_textBox.ReadOnly = true;
			_textBox.ScrollBars = ScrollBars.Both;
			_textBox.WordWrap = false;
			_textBox.TabStop = false;
			_textBox.Dock = DockStyle.Fill;
			Controls.Add( _textBox );
		}

		/// <summary>
		/// The report shown; setting it renders the report.
		/// </summary>
		public object ReportSource
		{
			get { return _reportSource; }
			set
			{
				_reportSource = value;
				ReportClass report = value as ReportClass;
				_textBox.Text = report == null ? string.Empty : report.Render();
			}
		}
	}
}
