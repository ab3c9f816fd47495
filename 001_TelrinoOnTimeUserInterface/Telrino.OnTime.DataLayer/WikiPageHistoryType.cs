namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a row of a wiki page's history (table WikiPageHistory) records.
	/// </summary>
	public enum WikiPageHistoryType
	{
		PageAdded = 0,
		PageUpdated = 1,
		PageDeleted = 2
	}
}
