namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a file (table Attachments) is attached to.
	/// </summary>
	public enum AttachmentSourceTypes
	{
		Project = 0
	}
}
