namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The date ranges a list can be filtered by; the audit trails control tags its menu items
	/// with these numbers.
	/// </summary>
	public enum DateRangeFilters
	{
		All = 0,
		Custom = 1,
		Today = 2,
		Yesterday = 3,
		ThisWeek = 4,
		LastWeek = 5,
		Last10Days = 6,
		Last30Days = 7,
		None = All
	}
}
