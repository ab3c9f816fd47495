namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The features (global and project privileges) a role is granted.
	/// </summary>
	public class SecurityRoleFeatures : SecurityRoleGrants
	{
		public SecurityRoleFeatures() : base( "SecurityRoleFeatures", "SecurityFeatureId" )
		{
		}

		public void AddNewRoleFeature( int securityRoleId, int securityFeatureId )
		{
			Add( securityRoleId, securityFeatureId );
		}
	}
}
