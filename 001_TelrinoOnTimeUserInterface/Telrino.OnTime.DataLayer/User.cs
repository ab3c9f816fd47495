namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A user (a row of table Users); the application publishes the one signed in in its AppDomain
	/// under the name "CurrentUser". What the user may do is what its security role may do.
	/// </summary>
	public class User
	{
		private SecurityRolePermissions _permissions;

		public int UserId { get; set; }
		public int SecurityRoleId { get; set; }
		public string Email { get; set; }

		/// <summary>
		/// What the user has chosen in the program (the selected project, ...).
		/// </summary>
		public UserSettings Settings { get; } = new UserSettings();

		/// <summary>
		/// The permissions of the user's security role, read on first use.
		/// </summary>
		public SecurityRolePermissions Permissions
		{
			get
			{
				if( _permissions == null )
				{
					LoadPermissions();
				}
				return _permissions;
			}
		}

		internal void LoadPermissions()
		{
			_permissions = new SecurityRolePermissions( SecurityRoleId );
		}
	}
}
