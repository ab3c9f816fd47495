using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A user's own options, kept as XML in the user's row of table Users (column SettingsXml).
	/// </summary>
	[Serializable]
	public class UserSettings
	{
		public bool InactiveProjectsVisible { get; set; }
		public bool SubprojectItemsVisible { get; set; }

		/// <summary>
		/// Whether the trees beside the projects tree show only what belongs to the selected project.
		/// </summary>
		public bool FilterByProjectSelection { get; set; }
		public bool InactiveReleasesVisible { get; set; }
		public bool SubreleaseItemsVisible { get; set; }
		public bool PrintHtmlDetails { get; set; }
		public bool ExportHtmlDetails { get; set; }
		public bool SaveSearchSettingsOnExit { get; set; } = true;
		public bool ShowHistoryInDescendingOrder { get; set; }
		public bool ShowCommentsInDescendingOrder { get; set; }
		public DoubleClickAction DoubleClickAction { get; set; }

		/// <summary>
		/// The e-mail signature (HTML) and the culture name the client runs in ("" for the default).
		/// </summary>
		public string EmailSignature { get; set; } = string.Empty;
		public string CultureInfo { get; set; } = string.Empty;

		public AppearanceSettings AppearanceSettings { get; set; } = new AppearanceSettings();

		/// <summary>
		/// What the user has selected in the main window.
		/// </summary>
		public UserViewSettings UserView { get; set; } = new UserViewSettings();
		public WindowSettings WindowSettings { get; set; } = new WindowSettings();

		/// <summary>
		/// The main tab shown, and whether lists show archived entries.
		/// </summary>
		public MainTabs SelectedMainTab { get; set; }

		/// <summary>
		/// Whether the management console opens when the user starts the program, and the screens
		/// (by key, e.g. "managementconsole") whose tool tips the user turned off.
		/// </summary>
		public bool ShowManagementConsoleOnStartup { get; set; } = true;
		public List<string> FormsNotShowingHelp { get; set; } = new List<string>();
		public bool IncludeArchived { get; set; }

		/// <summary>
		/// The audit trails list: its filters, the field it groups by ("" for none) and its sort
		/// (a field name, " DESC" after it for descending).
		/// </summary>
		public AuditTrailsFilterSettings AuditTrailsFilterSettings { get; set; } = new AuditTrailsFilterSettings();
		public string AuditTrailsGroupByField { get; set; } = string.Empty;
		public string[] AuditTrailsSortStrings { get; set; } = { "AuditDateTime DESC" };

		/// <summary>
		/// The bulk-edit fields the user turned off, per item kind; every other field is offered.
		/// </summary>
		public List<HiddenMultiEditField> HiddenMultiEditFields { get; set; } = new List<HiddenMultiEditField>();

		public HiddenMultiEditField GetHiddenMultiEditField( ItemTypes itemType, string name )
		{
			return HiddenMultiEditFields.Find( f => f.ItemType == ( int )itemType && f.Name == name );
		}

		public void SetHiddenMultiEditField( ItemTypes itemType, string name )
		{
			if( GetHiddenMultiEditField( itemType, name ) == null )
			{
				HiddenMultiEditFields.Add( new HiddenMultiEditField { ItemType = ( int )itemType, Name = name } );
			}
		}

		public void RemoveHiddenMultiEditField( ItemTypes itemType, string name )
		{
			HiddenMultiEditFields.RemoveAll( f => f.ItemType == ( int )itemType && f.Name == name );
		}

		/// <summary>
		/// The main tabs the user shows, in their order on the tab strip, with the icons and the
		/// titles of the tabs shown; whether the mini dashboard is shown under the trees.
		/// </summary>
		public List<MainTabs> VisibleMainTabs { get; set; } = new List<MainTabs>();
		public bool ShowMainTabsIcon { get; set; } = true;
		public bool ShowMainTabsText { get; set; } = true;
		public bool MiniDashboardVisible { get; set; }
		public bool ShowWelcomeScreen { get; set; } = true;
		public UserDashboardSettings UserDashboardSettings { get; set; } = new UserDashboardSettings();
		public PlanningBoardSettings PlanningBoardSettings { get; set; } = new PlanningBoardSettings();

		/// <summary>
		/// The columns an export of each item kind writes, as its export settings' GetSettings gives them.
		/// </summary>
		public string DefectsExportSettings { get; set; }
		public string FeaturesExportSettings { get; set; }
		public string TasksExportSettings { get; set; }
		public string IncidentsExportSettings { get; set; }
		/// The e-mails list: its filters, the field it groups by ("" for none), the search (the
		/// text, and the field searched) and the details tab shown.
		/// </summary>
		public EmailsFilter EmailsFilterSettings { get; set; } = new EmailsFilter();
		public string EmailsGroupByField { get; set; } = string.Empty;
		public string EmailsSearchString { get; set; } = string.Empty;
		public string EmailsSearchField { get; set; } = string.Empty;
		public int EmailsDetailsTabIndex { get; set; }

		/// <summary>
		/// The order of the releases tree (Name, StartDate or DueDate, " DESC" after it for
		/// descending) and the dates its nodes show after the names.
		/// </summary>
		public string ReleasesSortString { get; set; } = "Name";
		public DatesShownOnTreeFlags DateOnReleaseTree { get; set; }

		/// <summary>
		/// The dates the projects tree shows after each project's name.
		/// </summary>
		public DatesShownOnTreeFlags DateOnProjectTree { get; set; }

		[Flags]
		public enum DatesShownOnTreeFlags
		{
			None = 0,
			StartDate = 1,
			DueDate = 2
		}

		public string Serialize()
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( UserSettings ) ).Serialize( writer, this );
			return writer.ToString();
		}

		/// <summary>
		/// The settings the XML holds; the defaults when none are stored yet.
		/// </summary>
		public static UserSettings Deserialize( string xml )
		{
			if( string.IsNullOrEmpty( xml ) )
			{
				return new UserSettings();
			}
			using( StringReader reader = new StringReader( xml ) )
			{
				return ( UserSettings )new XmlSerializer( typeof( UserSettings ) ).Deserialize( reader );
			}
		}

		public class UserViewSettings
		{
			/// <summary>
			/// The project selected in the projects tree (-1: none).
			/// </summary>
			public int SelectedProjectId { get; set; } = -1;

			/// <summary>
			/// Whether the project was selected among the favourites rather than in the tree.
			/// </summary>
			public bool SelectedProjectIsFavorite { get; set; }

			/// <summary>
			/// The tab of the tree beside the lists, and the customer selected there (0: all).
			/// </summary>
			public TreeViewTabs SelectedTreeViewTab { get; set; }
			public int SelectedCustomerId { get; set; }

			/// <summary>
			/// The tree tabs the user shows, in their order on the tab strip.
			/// </summary>
			public List<TreeViewTabs> VisibleTreeViewTabs { get; set; } = new List<TreeViewTabs>();
			/// The customers tree: the contact selected (0: none), the search (value, field by
			/// column name or "[ALL]", and its record type), whether matching customers show all
			/// their contacts, and the page shown with its size.
			/// </summary>
			public int SelectedCustomerContactId { get; set; }
			public string CustomersTreeSearchValue { get; set; } = string.Empty;
			public string CustomersTreeSearchFieldString { get; set; } = "[ALL]";
			public FieldRecordTypes CustomersTreeSearchFieldType { get; set; } = FieldRecordTypes.None;
			public bool CustomersTreeShowAllContactsForMatchingCustomers { get; set; }
			public int CustomersTreePageNumber { get; set; } = 1;
			public int CustomersTreePageSize { get; set; } = 25;

			/// <summary>
			/// The release selected in the releases tree (0: all releases), and the releases collapsed there.
			/// </summary>
			public int SelectedReleaseId { get; set; }
			public List<int> ReleasesTreeCollapsedReleases { get; set; } = new List<int>();

			/// <summary>
			/// The users tree: the user selected (0: none) and the text its users' names or
			/// e-mail addresses must hold (empty: all users).
			/// </summary>
			public int SelectedUserId { get; set; }
			public string UsersTreeFilter { get; set; } = string.Empty;

			/// <summary>
			/// The projects whose nodes the user collapsed in the projects tree.
			/// </summary>
			public List<int> ProjectsTreeCollapsedProjects { get; set; } = new List<int>();

			public UserViewSettings Copy()
			{
				return ( UserViewSettings )MemberwiseClone();
			}
		}

		/// <summary>
		/// The tabs of the tree beside the lists; the main window's tree tabs are the first four,
		/// in this order (it indexes its trees by them).
		/// </summary>
		public enum TreeViewTabs
		{
			Projects = 0,
			Customers = 1,
			Users = 2,
			Releases = 3,
			ItemLists = 4,
			CustomViews = 5,
			PublicFolders = 6,
			PrivateFolders = 7,
			Release = Releases,
			WorkGroups = ItemLists,
			ReleaseMasterView = Releases,
			CustomerMasterView = Customers,
			UserMasterView = Users
		}
		/// <summary>
		/// The view of each item kind's list; the field the lists group by when grouping by votes
		/// is to be dropped; the sort of the releases tree.
		/// </summary>
		public ViewData DefectsView { get; set; } = new ViewData();
		public ViewData FeaturesView { get; set; } = new ViewData();
		public ViewData TasksView { get; set; } = new ViewData();
		public ViewData IncidentsView { get; set; } = new ViewData();
		public string GroupField { get; set; } = string.Empty;
		public bool TasksShowCompleted { get; set; }

		public ViewData GetItemView( ItemTypes itemType )
		{
			switch( itemType )
			{
				case ItemTypes.Defect:
					return DefectsView;
				case ItemTypes.Feature:
					return FeaturesView;
				case ItemTypes.Task:
					return TasksView;
				default:
					return IncidentsView;
			}
		}

		/// <summary>
		/// The work logs list: its filters, the field it groups by ("" for none) and its sort.
		/// </summary>
		public WorkLogsFilterSettings WorkLogsFilterSettings { get; set; } = new WorkLogsFilterSettings();
		public string WorkLogsGroupByField { get; set; } = string.Empty;
		public string[] WorkLogsSortStrings { get; set; } = { "WorkDateTime DESC" };
	}

	/// <summary>
	/// The filters of the audit trails list; each Use flag turns its filter on. The project filters
	/// are kept for the main window.
	/// </summary>
	[Serializable]
	public class AuditTrailsFilterSettings
	{
		public string DefectProjectFilter { get; set; }
		public string FeatureProjectFilter { get; set; }
		public string TaskProjectFilter { get; set; }
		public string IncidentProjectFilter { get; set; }
		public bool UseItemType { get; set; }
		public ItemTypes ItemType { get; set; }
		public bool UseAuditType { get; set; }
		public AuditTypes AuditType { get; set; }
		public bool UseAuditSource { get; set; }
		public AuditSources AuditSource { get; set; }
		public bool UseUserId { get; set; }
		public int UserId { get; set; }
		public DateRangeSettings AuditDateRange { get; set; } = new DateRangeSettings();
	}

	/// <summary>
	/// A date range filter: the range chosen and the bounds in use.
	/// </summary>
	[Serializable]
	public class DateRangeSettings
	{
		public DateRangeFilters DateRange { get; set; }
		public bool UseFromDate { get; set; }
		public DateTime FromDate { get; set; }
		public bool UseToDate { get; set; }
		public DateTime ToDate { get; set; }

		/// <summary>
		/// Sets the bounds of the range as of the day given: none for All, the chosen ones for
		/// Custom; weeks start on Sunday and end 1 ms before the next one.
		/// </summary>
		public void SetBounds( DateTime today )
		{
			if( DateRange == DateRangeFilters.Custom )
			{
				return;
			}
			UseFromDate = DateRange != DateRangeFilters.All;
			UseToDate = DateRange == DateRangeFilters.Yesterday || DateRange == DateRangeFilters.ThisWeek || DateRange == DateRangeFilters.LastWeek;
			DateTime sunday = today.AddDays( -( int )today.DayOfWeek );
			switch( DateRange )
			{
				case DateRangeFilters.Today:
					FromDate = today;
					break;
				case DateRangeFilters.Yesterday:
					FromDate = today.AddDays( -1 );
					ToDate = today.AddMilliseconds( -1 );
					break;
				case DateRangeFilters.ThisWeek:
				case DateRangeFilters.LastWeek:
					FromDate = DateRange == DateRangeFilters.ThisWeek ? sunday : sunday.AddDays( -7 );
					ToDate = FromDate.AddDays( 7 ).AddMilliseconds( -1 );
					break;
				case DateRangeFilters.Last10Days:
					FromDate = today.AddDays( -10 );
					break;
				case DateRangeFilters.Last30Days:
					FromDate = today.AddDays( -30 );
					break;
			}
		}
	}

	/// <summary>
	/// The fonts of the project tree and the item lists, as Utils.FontToString writes them
	/// ("" for the default font).
	/// </summary>
	[Serializable]
	public class AppearanceSettings
	{
		public string ProjectTreeFont { get; set; } = string.Empty;
		public string DefectListFont { get; set; } = string.Empty;
		public string FeatureListFont { get; set; } = string.Empty;
		public string TaskListFont { get; set; } = string.Empty;
		public string IncidentListFont { get; set; } = string.Empty;
	}

	/// <summary>
	/// A bulk-edit field (MultiEditField.Name, or a custom field's column) of an item kind that
	/// the user turned off.
	/// </summary>
	[Serializable]
	public class HiddenMultiEditField
	{
		public int ItemType { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// Whether the user's dashboard opens when the program starts.
	/// </summary>
	[Serializable]
	public class UserDashboardSettings
	{
		public bool ShowOnStartup { get; set; }
	}

	/// <summary>
	/// The planning board window's size and place (0 size: the default size).
	/// </summary>
	[Serializable]
	public class PlanningBoardSettings
	{
		public int SizeWidth { get; set; }
		public int SizeHeight { get; set; }
		public bool IsMaximized { get; set; }
		public int LocationX { get; set; }
		public int LocationY { get; set; }
	}

	/// <summary>
	/// The filters of the work logs list; each Use flag turns its filter on.
	/// </summary>
	[Serializable]
	public class WorkLogsFilterSettings
	{
		public bool UseItemType { get; set; }
		public ItemTypes ItemType { get; set; }
		public bool UseUserId { get; set; }
		public int UserId { get; set; }
		public DateRangeSettings WorkDateRange { get; set; } = new DateRangeSettings();
	}
}
