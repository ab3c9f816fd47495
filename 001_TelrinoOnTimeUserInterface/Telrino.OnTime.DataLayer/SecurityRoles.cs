/*
 * Stores security roles and keeps each role's grants in step with it. Copying or deleting a role
 * also copies or deletes its rows in the four grant tables that AllGrants returns. Plain reads and
 * writes share one column list and one parameter set.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The security roles, in the order of their names.
	/// </summary>
	public class SecurityRoles
	{
		/// <summary>
		/// Both SELECTs use this list, so SecurityRole's row constructor always sees the same
		/// columns.
		/// </summary>
		private const string Columns = "SecurityRoleId, RoleName, IsAdmin, UseDefectFields, UseFeatureFields, UseTaskFields";

		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM SecurityRoles ORDER BY RoleName, SecurityRoleId" );
		}

		/// <summary>
		/// The role with the id, or null when there is none.
		/// </summary>
		public SecurityRole GetBySecurityRoleId( int securityRoleId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM SecurityRoles WHERE SecurityRoleId = @id", new MySqlParameter( "@id", securityRoleId ) ) )
			{
				// An empty result gives null; otherwise the first row is handed to SecurityRole to
				// read.
				return ds.Tables[0].Rows.Count == 0 ? null : new SecurityRole( ds.Tables[0].Rows[0] );
			}
		}

		public int AddSecurityRole( SecurityRole securityRole )
		{
			securityRole.SecurityRoleId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO SecurityRoles (RoleName, IsAdmin, UseDefectFields, UseFeatureFields, UseTaskFields) VALUES (@roleName, @isAdmin, @useDefectFields, @useFeatureFields, @useTaskFields); SELECT LAST_INSERT_ID();",
				Parameters( securityRole ) ) );
			return securityRole.SecurityRoleId;
		}

		public void UpdateSecurityRole( SecurityRole securityRole )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE SecurityRoles SET RoleName = @roleName, IsAdmin = @isAdmin, UseDefectFields = @useDefectFields, UseFeatureFields = @useFeatureFields, UseTaskFields = @useTaskFields WHERE SecurityRoleId = @id",
				Parameters( securityRole ) );
		}

		/// <summary>
		/// Stores a copy of the role, named "Copy of" its name, with all its grants; returns the
		/// id of the copy.
		/// </summary>
		public int CopySecurityRole( int securityRoleId )
		{
			// AddSecurityRole reuses this object and overwrites its SecurityRoleId with the new
			// id, so the original id stays only in securityRoleId for the grant copies.
			SecurityRole copy = GetBySecurityRoleId( securityRoleId );
			copy.RoleName = "Copy of " + copy.RoleName;
			// The role row is stored before its grants, so the grant tables receive an id that
			// already exists.
			int copyId = AddSecurityRole( copy );
			foreach( SecurityRoleGrants grants in AllGrants() )
			{
				grants.Copy( securityRoleId, copyId );
			}
			return copyId;
		}

		/// <summary>
		/// Deletes the role with all its grants.
		/// </summary>
		public void Delete( int securityRoleId )
		{
			// Grants go first and the role row last, so no grant is left referring to a role that
			// is gone.
			foreach( SecurityRoleGrants grants in AllGrants() )
			{
				grants.Delete( securityRoleId );
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM SecurityRoles WHERE SecurityRoleId = @id", new MySqlParameter( "@id", securityRoleId ) );
		}

		/// <summary>
		/// Whether any user has the role.
		/// </summary>
		public bool IsRoleUsed( int securityRoleId )
		{
			// COUNT(*) always returns one row, so the scalar is never null; e.g. three users with
			// the role give true.
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM Users WHERE SecurityRoleId = @id", new MySqlParameter( "@id", securityRoleId ) ) ) > 0;
		}

		private static SecurityRoleGrants[] AllGrants()
		{
			// These are the grant kinds that copy and delete walk through; a new kind of grant
			// must be added here for roles to copy and delete it.
			return new SecurityRoleGrants[] { new SecurityRoleFeatures(), new SecurityRoleProjects(), new SecurityRoleReports(), new SecurityRoleFields() };
		}

		private static MySqlParameter[] Parameters( SecurityRole securityRole )
		{
			// @id is used by the UPDATE; the INSERT text does not refer to it.
			return new MySqlParameter[]
			{
				new MySqlParameter( "@roleName", securityRole.RoleName ),
				new MySqlParameter( "@isAdmin", securityRole.IsAdmin ),
				new MySqlParameter( "@useDefectFields", securityRole.UseDefectFields ),
				new MySqlParameter( "@useFeatureFields", securityRole.UseFeatureFields ),
				new MySqlParameter( "@useTaskFields", securityRole.UseTaskFields ),
				new MySqlParameter( "@id", securityRole.SecurityRoleId )
			};
		}
	}
}
