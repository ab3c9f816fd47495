namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an attachment (table Attachments) belongs to: an item (Item, with the item kind in
	/// ItemType), an e-mail or a wiki page.
	/// </summary>
	public enum AttachmentSourceTypes
	{
		Item = 0,
		Defect = 1,
		Feature = 2,
		Task = 3,
		Incident = 4,
		Email = 5,
		WikiPage = 6,
		Task_Description = Task
	}
}
