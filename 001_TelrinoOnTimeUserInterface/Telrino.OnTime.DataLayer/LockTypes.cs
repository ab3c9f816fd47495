namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a lock (table Locks) keeps others from editing.
	/// </summary>
	public enum LockTypes
	{
		NotificationSettings = 0,
		WikiPage = 1,
		Defect = 2,
		Feature = 3,
		Task = 4,
		Incident = 5
	}
}
