namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The reports a role may run.
	/// </summary>
	public class SecurityRoleReports : SecurityRoleGrants
	{
		public SecurityRoleReports() : base( "SecurityRoleReports", "ReportId" )
		{
		}

		public void AddNewRoleReport( int securityRoleId, int reportId )
		{
			Add( securityRoleId, reportId );
		}
	}
}
