namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The project features that code checks, each named as the FeatureKey of its row of
	/// SecurityFeatures (IsProjectFeature = 1).
	/// </summary>
	public enum SecuredProjectFeatures
	{
		WikiPages_AddUpdate,
		WikiPages_HistoryRevert,
		WikiPages_CommentView,
		CommentRequiredViewChange,
		ArchiveData,
		DefectsView,
		DefectsModify,
		DefectsEditInWorkflow,
		DefectsEmails,
		DefectsSendEmail,
		FeaturesView,
		FeaturesModify,
		FeaturesEditInWorkflow,
		FeaturesEmails,
		FeaturesSendEmail,
		TasksView,
		TasksModify,
		TasksEditInWorkflow,
		TasksEmails,
		TasksSendEmail,
		IncidentsView,
		IncidentsModify,
		IncidentsEditInWorkflow,
		IncidentsEmails,
		IncidentsSendEmail,
		Defects_Create,
		Defects_Delete,
		Features_Create,
		Features_Delete,
		Features_Archive,
		Tasks_Create,
		Tasks_Delete,
		Incidents_Create,
		Incidents_Delete,
		Notifications_View,
		Notifications_Change,
	}
}
