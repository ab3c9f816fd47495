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
		Defect_Edit,
		Feature_Edit,
		Task_Edit,
		Incident_Edit,
	}
}
