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
		public string FirstName { get; set; } = string.Empty;
		public string LastName { get; set; } = string.Empty;
		public string Email { get; set; }

		/// <summary>
		/// Whether the user signs in with the Windows account (and so has no password of ours).
		/// </summary>
		public bool UseWindowsAuth { get; set; }

		/// <summary>
		/// The user's own options (column SettingsXml), saved with Users.UpdateUser.
		/// </summary>
		public UserSettings Settings { get; set; } = new UserSettings();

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

		/// <summary>
		/// The e-mails the user has read (the keys: EmailMessageId), read on first use; new ones
		/// are stored with Users.UpdateReadMessages.
		/// </summary>
		public System.Collections.Hashtable ReadMessages
		{
			get
			{
				if( _readMessages == null )
				{
					_readMessages = Users.GetReadMessages( UserId );
				}
				return _readMessages;
			}
		}
		private System.Collections.Hashtable _readMessages;

		internal void LoadPermissions()
		{
			_permissions = new SecurityRolePermissions( SecurityRoleId );
		}
	}
}
