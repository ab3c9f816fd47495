namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The columns an export of the items of a kind writes, in their order (the user's choice is
	/// kept in the user's settings as GetSettings gives it); an export offers the columns of the
	/// kind's list.
	/// </summary>
	public class DefectExportSettings : DefectGridSettings
	{
	}

	public class FeatureExportSettings : FeatureGridSettings
	{
	}

	public class TaskExportSettings : TaskGridSettings
	{
	}

	public class IncidentExportSettings : IncidentGridSettings
	{
	}
}
