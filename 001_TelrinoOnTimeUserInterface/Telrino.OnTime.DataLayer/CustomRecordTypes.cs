namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The records that custom fields belong to. Defect, Feature and Task are also the tab
	/// indexes of the custom fields dialog.
	/// </summary>
	public enum CustomRecordTypes
	{
		Defect = 0,
		Feature = 1,
		Task = 2,
		Incident = 3,
		Project = 4,
		ProjectField = 5,
		Customers = 6
	}
}
