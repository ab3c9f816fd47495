namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An operator of a column type ("=", "between", "within last", "in", ...) with the key of
	/// its text in the string table.
	/// </summary>
	public class FilterOperator
	{
		public int FilterOperatorId { get; set; }
		public ColumnTypes ColumnType { get; set; }
		public string Operator { get; set; }
		public string ResourceName { get; set; }
	}
}
