namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A report (a row of table Reports); ReportType is the kind of items it reports on.
	/// </summary>
	public class Report
	{
		public enum ReportTypes
		{
			Defect = 0,
			Feature = 1,
			Task = 2,
			Incident = 3
		}

		public int ReportId { get; set; }
		public string Name { get; set; }
		public ReportTypes ReportType { get; set; }
	}
}
