namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Where an audited change came from; the numbers are stored in AuditTrails.AuditSource.
	/// </summary>
	public enum AuditSources
	{
		Manual = 0,
		Auto = 1,
		Workflow = 2,
		Import = 3,
		Portal = 4,
		Email = 5,
		Web = 6
	}
}
