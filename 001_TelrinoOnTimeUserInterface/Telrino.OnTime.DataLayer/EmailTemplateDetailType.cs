namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The event an e-mail template is sent on: an item added or edited, a change to one of its
	/// details (attachments, work logs, ...), or an alert that it is due or past due.
	/// </summary>
	public enum EmailTemplateDetailType
	{
		Added = 0,
		Edited = 1,
		Change = 2,
		Due = 3,
		PastDue = 4
	}
}
