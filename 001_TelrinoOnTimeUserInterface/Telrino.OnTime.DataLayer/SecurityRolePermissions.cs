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
		private readonly int _securityRoleId;
		private bool _isAdmin;
		private SecurityRole _role;
		private readonly HashSet<int> _fieldIds = new HashSet<int>();
		private readonly HashSet<int> _projectIds = new HashSet<int>();
		private readonly HashSet<string> _featureKeys = new HashSet<string>();

		public SecurityRolePermissions( int securityRoleId )
		{
			_securityRoleId = securityRoleId;
			Load( securityRoleId );
		}

		private void Load( int securityRoleId )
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
		/// Whether the role may open the management console: it may use one of its screens.
		/// </summary>
		public bool HasManagementAccess()
		{
			foreach( string key in new[] { SecuredFeatures.ManageUsers, SecuredFeatures.EditCustomers, SecuredFeatures.EditVersions, SecuredFeatures.EditLookupValues, SecuredFeatures.EditPicklists, SecuredFeatures.EditCustomFields, SecuredFeatures.EditFieldTemplates, SecuredFeatures.EditWorkflow, SecuredFeatures.EditEmailTempaltes, SecuredFeatures.EditOrgSettings, SecuredFeatures.Import } )
			{
				if( HasFeatureAccess( key ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether the role may see a main tab: roles hold no right per main tab, so every role
		/// sees every tab the system options show.
		/// </summary>
		public bool HasMainTabAccess( MainTabs tab )
		{
			return tab != MainTabs.Dashboard && tab != MainTabs.PlanningBoard;
		}

		/// <summary>
		/// Whether the role may see a tree tab: the projects tree is everyone's, the customers,
		/// users and releases trees need their feature; the main window has no other tree tab.
		/// </summary>
		public bool HasTreeViewTabAccess( UserSettings.TreeViewTabs tab )
		{
			switch( tab )
			{
				case UserSettings.TreeViewTabs.Projects:
					return true;
				case UserSettings.TreeViewTabs.Customers:
					return HasFeatureAccess( SecuredFeatures.TreeViewCustomers );
				case UserSettings.TreeViewTabs.Users:
					return HasFeatureAccess( SecuredFeatures.TreeViewUsers );
				case UserSettings.TreeViewTabs.Releases:
					return HasFeatureAccess( SecuredFeatures.TreeViewReleases );
				default:
					return false;
			}
		}

		private HashSet<int> _reportIds;
		private HashSet<string> _reportClasses;

		/// <summary>
		/// Whether the role may run the report: an administrator role runs every report, another
		/// role those granted to it.
		/// </summary>
		public bool HasReportAccess( int reportId )
		{
			return _isAdmin || LoadReports().Contains( reportId );
		}

		/// <summary>
		/// Whether the role may run the built-in report of the class (Reports.ReportClass).
		/// </summary>
		public bool HasReportAccess( string reportClass )
		{
			LoadReports();
			return _isAdmin || _reportClasses.Contains( reportClass );
		}

		private HashSet<int> LoadReports()
		{
			if( _reportIds == null )
			{
				_reportIds = new HashSet<int>();
				_reportClasses = new HashSet<string>();
				using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
					"SELECT r.ReportId, r.ReportClass FROM Reports r JOIN SecurityRoleReports rr ON rr.ReportId = r.ReportId WHERE rr.SecurityRoleId = @roleId",
					new MySqlParameter( "@roleId", _role == null ? -1 : _role.SecurityRoleId ) ) )
				{
					foreach( DataRow row in ds.Tables[0].Rows )
					{
						_reportIds.Add( ( int )row["ReportId"] );
						_reportClasses.Add( ( string )row["ReportClass"] );
					}
				}
			}
			return _reportIds;
		}

		/// <summary>
		/// Reads the role's permissions again.
		/// </summary>
		public void ResetCache()
		{
			_fieldIds.Clear();
			_projectIds.Clear();
			_featureKeys.Clear();
			_reportIds = null;
			Load( _securityRoleId );
		}

		/// <summary>
		/// Whether the role may edit the field: it is among the role's fields, or the role does not
		/// restrict the fields of the field's item kind.
		/// </summary>
		public bool HasFieldAccess( int fieldId )
		{
			if( _isAdmin || _role == null || _fieldIds.Contains( fieldId ) )
			{
				return true;
			}
			object recordType = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT RecordType FROM Fields WHERE FieldId = @id", new MySqlParameter( "@id", fieldId ) );
			ItemTypes itemType = recordType == null ? ItemTypes.Incident : ( ItemTypes )( int )recordType;
			return !( itemType == ItemTypes.Defect && _role.UseDefectFields || itemType == ItemTypes.Feature && _role.UseFeatureFields || itemType == ItemTypes.Task && _role.UseTaskFields );
		}
	}
}
