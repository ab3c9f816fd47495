namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an e-mail notification is about: an item of each kind (the numbers of ItemTypes) or
	/// a wiki page.
	/// </summary>
	public enum NotificationItemType
	{
		DEFECTS = 0,
		FEATURES = 1,
		TASKS = 2,
		INCIDENTS = 3,
		WIKI = 4
	}
}
