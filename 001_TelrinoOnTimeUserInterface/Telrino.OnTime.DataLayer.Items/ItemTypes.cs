namespace Telrino.OnTime.DataLayer.Items
{
	/// <summary>
	/// The kinds of items; the numbers are stored in the database and match the record types
	/// (CustomRecordTypes, FieldRecordTypes) of the same item kind.
	/// </summary>
	public enum ItemTypes
	{
		Defect = 0,
		Feature = 1,
		Task = 2,
		Incident = 3
	}
}
