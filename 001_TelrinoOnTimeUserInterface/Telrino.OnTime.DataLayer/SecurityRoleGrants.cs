using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The things of one kind that security roles are granted (features, projects, reports,
	/// fields), kept in one table as pairs of a role id and the id of the thing. The grant classes
	/// share their reading, adding and deleting here.
	/// </summary>
	public abstract class SecurityRoleGrants
	{
		private readonly string _table;
		private readonly string _idColumn;

		protected SecurityRoleGrants( string table, string idColumn )
		{
			_table = table;
			_idColumn = idColumn;
		}

		/// <summary>
		/// The grants of a role: SecurityRoleId and the id of each thing granted.
		/// </summary>
		public DataSet GetById( int securityRoleId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT SecurityRoleId, " + _idColumn + " FROM " + _table + " WHERE SecurityRoleId = @roleId ORDER BY " + _idColumn, new MySqlParameter( "@roleId", securityRoleId ) );
		}

		/// <summary>
		/// Revokes every grant of this kind from the role.
		/// </summary>
		public void Delete( int securityRoleId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM " + _table + " WHERE SecurityRoleId = @roleId", new MySqlParameter( "@roleId", securityRoleId ) );
		}

		protected void Add( int securityRoleId, int id )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO " + _table + " (SecurityRoleId, " + _idColumn + ") VALUES (@roleId, @id)",
				new MySqlParameter( "@roleId", securityRoleId ),
				new MySqlParameter( "@id", id ) );
		}

		internal void Copy( int fromSecurityRoleId, int toSecurityRoleId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO " + _table + " (SecurityRoleId, " + _idColumn + ") SELECT @toRoleId, " + _idColumn + " FROM " + _table + " WHERE SecurityRoleId = @fromRoleId",
				new MySqlParameter( "@fromRoleId", fromSecurityRoleId ),
				new MySqlParameter( "@toRoleId", toSecurityRoleId ) );
		}
	}
}
