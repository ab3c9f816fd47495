namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The projects a role may see; a project comes with all its subprojects, and 0 stands for
	/// all projects.
	/// </summary>
	public class SecurityRoleProjects : SecurityRoleGrants
	{
		public SecurityRoleProjects() : base( "SecurityRoleProjects", "ProjectId" )
		{
		}

		public void AddNewRoleProject( int securityRoleId, int projectId )
		{
			Add( securityRoleId, projectId );
		}
	}
}
