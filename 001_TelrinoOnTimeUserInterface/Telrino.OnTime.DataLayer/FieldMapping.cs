namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Where an item column (DatabaseField, shown as DisplayField) takes its value from on import:
	/// the column of the file (FileField, empty for none), else DefaultValue. For a list column
	/// DefaultValue is the id of a list entry and DefaultDisplay its name; for any other column both
	/// hold the text.
	/// </summary>
	public class FieldMapping
	{
		public string DatabaseField { get; set; }
		public string DisplayField { get; set; }
		public string DefaultValue { get; set; } = string.Empty;
		public string DefaultDisplay { get; set; } = string.Empty;
		public string FileField { get; set; } = string.Empty;
	}
}
