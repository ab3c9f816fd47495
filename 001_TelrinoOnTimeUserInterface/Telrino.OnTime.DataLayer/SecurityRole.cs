using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A security role: its name, whether it is an administrator role (which may do everything,
	/// whatever is stored for it), and for each item kind whether it restricts the fields its
	/// users may edit to the fields stored for it (SecurityRoleFields).
	/// </summary>
	public class SecurityRole
	{
		public string RoleName = string.Empty;

		public int SecurityRoleId { get; set; }
		public bool IsAdmin { get; set; }
		public bool UseDefectFields { get; set; }
		public bool UseFeatureFields { get; set; }
		public bool UseTaskFields { get; set; }

		public SecurityRole()
		{
		}

		internal SecurityRole( DataRow row )
		{
			SecurityRoleId = ( int )row["SecurityRoleId"];
			RoleName = ( string )row["RoleName"];
			IsAdmin = ( bool )row["IsAdmin"];
			UseDefectFields = ( bool )row["UseDefectFields"];
			UseFeatureFields = ( bool )row["UseFeatureFields"];
			UseTaskFields = ( bool )row["UseTaskFields"];
		}
	}
}
