namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What happened to an item in an audit trail entry; the numbers are stored in AuditTrails.AuditType.
	/// </summary>
	public enum AuditTypes
	{
		New = 0,
		Changed = 1,
		Deleted = 2
	}
}
