namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an attachment belongs to (column SourceType of table Attachments); the item kinds carry
	/// the numbers of ItemTypes, projects the number after them.
	/// </summary>
	public enum AttachmentSourceTypes
	{
		Defects = 0,
		Features = 1,
		Tasks = 2,
		Incidents = 3,
		Project = 4
	}
}
