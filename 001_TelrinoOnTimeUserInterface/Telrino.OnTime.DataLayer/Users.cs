using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Users
	{
		/// <summary>
		/// The user with the id, or null when there is none; with loadPermissions its role's
		/// permissions are read at once, else on their first use.
		/// </summary>
		public User GetByUserId( int userId, bool loadPermissions )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT UserId, SecurityRoleId, Email FROM Users WHERE UserId = @id", new MySqlParameter( "@id", userId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				User user = new User();
				user.UserId = ( int )ds.Tables[0].Rows[0]["UserId"];
				user.SecurityRoleId = ( int )ds.Tables[0].Rows[0]["SecurityRoleId"];
				user.Email = ( string )ds.Tables[0].Rows[0]["Email"];
				if( loadPermissions )
				{
					user.LoadPermissions();
				}
				return user;
			}
		}
	}
}
