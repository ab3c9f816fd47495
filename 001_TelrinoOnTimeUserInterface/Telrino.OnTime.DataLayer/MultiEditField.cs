namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field items can be edited in bulk by: its name and the item columns it sets.
	/// </summary>
	public class MultiEditField
	{
		public string Name { get; private set; }
		public string[] TableFieldNames { get; private set; }

		/// <summary>
		/// Whether the menu lists the values to choose (from the field's list); whether it opens the
		/// bulk edit form instead; whether a separator goes before it.
		/// </summary>
		public bool FillFromDataset { get { return System.Array.IndexOf( new[] { "Project", "Release", "Status", "Severity", "Priority", "Category", "ReportedBy", "AssignedTo", "CustomerPortal", "Archive", "IsCompleted" }, Name ) >= 0; } }
		public bool OpenMultiEditForm { get; set; }
		public bool SeparatorBefore { get; set; }

		public MultiEditField( string name, params string[] tableFieldNames )
		{
			Name = name;
			TableFieldNames = tableFieldNames;
		}
	}
}
