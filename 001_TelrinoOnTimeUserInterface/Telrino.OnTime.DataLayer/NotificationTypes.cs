namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The notification lists: Global is the list of who is told of every change (item id 0).
	/// </summary>
	public enum NotificationTypes
	{
		Global = 0
	}
}
