/*
 * Maps the rights the code checks to the FeatureKey strings stored in SecurityFeatures. Many
 * constants are aliases of another constant rather than keys of their own, so one stored grant
 * answers several checks. Changing the string of a base key moves all its aliases with it.
 */
namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The global features that code checks, each the FeatureKey of its row of SecurityFeatures.
	/// </summary>
	public static class SecuredFeatures
	{
		/// <summary>
		/// The value, not the constant's name, is what must equal the FeatureKey of the row.
		/// </summary>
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
		public const string Features_Copy = "Features_Copy";
		public const string Features_ExportGrid = "Features_ExportGrid";
		public const string Links_View = "Links_View";
		/// <summary>
		/// Same key as EditCustomers, as are Contact_Manage and
		/// Administration_CustomerPortal_ManageAccounts below, so one grant covers all four.
		/// </summary>
		public const string General_Modify_Customers = EditCustomers;

		// The releases tree: adding, editing and deleting releases ("Manage releases"), and its button to the release types.
		public const string ReleasesAdd = "ManageReleases";
		/// <summary>
		/// Adding, editing and deleting releases all resolve to "ManageReleases", so they cannot be
		/// granted apart.
		/// </summary>
		public const string ReleasesEdit = ReleasesAdd;
		public const string ReleasesDelete = ReleasesAdd;
		/// <summary>
		/// Managing release types is checked under the versions right, "EditVersions", like
		/// ReleaseType_Manage below.
		/// </summary>
		public const string AdministrationGeneralManageReleaseTypes = EditVersions;
		public const string Defects_Copy = "Defects_Copy";
		public const string Defects_ExportGrid = "Defects_ExportGrid";
		public const string Incidents_Copy = "Incidents_Copy";
		public const string Incidents_ExportGrid = "Incidents_ExportGrid";

		// The main window's menus: rights above under the names it checks them by, and the rights
		// to change the database, to open the dashboards and the planning board and to duplicate
		// or copy items.
		public const string Database_Manage = "Database_Manage";
		/// <summary>
		/// Changing the database and managing it share "Database_Manage".
		/// </summary>
		public const string Feature_ChangeDatabase = Database_Manage;
		public const string ReleaseType_Manage = EditVersions;
		public const string ListType_Manage = EditLookupValues;
		public const string FieldTemplate_Manage = EditFieldTemplates;
		public const string Contact_Manage = EditCustomers;
		public const string EmailNotificationTemplate_Manage = EditEmailTempaltes;
		public const string CustomField_Manage = EditCustomFields;
		public const string ItemWorkflow_Manage = EditWorkflow;
		public const string PickList_Manage = EditPicklists;
		public const string Administration_CustomerPortal_ConfigurePortal = EditOrgSettings;
		public const string Administration_CustomerPortal_ManageAccounts = EditCustomers;
		/// <summary>
		/// Exporting defects from the menu needs the same right as exporting their grid.
		/// </summary>
		public const string Defects_Export = Defects_ExportGrid;
		public const string Defects_Import = Import;
		public const string TaskImport = Import;
		/// <summary>
		/// This refers to a constant declared further down; const order does not matter in C#, so
		/// the value is "Tasks_ExportGrid".
		/// </summary>
		public const string TaskExport = Task_ExportDataViewer;
		public const string DashboardView = "DashboardView";
		public const string UserDashboardView = "UserDashboardView";
		public const string UserDashboard = UserDashboardView;
		public const string PlanningBoardView = "PlanningBoardView";
		public const string ItemDuplicate = "ItemDuplicate";
		/// <summary>
		/// Item shortcuts use the duplicate right, "ItemDuplicate".
		/// </summary>
		public const string ItemShortcuts = ItemDuplicate;

		/// <summary>
		/// The value is "Tasks_Copy", plural, though the constant's name says Task.
		/// </summary>
		public const string Task_CanCopyAndMoveOnTimeItem = "Tasks_Copy";
		public const string Task_ExportDataViewer = "Tasks_ExportGrid";
		/// <summary>
		/// Both field-layout checks reuse the edit rights, "EditCustomFields" and
		/// "EditFieldTemplates".
		/// </summary>
		public const string AccessToManageCustomFields = EditCustomFields;
		public const string AccessToManageFieldLayout = EditFieldTemplates;
	}
}
