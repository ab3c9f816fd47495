/*
 * Maps each item kind to the project feature that permits adding, viewing, editing or deleting its
 * items, through Pick choosing one of four features by kind. Attachments, work logs and source
 * control reuse the edit feature. HasDeleteProjectAndContentsAccess takes the ids Projects gives
 * for a project and checks each against the user's role permissions.
 */
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The project features that permit each action on the items of a kind, and the checks made of
	/// several features at once.
	/// </summary>
	public static class UserSecurityCache
	{
		/// <summary>
		/// Any kind other than Defect, Feature or Task, including values outside the enum, gets the
		/// incident feature; for example, ItemTypes.Task returns the task argument.
		/// </summary>
		private static SecuredProjectFeatures Pick( ItemTypes itemType, SecuredProjectFeatures defect, SecuredProjectFeatures feature, SecuredProjectFeatures task, SecuredProjectFeatures incident )
		{
			switch( itemType )
			{
				case ItemTypes.Defect: return defect;
				case ItemTypes.Feature: return feature;
				case ItemTypes.Task: return task;
				default: return incident;
			}
		}

		public static SecuredProjectFeatures AddPermission( ItemTypes itemType ) { return Pick( itemType, SecuredProjectFeatures.Defects_Create, SecuredProjectFeatures.Features_Create, SecuredProjectFeatures.Tasks_Create, SecuredProjectFeatures.Incidents_Create ); }
		public static SecuredProjectFeatures ViewPermission( ItemTypes itemType ) { return Pick( itemType, SecuredProjectFeatures.DefectsView, SecuredProjectFeatures.FeaturesView, SecuredProjectFeatures.TasksView, SecuredProjectFeatures.IncidentsView ); }
		public static SecuredProjectFeatures EditPermission( ItemTypes itemType ) { return Pick( itemType, SecuredProjectFeatures.DefectsModify, SecuredProjectFeatures.FeaturesModify, SecuredProjectFeatures.TasksModify, SecuredProjectFeatures.IncidentsModify ); }
		public static SecuredProjectFeatures DeletePermission( ItemTypes itemType ) { return Pick( itemType, SecuredProjectFeatures.Defects_Delete, SecuredProjectFeatures.Features_Delete, SecuredProjectFeatures.Tasks_Delete, SecuredProjectFeatures.Incidents_Delete ); }
		/// <summary>
		/// These three need the same feature as editing the item, so changing EditPermission
		/// changes them too.
		/// </summary>
		public static SecuredProjectFeatures AddAttachmentPermission( ItemTypes itemType ) { return EditPermission( itemType ); }
		public static SecuredProjectFeatures AddWorklogPermission( ItemTypes itemType ) { return EditPermission( itemType ); }
		public static SecuredProjectFeatures UseSCMPermission( ItemTypes itemType ) { return EditPermission( itemType ); }

		/// <summary>
		/// Whether the user may delete the project together with all its subprojects: the user may
		/// delete each of them.
		/// </summary>
		public static bool HasDeleteProjectAndContentsAccess( User user, int projectId )
		{
			// An empty id list returns true; otherwise each id needs project access and the
			// DeleteProjects feature, which an administrator role always passes.
			foreach( int id in new Projects().GetProjectAndSubprojectIds( projectId ) )
			{
				if( !user.Permissions.HasProjectFeatureAccess( id, SecuredProjectFeatures.DeleteProjects ) )
				{
					// Stops at the first project the user may not delete, leaving the rest
					// unchecked.
					return false;
				}
			}
			return true;
		}
	}
}
