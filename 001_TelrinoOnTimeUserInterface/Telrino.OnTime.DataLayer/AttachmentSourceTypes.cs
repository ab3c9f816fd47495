namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an attachment belongs to (column SourceType of table Attachments); the item kinds carry
	/// the numbers of ItemTypes, projects 5. Item stands for the item a control shows, until it is known.
	/// </summary>
	public enum AttachmentSourceTypes
	{
		Defects = 0,
		Features = 1,
		Tasks = 2,
		Incidents = 3,
		Item = 4,
		Task_Description = Tasks,
		Project = 5
	}
}
