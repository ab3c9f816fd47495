namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What an attachment belongs to (column SourceType of table Attachments); the item kinds carry
	/// the numbers of ItemTypes.
	/// </summary>
	public enum AttachmentSourceTypes
	{
		Defects = 0,
		Features = 1,
		Tasks = 2,
		Incidents = 3
	}
}
