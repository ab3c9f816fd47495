using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a security role may reach, read once: the features it is granted, and the projects.
	/// An administrator role has every feature and reaches every project;
	/// another role reaches the projects stored for it with all their subprojects, and every
	/// project when 0 (all projects) is stored.
	/// </summary>
	public class SecurityRolePermissions
	{
		private readonly bool _isAdmin;
		private readonly SecurityRole _role;
		private readonly HashSet<int> _fieldIds = new HashSet<int>();
		private readonly HashSet<int> _projectIds = new HashSet<int>();
		private readonly HashSet<string> _featureKeys = new HashSet<string>();

		public SecurityRolePermissions( int securityRoleId )
		{
			SecurityRole role = new SecurityRoles().GetBySecurityRoleId( securityRoleId );
			_role = role;
			_isAdmin = role != null && role.IsAdmin;
			// A project's Path holds the ids of all its parents, so a stored parent shows in it.
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT ProjectId FROM SecurityRoleProjects WHERE SecurityRoleId = @roleId AND ProjectId = 0 UNION SELECT p.ProjectId FROM Projects p JOIN SecurityRoleProjects rp ON rp.SecurityRoleId = @roleId AND (rp.ProjectId IN (0, p.ProjectId) OR p.Path LIKE CONCAT('%|', rp.ProjectId, '|%'))",
				new MySqlParameter( "@roleId", securityRoleId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_projectIds.Add( ( int )row["ProjectId"] );
				}
			}
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT f.FeatureKey FROM SecurityFeatures f JOIN SecurityRoleFeatures rf ON rf.SecurityFeatureId = f.SecurityFeatureId WHERE rf.SecurityRoleId = @roleId AND f.FeatureKey IS NOT NULL",
				new MySqlParameter( "@roleId", securityRoleId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_featureKeys.Add( ( string )row["FeatureKey"] );
				}
			}
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldId FROM SecurityRoleFields WHERE SecurityRoleId = @roleId",
				new MySqlParameter( "@roleId", securityRoleId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_fieldIds.Add( ( int )row["FieldId"] );
				}
			}
		}

		public bool IsAdmin()
		{
			return _isAdmin;
		}

		/// <summary>
		/// Whether the role may add, change and delete users.
		/// </summary>
		public bool HasManageUsersAccess()
		{
			return HasFeatureAccess( SecuredFeatures.ManageUsers );
		}

		/// <summary>
		/// Whether the role is granted the feature (one of SecuredFeatures).
		/// </summary>
		public bool HasFeatureAccess( string featureKey )
		{
			return _isAdmin || _featureKeys.Contains( featureKey );
		}

		/// <summary>
		/// Whether the role may edit the columns of items of the kind (fieldInfo: the kind's Fields
		/// rows); a role that does not restrict the kind's fields may edit them all.
		/// </summary>
		public bool HasMultiEditFieldAccess( ItemTypes itemType, string[] tableFieldNames, string name, DataSet fieldInfo )
		{
			bool restricted = _role != null && ( itemType == ItemTypes.Defect && _role.UseDefectFields || itemType == ItemTypes.Feature && _role.UseFeatureFields || itemType == ItemTypes.Task && _role.UseTaskFields );
			if( _isAdmin || !restricted )
			{
				return true;
			}
			foreach( string tableFieldName in tableFieldNames )
			{
				DataRow[] rows = fieldInfo.Tables[0].Select( "TableFieldName = '" + tableFieldName.Replace( "'", "''" ) + "'" );
				if( rows.Length == 0 || !_fieldIds.Contains( ( int )rows[0]["FieldId"] ) )
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Whether the role may see the project (0: all projects).
		/// </summary>
		public bool HasProjectAccess( int projectId )
		{
			return _isAdmin || _projectIds.Contains( projectId );
		}

		/// <summary>
		/// Whether the role may use the project feature in the project: it sees the project and
		/// is granted the feature (its FeatureKey is the feature's name).
		/// </summary>
		public bool HasProjectFeatureAccess( int projectId, SecuredProjectFeatures feature )
		{
			return HasProjectAccess( projectId ) && HasFeatureAccess( feature.ToString() );
		}

		/// <summary>
		/// Reads the projects, features and fields of the role again.
		/// </summary>
		public void ResetCache()
		{
			SecurityRolePermissions fresh = new SecurityRolePermissions( _role != null ? _role.SecurityRoleId : 0 );
			_projectIds.Clear();
			_projectIds.UnionWith( fresh._projectIds );
			_featureKeys.Clear();
			_featureKeys.UnionWith( fresh._featureKeys );
			_fieldIds.Clear();
			_fieldIds.UnionWith( fresh._fieldIds );
		}

		/// <summary>
		/// Whether the role may edit the field: it is granted it, or does not restrict the fields
		/// of the field's item kind.
		/// </summary>
		public bool HasFieldAccess( int fieldId )
		{
			object recordType = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT RecordType FROM Fields WHERE FieldId = @id", new MySqlParameter( "@id", fieldId ) );
			bool restricted = _role != null && recordType != null && ( ( int )recordType == ( int )ItemTypes.Defect && _role.UseDefectFields || ( int )recordType == ( int )ItemTypes.Feature && _role.UseFeatureFields || ( int )recordType == ( int )ItemTypes.Task && _role.UseTaskFields );
			return _isAdmin || !restricted || _fieldIds.Contains( fieldId );
		}
	}
}
