using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The project features that stand for doing something to items of a kind, and the checks
	/// made of several features at once.
	/// </summary>
	public static class UserSecurityCache
	{
		public static SecuredProjectFeatures AddPermission( ItemTypes itemType )
		{
			return new[] { SecuredProjectFeatures.Defect_Add, SecuredProjectFeatures.Feature_Add, SecuredProjectFeatures.Task_Add, SecuredProjectFeatures.Incident_Add }[( int )itemType];
		}

		public static SecuredProjectFeatures EditPermission( ItemTypes itemType )
		{
			return new[] { SecuredProjectFeatures.DefectsModify, SecuredProjectFeatures.FeaturesModify, SecuredProjectFeatures.TasksModify, SecuredProjectFeatures.IncidentsModify }[( int )itemType];
		}

		/// <summary>
		/// Whether the user may delete the project together with all its subprojects: the user may
		/// delete each of them.
		/// </summary>
		public static bool HasDeleteProjectAndContentsAccess( User user, int projectId )
		{
			foreach( int id in new Projects().GetProjectAndSubprojectIds( projectId ) )
			{
				if( !user.Permissions.HasProjectFeatureAccess( id, SecuredProjectFeatures.DeleteProjects ) )
				{
					return false;
				}
			}
			return true;
		}
	}
}
