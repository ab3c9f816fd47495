namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The records that fields belong to; the item kinds carry the numbers of ItemTypes.
	/// </summary>
	public enum FieldRecordTypes
	{
		None = -1,
		Defect = 0,
		Feature = 1,
		Task = 2,
		Incident = 3,
		Project = 4,
		Customer = 5,
		CustomerContact = 6,
		Emails = 7,
		Generic = 8,
		Error = 9
	}
}
