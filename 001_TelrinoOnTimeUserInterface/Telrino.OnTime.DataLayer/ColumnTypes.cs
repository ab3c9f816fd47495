namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kinds of value a filterable column holds, each with its own operators and editor.
	/// </summary>
	public enum ColumnTypes
	{
		Text = 0,
		Int = 1,
		Decimal = 2,
		DateTime = 3,
		Boolean = 4,
		List = 5,
		MultiList = 6,
		Hierarchy = 7
	}
}
