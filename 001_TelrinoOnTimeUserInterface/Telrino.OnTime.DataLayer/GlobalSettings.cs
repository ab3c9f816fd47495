using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The settings shared by every user of a database, kept as XML in the one row of table
	/// GlobalSettings (column GlobalSettingsXml).
	/// </summary>
	[Serializable]
	public class GlobalSettings
	{
		private static GlobalSettings _cached;

		public string DefectPluralString { get; set; } = "Defects";
		public string FeaturePluralString { get; set; } = "Features";
		public string TaskPluralString { get; set; } = "Tasks";
		public string IncidentPluralString { get; set; } = "Incidents";

		/// <summary>
		/// The XSLT that turns the history of an item of each kind into the text shown for it.
		/// </summary>
		public string DefectHistoryXslt { get; set; }
		public string FeatureHistoryXslt { get; set; }
		public string TaskHistoryXslt { get; set; }

		/// <summary>
		/// The item relation type that links an item to its copy; 0 for none. A new database
		/// starts with its seeded 'Copy' type (the third).
		/// </summary>
		public int DefaultItemCopyRelationTypeId { get; set; } = 3;

		/// <summary>
		/// Whether items can be voted on (vote columns and the portal's voting switch show).
		/// </summary>
		public bool UseVoting { get; set; }

		/// <summary>
		/// Which item kinds have their main tab shown; a hidden kind is left out of the screens.
		/// </summary>
		public MainTabSettings MainTabSettings { get; set; } = new MainTabSettings();

		/// <summary>
		/// The minutes a lock holds without being refreshed, and whether screens refresh the locks
		/// they hold before that.
		/// </summary>
		public int LockTimeout { get; set; } = 5;
		public bool AutoRefreshLock { get; set; } = true;

		/// <summary>
		/// The entries of the bulk-edit menu of each kind: the actions (delete, link, vote while
		/// voting is on, print), the fields of the kind's table that the bulk edit form sets (the
		/// step, dates, builds and durations, the contact) and those picked from a list, reschedule
		/// (the due date, and the start date where the kind has one); "CustomFields" stands for the
		/// custom fields of the kind.
		/// </summary>
		[XmlIgnore]
		public Dictionary<ItemTypes, List<MultiEditField>> MultiEditFields
		{
			get
			{
				Dictionary<ItemTypes, List<MultiEditField>> fields = new Dictionary<ItemTypes, List<MultiEditField>>();
				foreach( ItemTypes itemType in new[] { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task, ItemTypes.Incident } )
				{
					List<MultiEditField> list = new List<MultiEditField> { new MultiEditField( "Delete" ), new MultiEditField( "Link" ) };
					if( UseVoting ) list.Add( new MultiEditField( "Vote" ) );
					list.Add( new MultiEditField( "Print" ) );
					list.Add( new MultiEditField( "Workflow", "WorkflowStepId" ) { OpenMultiEditForm = true, SeparatorBefore = true } );
					if( itemType == ItemTypes.Incident ) list.Add( new MultiEditField( "EscalationLevel", "EscalationLevelId" ) { OpenMultiEditForm = true } );
					list.Add( new MultiEditField( "Status", "StatusTypeId" ) );
					list.Add( new MultiEditField( "Priority", "PriorityTypeId" ) );
					if( itemType == ItemTypes.Defect || itemType == ItemTypes.Incident ) list.Add( new MultiEditField( "Severity", "SeverityTypeId" ) );
					if( itemType == ItemTypes.Task ) list.Add( new MultiEditField( "Category", "CategoryTypeId" ) );
					if( itemType != ItemTypes.Feature ) list.Add( new MultiEditField( "ReportedBy", "ReportedById" ) );
					list.Add( new MultiEditField( "AssignedTo", "AssignedToId" ) );
					list.Add( new MultiEditField( "CustomerContact", "ReportedByCustomerContactId" ) { OpenMultiEditForm = true } );
					string[] columns = itemType == ItemTypes.Defect ? new[] { "DateFound", "DateFixed", "DueDate", "BuildNumber", "BuildNumberOfFix" }
						: itemType == ItemTypes.Feature ? new[] { "StartDate", "DueDate", "CompletionDate", "PlannedBuildNumber" }
						: itemType == ItemTypes.Task ? new[] { "StartDate", "DueDate", "CompletionDate" } : new[] { "ReportedDate", "StartDate", "DueDate", "CompletionDate" };
					foreach( string column in columns.Concat( new[] { "EstimatedDuration", "ActualDuration", "RemainingDuration" } ) )
					{
						list.Add( new MultiEditField( column, column ) { OpenMultiEditForm = true, SeparatorBefore = column == columns[0] } );
					}
					list.Add( itemType == ItemTypes.Defect ? new MultiEditField( "Reschedule", "DueDate" ) { OpenMultiEditForm = true } : new MultiEditField( "Reschedule", "DueDate", "StartDate" ) { OpenMultiEditForm = true } );
					list.Add( new MultiEditField( "CustomFields" ) );
					fields.Add( itemType, list );
				}
				return fields;
			}
		}

		/// <summary>
		/// Whether saving a wiki page asks the user for a comment, and whether the save then needs one.
		/// </summary>
		public bool AskForCommentSaveWikiPages { get; set; }
		public bool RequireCommentSaveWikiPages { get; set; }

		/// <summary>
		/// Whether the detail fields of items are edited as HTML (the editor is chosen when the
		/// item screens are built, so a change takes effect on restart), and whether the user
		/// stamp goes at the bottom of a detail field rather than at its top.
		/// </summary>
		public bool UseHTMLDetailFields { get; set; } = true;
		public bool StampAtBottom { get; set; }

		/// <summary>
		/// Whether task lists leave out the check boxes that complete a task, whether the user
		/// lists of items offer inactive users too, and whether the main window's title names
		/// the database.
		/// </summary>
		public bool HideCompleteTaskCheckBoxes { get; set; }
		public bool IncludeInactiveUsers { get; set; }
		public bool ShowDatabaseInformation { get; set; }

		/// <summary>
		/// The item type names of the string table, each mapped to the name this database uses
		/// for it.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, string> ItemTypeReplacementStrings
		{
			get
			{
				Dictionary<string, string> replacements = new Dictionary<string, string>();
				replacements.Add( "Defects", DefectPluralString );
				replacements.Add( "Features", FeaturePluralString );
				replacements.Add( "Tasks", TaskPluralString );
				replacements.Add( "Incidents", IncidentPluralString );
				foreach( TermReplacement term in TermReplacements )
				{
					replacements[term.Term] = term.Replacement;
				}
				return replacements;
			}
		}

		/// <summary>
		/// The name this database uses for the items of a kind.
		/// </summary>
		public string GetItemReplacementString( ItemTypes itemType )
		{
			switch( itemType )
			{
				case ItemTypes.Defect:
					return DefectPluralString;
				case ItemTypes.Feature:
					return FeaturePluralString;
				case ItemTypes.Task:
					return TaskPluralString;
				default:
					return IncidentPluralString;
			}
		}

		/// <summary>
		/// The name of the kind, plural or (without the plural's final "s") for one item.
		/// </summary>
		public string GetItemReplacementString( ItemTypes itemType, bool plural )
		{
			string name = GetItemReplacementString( itemType );
			return plural || !name.EndsWith( "s" ) ? name : name.Substring( 0, name.Length - 1 );
		}

		/// <summary>
		/// The settings of the current database, read once and then served from the cache until
		/// ResetCache is called (read each time while Cache.EnableCache is off).
		/// </summary>
		public static GlobalSettings Get()
		{
			if( _cached == null || !Cache.EnableCache )
			{
				object xml = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT GlobalSettingsXml FROM GlobalSettings LIMIT 1" );
				if( xml == null || ( ( string )xml ).Length == 0 )
				{
					_cached = new GlobalSettings();
				}
				else
				{
					using( StringReader reader = new StringReader( ( string )xml ) )
					{
						_cached = ( GlobalSettings )new XmlSerializer( typeof( GlobalSettings ) ).Deserialize( reader );
					}
				}
			}
			return _cached;
		}

		/// <summary>
		/// Whether this database is a hosted account (its administrators get the hosted account
		/// dashboard in the Tools menu).
		/// </summary>
		public bool IsHosted { get; set; }

		/// <summary>
		/// The system's own words replaced in the texts of the program for this database (Manage
		/// system resources), as the item type names are.
		/// </summary>
		public List<TermReplacement> TermReplacements { get; set; } = new List<TermReplacement>();

		public static void ResetCache()
		{
			_cached = null;
		}

		public void Save()
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( GlobalSettings ) ).Serialize( writer, this );
			string connectionString = DataTools.GetConnectionString();
			MySqlParameter xml = new MySqlParameter( "@xml", writer.ToString() );
			if( SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "UPDATE GlobalSettings SET GlobalSettingsXml = @xml", xml ) == 0 )
			{
				SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text, "INSERT INTO GlobalSettings (GlobalSettingsXml) VALUES (@xml)", new MySqlParameter( "@xml", writer.ToString() ) );
			}
			_cached = this;
		}
		/// <summary>
		/// The fields of every record type (Fields.GetAllDataSet).
		/// </summary>
		[XmlIgnore]
		public System.Data.DataSet FieldsDS { get { return new Fields().GetAllDataSet(); } }

		/// <summary>
		/// The stamp the detail editors write for the user: name and time.
		/// </summary>
		public string GetStampText( User user )
		{
			return string.Format( "{0} {1} {2:g}", user.FirstName, user.LastName, DateTime.Now ).Trim();
		}

		/// <summary>
		/// The tabs below the list of the kind: the built-in ones in their order (incidents have no
		/// source control files).
		/// </summary>
		public DetailsTabSettings GetTabSettings( ItemTypes itemType )
		{
			DetailsTabSettings settings = new DetailsTabSettings();
			foreach( string tab in new[] { "Description", "Notes", "Comments", "Attachments", "History", "RelatedItems", "WorkLog", "Notifications", "Emails", "Alerts", "SCMFiles" } )
			{
				if( tab == "SCMFiles" && itemType == ItemTypes.Incident ) continue;
				settings.TabSettings.Add( new TabSetting { TabName = tab, TabLabel = tab, DisplayOrder = settings.TabSettings.Count } );
			}
			return settings;
		}
	}

	[Serializable]
	public class TermReplacement
	{
		public string Term { get; set; }
		public string Replacement { get; set; }
	}
}
