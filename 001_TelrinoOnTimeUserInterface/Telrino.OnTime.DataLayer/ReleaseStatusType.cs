namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A status that releases of one release type can have.
	/// </summary>
	public class ReleaseStatusType
	{
		public int ReleaseStatusTypeId { get; internal set; }
		public int ReleaseTypeId { get; set; }
		public string Name { get; set; }
	}
}
