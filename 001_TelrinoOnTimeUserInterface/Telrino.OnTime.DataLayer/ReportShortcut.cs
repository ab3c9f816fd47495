namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A report shortcut (a row of table ReportShortcuts): a report run under a name of its own
	/// with its filter, for one user or everyone (UserId 0).
	/// </summary>
	public class ReportShortcut
	{
		public int ReportShortcutId { get; set; }
		public int ReportId { get; set; }
		public string Name { get; set; } = string.Empty;
		public int UserId { get; set; }
		public string ParametersSql { get; set; } = string.Empty;
	}
}
