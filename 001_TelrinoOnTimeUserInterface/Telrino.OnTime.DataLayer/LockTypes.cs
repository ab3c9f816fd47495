namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a lock (table Locks) keeps others from editing.
	/// </summary>
	public enum LockTypes
	{
		NotificationSettings = 0,
		WikiPage = 1
	}
}
