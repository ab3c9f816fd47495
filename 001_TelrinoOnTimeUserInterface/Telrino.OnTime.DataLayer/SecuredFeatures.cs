namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The global features that code checks, each the FeatureKey of its row of SecurityFeatures.
	/// </summary>
	public static class SecuredFeatures
	{
		public const string Misc_System_ManageAllUsersFilters = "Misc_System_ManageAllUsersFilters";
		public const string Administration_Views_AccessToModify = "Administration_Views_AccessToModify";
		public const string CodeRelease_Enhancement = "CodeRelease_Enhancement";
		public const string ManageUsers = "ManageUsers";
		public const string EditCustomers = "EditCustomers";
		public const string EditVersions = "EditVersions";
		public const string EditLookupValues = "EditLookupValues";
		public const string EditPicklists = "EditPicklists";
		public const string EditCustomFields = "EditCustomFields";
		public const string EditFieldTemplates = "EditFieldTemplates";
		public const string EditWorkflow = "EditWorkflow";
		public const string EditEmailTempaltes = "EditEmailTempaltes";
		public const string EditOrgSettings = "EditOrgSettings";
		public const string Import = "Import";
		public const string TreeViewCustomers = "TreeViewCustomers";
		public const string TreeViewUsers = "TreeViewUsers";
		public const string TreeViewReleases = "TreeViewReleases";
		public const string IncidentEscalation_Manage = "IncidentEscalation_Manage";
		public const string General_Modify_Customers = EditCustomers;

		// The releases tree: adding, editing and deleting releases ("Manage releases"), and its button to the release types.
		public const string ReleasesAdd = "ManageReleases";
		public const string ReleasesEdit = ReleasesAdd;
		public const string ReleasesDelete = ReleasesAdd;
		public const string AdministrationGeneralManageReleaseTypes = EditVersions;
		public const string AccessToManageCustomFields = EditCustomFields;
		public const string AccessToManageFieldLayout = EditFieldTemplates;
	}
}
