namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The people of a task one can e-mail from its list.
	/// </summary>
	public enum TaskContacts
	{
		AssignedTo = 0,
		ReportedBy = 1,
		Customer = 2
	}
}
