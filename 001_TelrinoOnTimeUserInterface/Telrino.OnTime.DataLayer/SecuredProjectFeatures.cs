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
		AddProjects,
		EditProjects,
		DeleteProjects,
		AddAttachments,
		ManageScmRepositories,
		ViewFeatureChangeSets,
		ViewTaskChangeSets,
		Defect_Add,
		Feature_Add,
		Task_Add,
		Incident_Add,
	}
}
