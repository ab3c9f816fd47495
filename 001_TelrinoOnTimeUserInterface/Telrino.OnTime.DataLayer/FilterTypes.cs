namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The item kinds that filters apply to; they carry the numbers of FieldRecordTypes.
	/// </summary>
	public enum FilterTypes
	{
		Defects = 0,
		Features = 1,
		Tasks = 2,
		Incidents = 3,
		Defect = Defects, Feature = Features, Task = Tasks, Incident = Incidents
	}
}
