namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The fields the users of a role may edit, where the role restricts the fields of an item
	/// kind.
	/// </summary>
	public class SecurityRoleFields : SecurityRoleGrants
	{
		public SecurityRoleFields() : base( "SecurityRoleFields", "FieldId" )
		{
		}

		public void AddNewRoleField( int securityRoleId, int fieldId )
		{
			Add( securityRoleId, fieldId );
		}
	}
}
