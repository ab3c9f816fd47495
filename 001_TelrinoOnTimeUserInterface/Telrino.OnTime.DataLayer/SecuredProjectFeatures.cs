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
		Defects_View,
		Defects_Create,
		Defects_Modify,
		Defects_Delete,
		Features_View,
		Features_Create,
		Features_Modify,
		Features_Delete,
		Features_ChangeWorkflowStep,
		Features_Archive,
		Tasks_View,
		Tasks_Create,
		Tasks_Modify,
		Tasks_Delete,
		Incidents_View,
		Incidents_Create,
		Incidents_Modify,
		Incidents_Delete,
		Notifications_View,
		Notifications_Change,
		Tasks_ChangeWorkflowStep,
	}
}
