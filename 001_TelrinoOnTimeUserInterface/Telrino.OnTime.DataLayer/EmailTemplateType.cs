namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an e-mail template is sent for: a change to an item, or an alert on an item.
	/// </summary>
	public enum EmailTemplateType
	{
		Notification = 0,
		Alert = 1
	}
}
