namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A report (a row of table Reports): its name, its type, the SQL of the rows it shows (empty:
	/// the list of its item kind), the class name of a built-in report, and whether it is offered.
	/// </summary>
	public class Report
	{
		/// <summary>
		/// The kinds of reports, each with its menu; the numbers are stored in Reports.ReportType.
		/// </summary>
		public enum ReportTypes
		{
			Defect = 0,
			Feature = 1,
			Task = 2,
			Incident = 3,
			Items = 4,
			Project = 5,
			WorkLog = 6,
			Other = 7
		}

		public int ReportId { get; set; }
		public string Name { get; set; } = string.Empty;
		public ReportTypes ReportType { get; set; }
		public string ReportClass { get; set; } = string.Empty;
		public string ReportSql { get; set; } = string.Empty;
		public bool IsActive { get; set; } = true;
	}
}
